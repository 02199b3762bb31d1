using EvviMex;
using System.Data.Common;

namespace EvviMex
{
    /// <summary>
    /// String constants for INI section and key names and a line-break tag.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Ini Section
        /// </summary>
        public const string ConfigINI_Section_Common = "Common";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string ConfigINI_Key_BuyURL = "BuyURL";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string ConfigINI_Key_HomeURL = "HomeURL";

        /// <summary>
        /// HTML line-break tag.
        /// </summary>
        public const string BR_Tag = "<br>";
    }
}
