/*
 * Queries user help records by id, sender, recipient or arrival; GetForUser returns the records
 * where the user is either the sender or the recipient.
 */
using System;
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class UserHelpRepo : BaseRepo<UserHelp>
    {
        public UserHelpRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }


        public IEnumerable<UserHelp> GetArrivedHelps()
        {
            // Compares against local DateTime.Now and includes helps whose ArrivalDate equals the
            // current moment, so arrival is inclusive.
            return GetAll().WhereExt(x => x.ArrivalDate <= DateTime.Now);
        }


        public IEnumerable<UserHelp> GetForUser(int userId)
        {
            // A help that a user sent to themselves appears only once, because the single record
            // satisfies both tests.
            return GetAll().WhereExt(x => x.FromUserId == userId || x.ToUserId == userId);
        }


        public UserHelp GetById(int userHelpId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == userHelpId);
        }

        public IEnumerable<UserHelp> GetCurrentHelpsSendedFromUser(int senderUserId)
        {
            return GetAll().WhereExt(x => x.FromUserId == senderUserId);
        }

        public IEnumerable<UserHelp> GetCurrentHelpsIncommingToUser(int toUserId)
        {
            return GetAll().WhereExt(x => x.ToUserId == toUserId);
        }
    }
}
