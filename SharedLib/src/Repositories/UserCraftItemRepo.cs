/*
 * Tracks how many craft items each user holds and moves quantities in and out. A CraftItem's Type
 * decides where its count lives: the five resource types are fields on User, Card items are
 * UserCard rows reached through RepoContainer.UserCardRepo, and every other type is a
 * UserCraftItem row. GetAvailableUserCount reads that count. sTakeReqItemFromUser and
 * sGiveItemForUser subtract or add a quantity, save through AddOrUpdate or sGiveCard, and return a
 * result typed as object. Callers therefore have to check which record type they got back.
 */
using Entities;
using SharedLib.Data;
using System;
using System.Collections.Generic;

namespace SharedLib.Repositories
{
    public class UserCraftItemRepo : BaseRepo<UserCraftItem>
    {
        public UserCraftItemRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public UserCraftItem GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<UserCraftItem> GetByUserId(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public IEnumerable<UserCraftItem> GetCurrentCrafting(int userId)
        {
            // A row counts as crafting while UnderConstructionQuantity is above zero, whatever its
            // ConstructionEndDate.
            return GetByUserId(userId).WhereExt(x => x.UnderConstructionQuantity > 0);
        }

        public IEnumerable<UserCraftItem> GetCompletedCraftings()
        {
            // Matches rows with units still under construction whose ConstructionEndDate is before
            // DateTime.Now. The clock is read each time a row is tested.
            return GetAll().WhereExt(x => x.UnderConstructionQuantity > 0 && x.ConstructionEndDate < DateTime.Now);
        }

        public UserCraftItem GetByUserIdAndCraftItem(int userId, int craftItemId, IEnumerable<UserCraftItem> whereSearch = null)
        {
            if (whereSearch == null)
            {
                whereSearch = GetAll();
            }

            return whereSearch.FirstOrDefaultExt(x => x.UserId == userId && x.CraftItemId == craftItemId);
        }

        /// <summary>
        /// Resource types read the field from the User fetched by Id and cast it to long. Card and
        /// item types count 0 when the user has no row, so a user without a UserCard for the card
        /// gets 0 rather than null.
        /// </summary>
        public long GetAvailableUserCount(int userId, CraftItem cItem)
        {
            User user = RepoContainer.UserRepo.GetById(userId);
            switch (cItem.Type)
            {
                case CraftItemType.DarkMatter:
                    return (long)user.DarkMatter;
                case CraftItemType.Silver:
                    return (long)user.Silver;
                case CraftItemType.Alloys:
                    return (long)user.Alloys;
                case CraftItemType.Electronics:
                    return (long)user.Electronics;
                case CraftItemType.Helium:
                    return (long)user.Helium;
                case CraftItemType.Card:
                    // Card-type items must have CardId set; otherwise Nullable.Value throws
                    // InvalidOperationException here.
                    UserCard uCard = RepoContainer.UserCardRepo.GetUserUserCard(userId, cItem.CardId.Value);
                    if(uCard != null)
                    {
                        return (long)uCard.Quantity;
                    }
                    else
                    {
                        return 0;
                    }
                default://CraftItemType.Item
                    // The lookup passes no set, so GetByUserIdAndCraftItem searches GetAll().
                    UserCraftItem uCraftItem = RepoContainer.UserCraftItemRepo.GetByUserIdAndCraftItem(userId, cItem.Id);
                    if (uCraftItem != null)
                    {
                        return (long)uCraftItem.Quantity;
                    }
                    else
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Saves item and user to repo
        /// </summary>
        public object sTakeReqItemFromUser(CraftItem reqCraftItem, long quantity, User user, IEnumerable<UserCraftItem> userCraftItems)
        {
            // Resource types subtract straight from the User field with no floor. For example, 300
            // taken from a Silver of 200 leaves -100, which is saved and returned as the User.
            switch (reqCraftItem.Type)
            {
                case CraftItemType.DarkMatter:
                    user.DarkMatter -= quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Silver:
                    user.Silver -= quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Alloys:
                    user.Alloys -= quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Electronics:
                    user.Electronics -= quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Helium:
                    user.Helium -= quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Card:
                    UserCard userCard = RepoContainer.UserCardRepo.GetUserUserCard(user.Id, reqCraftItem.CardId.Value);
                    // A missing card row throws on null.
                    userCard.Quantity -= quantity;
                    RepoContainer.UserCardRepo.AddOrUpdate(userCard);
                    return userCard;
                default://CraftItemType.Item
                    // userCraftItems, when given, is the set searched for the user's row; null
                    // falls back to GetAll().
                    UserCraftItem userCraftItem = RepoContainer.UserCraftItemRepo.GetByUserIdAndCraftItem(user.Id, reqCraftItem.Id, userCraftItems);
                    // The subtraction happens before the check. With a Quantity of 2 and quantity
                    // 5, the object already holds -3 when the exception is thrown, and AddOrUpdate
                    // is never reached.
                    userCraftItem.Quantity -= quantity;
                    if (userCraftItem.Quantity < 0)
                    {
                        throw new Exception("userCraftItem.Quantity < 0");
                    }
                    RepoContainer.UserCraftItemRepo.AddOrUpdate(userCraftItem);
                    return userCraftItem;
            }
        }

        /// <summary>
        /// Saves item and user to repo
        /// </summary>
        public object sGiveItemForUser(CraftItem craftItem, long quantity, User user, UserCraftItem userCraftItem)
        {
            // Mirrors sTakeReqItemFromUser: resource types add to the User field, save it and
            // return the User. For example, Silver 700 plus 300 is saved as 1000.
            switch (craftItem.Type)
            {
                case CraftItemType.DarkMatter:
                    user.DarkMatter += quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Silver:
                    user.Silver += quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Alloys:
                    user.Alloys += quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Electronics:
                    user.Electronics += quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Helium:
                    user.Helium += quantity;
                    RepoContainer.UserRepo.AddOrUpdate(user);
                    return user;
                case CraftItemType.Card:
                    // Cards go to RepoContainer.UserCardRepo.sGiveCard with the user Id, card Id
                    // and quantity, and its result is returned as is.
                    return RepoContainer.UserCardRepo.sGiveCard(user.Id, craftItem.CardId.Value, quantity);
                default://CraftItemType.Item
                    // The item case does no lookup; it adds to the userCraftItem the caller
                    // passed, so the caller must supply a non-null row.
                    userCraftItem.Quantity += quantity;
                    RepoContainer.UserCraftItemRepo.AddOrUpdate(userCraftItem);
                    return userCraftItem;
            }
        }
    }
}
