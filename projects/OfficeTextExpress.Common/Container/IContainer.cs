namespace OfficeTextExpress.Common.Container
{
    /// <summary>
    /// Registry of objects keyed by string id (see Container).
    /// </summary>
    public interface IContainer
    {
        bool RegisterInstance(object instance, string instanceId);
        object GetInstanceById<T>(string instanceId);
        T Resolve<T>() where T : new();
        void RemoveInstanceById(string instanceId);
        void RemoveInstanceById(string instanceId, bool ignoreCase);
        bool ReplaceInstanceById(object instance, string instanceId, bool ignoreCase);
    }
}
