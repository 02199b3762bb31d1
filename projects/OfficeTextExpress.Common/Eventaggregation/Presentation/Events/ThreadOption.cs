namespace OfficeTextExpress.Common.Eventaggregation.Presentation.Events
{
    /// <summary>
    /// Thread on which a subscriber is called.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>
        /// The subscriber runs on the thread that publishes the event.
        /// </summary>
        PublisherThread
    }
}
