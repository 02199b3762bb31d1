namespace OfficeTextExpress.Common.MVP
{
    /// <summary>
    /// A view knows its presenter.
    /// </summary>
    public interface IViewBase
    {
        PresenterBase Presenter { get; }
    }
}
