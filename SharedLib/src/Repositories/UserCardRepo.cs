/*
 * Holdings of cards per user, looked up by user and card or by card type. sGiveCard creates or
 * increases a holding and saves it through AddOrUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    public class UserCardRepo : BaseRepo<UserCard>
    {
        public UserCardRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public UserCard GetUserUserCard(int userId, int cardId, IEnumerable<UserCard> whereSearch = null)
        {
            if (whereSearch == null)
                whereSearch = GetAll();
            // Passing whereSearch lets a caller reuse an already fetched card list. A null result
            // means the user has no record for that card.
            return whereSearch.FirstOrDefaultExt(x => x.UserId == userId && x.CardId == cardId);
        }

        public IEnumerable<UserCard> GetUserUserCards(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public IEnumerable<UserCard> GetUserUserCardsByType(int userId, CardType cardType)
        {
            // Ids of every card of the requested type come from CardRepo. Each user card is then
            // matched against this list.
            var cardIdsByType = RepoContainer.CardRepo.GetByType(cardType).SelectExt(x => x.Id).ToList();
            return GetAll().Where(userCard => userCard.UserId == userId && cardIdsByType.Contains(userCard.CardId));
        }

        /// <summary>
        /// The quantity is rounded up before it is stored or added. Example: 2.3 adds 3, and 0.5
        /// given twice adds 2. The optional userCards list is passed on to the lookup.
        /// </summary>
        public UserCard sGiveCard(int _userId, int _cardId, double quantity, IEnumerable<UserCard> userCards = null)
        {
            var userCard = RepoContainer.UserCardRepo.GetUserUserCard(_userId, _cardId, userCards);
            if (userCard == null)
                userCard = new UserCard
                {
                    UserId = _userId,
                    CardId = _cardId,
                    Quantity = Math.Ceiling(quantity)
                };
            else
                userCard.Quantity += Math.Ceiling(quantity);

            return RepoContainer.UserCardRepo.AddOrUpdate(userCard);
        }
    }
}
