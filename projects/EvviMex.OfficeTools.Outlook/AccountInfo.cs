/*
 * Holds an account's display name and SMTP address, both starting as empty strings.
 */
namespace EvviMex.OfficeTools.Outlook
{
    public class AccountInfo
    {
        public string DisplayName { get; set; } = string.Empty;

        public string SMTPAddress { get; set; } = string.Empty;

        public AccountInfo()
        {

        }

        public AccountInfo(string displayName, string smtpAddress)
        {
            this.DisplayName = displayName;
            this.SMTPAddress = smtpAddress;
        }

        public override string ToString()
        {
            // Puts the SMTP address in parentheses after the display name; a null part
            // concatenates as empty text.
            return DisplayName + " (" + SMTPAddress + ")";
        }
    }
}
