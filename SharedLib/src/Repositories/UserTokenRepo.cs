/*
 * Finds a user token by its string, comparing upper-cased forms so case is ignored, and returns
 * the first match or null.
 */
using System.Linq;
using SharedLib.Data;
using Entities.Entities;

namespace SharedLib.Repositories
{
    /**
    *  Точка обращения к таблице в БД
    */

    public class UserTokenRepo : BaseRepo<UserToken>
    {
        public UserTokenRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        
        // Получить по токену
        public UserToken GetByToken(string token)
        {
            return
                GetAll()
                    .FirstOrDefault(x => x.Token.ToUpper() == token.ToUpper());
        }
    }
}
