/*
 * Holds one style's name, its base, next and linked style names, and an integer position, all as
 * public mutable fields.
 */
namespace EvviMex.OfficeTools.Word
{
    class StyleSortItem
    {
        public string StyleName;
        public string BaseStyleName;
        public string NextStyleName;
        public string LinkStyleName;
        public int Position;

        public StyleSortItem()
        {
        }

        /// <summary>
        /// The parameter order puts position before linkStyleName; the parameterless constructor
        /// leaves names null and Position 0.
        /// </summary>
        internal StyleSortItem(string styleName, string baseStyleName, string nextStyleName, int position, string linkStyleName)
        {
            StyleName = styleName;
            BaseStyleName = baseStyleName;
            NextStyleName = nextStyleName;
            Position = position;
            LinkStyleName = linkStyleName;
        }
    }
}
