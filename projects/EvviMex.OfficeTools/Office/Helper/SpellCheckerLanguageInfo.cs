/*
 * Pairs a spell-checker language id with a display name and a base id derived from it, and shows
 * the display name as its string form.
 */
namespace EvviMex.OfficeTools.Office.Helper
{
    public class SpellCheckerLanguageInfo
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public int BaseId { get; }

        public SpellCheckerLanguageInfo(int id, string displayName)
        {
            this.Id = id;
            this.DisplayName = displayName;
            // BaseId is computed only here and has no setter, so a later change to Id leaves it
            // unchanged.
            this.BaseId = DVLanguage.GetPrimaryLanguageFromDialekt(id);
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
