namespace OfficeTextExpress.Common.Container
{
    /// <summary>
    /// One entry of the ObservableContainer: the id and the registered object.
    /// </summary>
    public class ObservableContainerItem
    {
        public ObservableContainerItem(string keyName, object item)
        {
            KeyName = keyName;
            Item = item;
        }

        public string KeyName { get; private set; }

        public object Item { get; private set; }
    }
}
