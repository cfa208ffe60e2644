/*
 * Selects Mail records for a user from GetAll(). Inbox lookups match ReceiverId and skip mails
 * with IsDeleted set. The alliance invitation lookups narrow that inbox further, so they inherit
 * the same receiver and deletion rules.
 */
using System.Collections.Generic;
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class MailRepo : BaseRepo<Mail>
    {
        public MailRepo(RepoContainer repoContainer) :
            base(repoContainer)
        {
        }

        public Mail GetById(int mailId)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == mailId);
        }

        public IEnumerable<Mail> GetUserMails(int userId)
        {
            return GetAll().WhereExt(x => x.ReceiverId == userId && !x.IsDeleted);
        }

        public IEnumerable<Mail> GetUserSentAndReceivedMails(int userId)
        {
            // Unlike GetUserMails, this also matches on the sender side and keeps deleted mails.
            return GetAll().WhereExt(x => x.ReceiverId == userId || x.SenderId == userId);
        }

        public IEnumerable<Mail> GetUserAllianceInvitationMails(int userId)
        {
            return GetUserMails(userId).WhereExt(x => !x.IsAllianceOfferAccepted && x.Type == MailType.AllianceJoinOffer && !x.IsDeleted && x.AllianceId != null);
        }

        public Mail GetUserAllianceInvitationMail(int userId, int allianceId)
        {
            // Returns the first pending AllianceJoinOffer in the user's inbox whose AllianceId
            // equals allianceId.
            return GetUserAllianceInvitationMails(userId).FirstOrDefaultExt(x => x.AllianceId != null && x.AllianceId == allianceId);
        }
    }
}
