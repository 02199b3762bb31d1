using System;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.OutlookExplorer;
using Microsoft.Office.Interop.Outlook;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.Tools;
using OutlookExplorer.Helpers;
using OutlookTextExpress.Example;
using Xunit;

namespace Enterprise.Tests.OutlookTextExpress
{
    /// <summary>
    /// The add-in, the registry and the clipboard are shared state, so these tests run one after the other.
    /// </summary>
    [CollectionDefinition("OutlookTextExpress", DisableParallelization = true)]
    public class OutlookTextExpressCollection
    {
    }

    /// <summary>
    /// Outlook with the add-in as the example starts it: loaded once, as Office loads an add-in once a
    /// session (its globals take one add-in). Each test writes in a new mail window on its own repository,
    /// set in the settings dialog.
    /// </summary>
    public sealed class MailWindow : IDisposable
    {
        private static OutlookHost _host;

        public MailWindow(Repository repository, bool open = true)
        {
            if (_host == null)
            {
                _host = new OutlookHost();
                // The trial the add-in grants itself asks for a licence key at start; the user cancels.
                User.Answer(() => _host.Start(), User.Press("Abbrechen"));
            }
            // The explorer's tests point the helpers at an Outlook of their own.
            ApplicationHelper.myApp = MainHelper.myApp = MyGlobals.Instance.OutlookApp = _host.Outlook;
            Settings.Set("TextBlockLanguageFilter", "All");
            Repository = repository;
            User.Answer(() => Host.Click("btnSettings"), form =>
            {
                OutlookHost.Set(form, "CompanyFolder", repository.Company);
                OutlookHost.Set(form, "OeFolder", repository.Department);
                OutlookHost.Set(form, "PrivateFolder", repository.Private);
                OutlookHost.Set(form, "ShowTaskPane", "1");
                OutlookHost.Set(form, "LangIdentification", "0");
                OutlookHost.Press(form, "OK");
            });
            if (open)
                Host.NewMail();
        }

        public OutlookHost Host => _host;
        public Repository Repository { get; }
        public MailItem Mail => Host.Mail;

        public TreeView Tree => (TreeView)Host.TaskPanes(Mail.GetInspector).Single().Control.Controls.Find("RepositoryTreeView", true).Single();

        /// <summary>Clicks a ribbon control; the windows that come up get the answers in turn.</summary>
        public void Click(string id, params Action<Form>[] answers)
        {
            bool clicked = false;
            User.Answer(() => clicked = Host.Click(id), answers);
            Assert.True(clicked, id + " is hidden or disabled");
        }

        public static Action<Form> File(string path) => form => OutlookHost.ChooseFile(form, path);

        public static Action<Form> Enter(string field, string text) => form =>
        {
            OutlookHost.Set(form, field, text);
            OutlookHost.Press(form, "OK");
        };

        public void Dispose()
        {
            if (Mail != null)
                Host.CloseMail();
        }
    }
}
