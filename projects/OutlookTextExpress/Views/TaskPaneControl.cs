/*
 * Hosts a model, presenter and view triple that fills the control, and is the content
 * MailItemWrapper places in a task pane. The constructor builds the model, then a presenter over
 * it, then a view over the presenter, and finally links the presenter back to the view.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OutlookExplorer.Presenter;
using OutlookExplorer.Views;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Model;


namespace OutlookTextExpress.Views
{
  public class TaskPaneControl : UserControl
  {
    #region constructors

    public TaskPaneControl ()
    {
      InitializeComponent ();

      CreateIntegralRtfOfficeWinFormsMainView ();
    }

    #endregion

    #region member-vars

    private MainView _mainView;
    private MainPresenter _mainPresenter;
    private MainModel _mainModel;
    private IContainer components;
    #endregion

    public MainView MainView => _mainView;

    #region member-methods

    private void CreateIntegralRtfOfficeWinFormsMainView ()
    {
      _mainModel = new MainModel ();
      _mainPresenter = new MainPresenter (_mainModel);
      _mainView = new MainView (_mainPresenter);
      // The presenter exists before the view, so its View link can only be set after the view is
      // built.
      _mainPresenter.View = _mainView;

      this.Controls.Add (_mainView);
      // Controls[0] is the view just added, since InitializeComponent adds no controls; Fill
      // docking makes it resize with the pane.
      this.Controls[0].Dock = DockStyle.Fill;
    }
    #endregion

    protected override void Dispose (bool disposing)
    {
      // components tracks only container items; the hosted view, being a child control, is
      // disposed through base.Dispose.
      if (disposing && components != null)
      {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    private void InitializeComponent ()
    {
      components = new Container ();
      this.AutoScaleMode = AutoScaleMode.Font;
    }

  }

}
