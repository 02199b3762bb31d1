/*
 * Carries a mailbox's quota, quota warning level and current size, each in megabytes.
 */
namespace EvviMex.OfficeTools.Outlook
{
    public class MailboxStatisticInfo
    {
        public double Quota_MB { get; set; }

        public double QuotaWarning_MB { get; set; }

        public double Size_MB { get; set; }

        public MailboxStatisticInfo()
        {

        }
    }
}
