/*
 * Holds an old/new password pair, both empty by default, and passes encoding and decoding through
 * to StringTools with a key parameter.
 */
using System.Security.Cryptography;

namespace EvviMex.Base.Tools
{
    public class PasswordClass
    {
        public PasswordClass()
        {
            OldPassword = string.Empty;
            NewPassword = string.Empty;
        }

        public PasswordClass(string oldPW, string newPW)
        {
            OldPassword = oldPW;
            NewPassword = newPW;
        }

        public string OldPassword { get; set; }
        public string NewPassword { get; set; }

        public string CodePW(string pw, string key = "PLACEHOLDER_KEY")
        {
            return StringTools.EncryptMessage(pw, key);
        }

        /// <summary>
        /// The default key matches CodePW's, so a value coded without a key decodes without one.
        /// </summary>
        public string DecodePW(string pw, string key = "PLACEHOLDER_KEY")
        {
            return StringTools.DecryptMessage(pw, key);
        }
    }
}
