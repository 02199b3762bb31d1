namespace OfficeTextExpress.Common.Container
{
    /// <summary>
    /// Registry of objects keyed by string id that raises CollectionChanged (see
    /// ObservableContainer).
    /// </summary>
    public interface IObservableContainer
    {
        bool RegisterInstance(object instance, string instanceId);
        bool RegisterInstance(object instance, string instanceId, bool ignoreCase);
        object GetInstanceById<T>(string instanceId);
        object GetInstanceById<T>(string instanceId, bool ignoreCase);
        void RemoveInstanceById(string instanceId);
        void RemoveInstanceById(string instanceId, bool ignoreCase);
        T Resolve<T>() where T : new();
    }
}
