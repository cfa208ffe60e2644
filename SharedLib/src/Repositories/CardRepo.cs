/*
 * Finds Card records among GetAll(): one by Id through FirstOrDefaultExt, or every card of a given
 * CardType through WhereExt.
 */
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class CardRepo : BaseRepo<Card>
    {
        public CardRepo(RepoContainer repoContainer) :
            base(repoContainer)
        {
        }

        public Card GetById(int cardId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == cardId);
        }

        public IEnumerable<Card> GetByType(CardType cardType)
        {
            return GetAll().WhereExt(x => x.Type == cardType);
        }
    }
}
