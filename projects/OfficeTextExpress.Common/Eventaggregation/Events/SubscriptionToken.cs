namespace OfficeTextExpress.Common.Eventaggregation.Events
{
    /// <summary>
    /// Identifies one subscription; pass it to Unsubscribe to end it.
    /// </summary>
    public class SubscriptionToken
    {
    }
}
