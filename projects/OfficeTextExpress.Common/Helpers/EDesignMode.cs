namespace OfficeTextExpress.Common.Helpers
{
    /// <summary>
    /// Look of the panes: the standard icons, production (menus without icons), the design set
    /// or the dark set of icons.
    /// </summary>
    public enum EDesignMode
    {
        Standard = 0,
        Production = 1,
        DesignMode = 2,
        Dark = 3
    }
}
