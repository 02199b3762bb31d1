/*
 * Defines the MailSituation values; None is first, so it is the default zero value.
 */
namespace OutlookExplorer.Common
{
    #region MailSituation
    public enum MailSituation
    {
        None,
        MailStart,
        ManualRefresh,
        ManualRefreshForce
    }
    #endregion
}
