namespace OfficeTextExpress.Common.Caches.CacheElements
{
    /// <summary>
    /// Kind of a cache item: the root, a plain item, or an item below the company, department (OE)
    /// or private repository.
    /// </summary>
    public enum CacheItemType
    {
        Root,
        None,
        Company,
        OE,
        Private
    }
}
