/*
 * Checks the static helpers of OutlookBase against an Outlook application built fresh by
 * OutlookTest.NewOutlook in each test. The helpers covered are address extraction, search-query
 * building, folder lookup and creation, active-item detection, attachment flags, mail creation
 * with missing files, property access, Exchange state and search-folder deletion. Each test
 * creates its own items and selections, calls the helper, and asserts the returned value or the
 * item's changed state. The xUnit collection "OfficeTools" keeps these tests from running in
 * parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Tests.OfficeTools;
using Enterprise.Tests.Word;
using EvviMex.Collections;
using EvviMex.OfficeTools.Outlook;
using Xunit;

namespace Enterprise.Tests.Outlook
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The rules, branches and error paths behind the Outlook jobs.
    /// </summary>
    [Collection("OfficeTools")]
    public class OutlookRuleTests
    {
        /// <summary>
        /// The extracted address leaves out surrounding angle brackets and trailing sentence
        /// punctuation, and the result is the empty string rather than null when nothing matches.
        /// </summary>
        [Fact]
        public void MailAddressesAreTakenFromText()
        {
            Assert.Equal("max.muster@firma.example", OutlookBase.ExtractMailAddressFromText("Kontakt: <max.muster@firma.example>."));
            // The full stop directly after the address ends it, so ". Danke" is not part of the
            // result.
            Assert.Equal("anna@firma.example", OutlookBase.ExtractMailAddressFromText("Bitte an anna@firma.example. Danke"));
            // the first candidate is no address, the second is
            Assert.Equal("b@firma.example", OutlookBase.ExtractMailAddressFromText("Preis 3 @ 5 CHF, Mail b@firma.example"));
            // Callers get string.Empty here, so they can test the length without a null check.
            Assert.Equal(string.Empty, OutlookBase.ExtractMailAddressFromText("Keine Adresse hier"));
        }

        [Fact]
        public void SearchQueryQuotesTheCategoryAndNamesTheFilter()
        {
            // The query is returned and the human-readable filter comes back through the out
            // parameter. The apostrophe in "Tim's" is doubled in the query literal ('Tim''s') but
            // stays single in the filter text.
            string query = OutlookBase.GetSearchQueryCategorieAndDate(out string filter, new DateTime(2020, 5, 1), "Tim's");
            // The query writes the date as yyyy-MM-dd, independent of culture.
            Assert.Equal("(\"urn:schemas-microsoft-com:office:office#Keywords\"='Tim''s') AND (\"urn:schemas:calendar:created\" <= '2020-05-01')", query);
            // The filter text uses ToShortDateString, so the expected string is built the same way
            // to pass under any current culture.
            Assert.Equal("[Kategorie=Tim's UND Älter als " + new DateTime(2020, 5, 1).ToShortDateString() + "]", filter);
            // A null category drops the Keywords clause and its AND, leaving only the date
            // condition.
            Assert.Equal("(\"urn:schemas:calendar:created\" <= '2020-05-01')", OutlookBase.GetSearchQueryCategorieAndDate(out filter, new DateTime(2020, 5, 1), null));
        }

        [Fact]
        public void FoldersAreFoundByPathAndCreatedWhenMissing()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MAPIFolder mailbox = app.Session.Folders[1];
            Outlook.MAPIFolder inbox = OutlookBase.GetInboxFromMailBox(mailbox);
            Assert.Equal("Inbox", inbox.Name);
            // The name contains a slash, which is kept literally when the subfolder is created.
            Outlook.MAPIFolder offers = OutlookBase.CheckOrCreateSubFolder(inbox, "Offerten 1/2");
            // A second call finds the existing subfolder and returns that same object instead of
            // adding a duplicate.
            Assert.Same(offers, OutlookBase.CheckOrCreateSubFolder(inbox, "Offerten 1/2"));
            // In a folder path the slash of "Offerten 1/2" is written as %2F, and leading or
            // trailing backslashes are accepted.
            Assert.Same(offers, OutlookBase.GetFolderFromMailbox(mailbox, @"\Inbox\Offerten 1%2F2\"));
            // A path whose last part does not exist yields null, not an exception.
            Assert.Null(OutlookBase.GetFolderFromMailbox(mailbox, @"Inbox\Fehlt"));
            // The inbox found for the user is the same folder object as the one taken from the
            // first mailbox.
            Assert.Same(inbox, OutlookBase.GetInboxFolderFromUser(app));

        }

        [Fact]
        public void ActiveItemsAreTakenFromTheActiveWindow()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.Explorer explorer = app.ActiveExplorer();
            Outlook.MAPIFolder inbox = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            var first = (Outlook.MailItem)inbox.Items.Add();
            var second = (Outlook.MailItem)inbox.Items.Add();
            var report = (Outlook.ReportItem)inbox.Items.Add("IPM.Report.NDR");
            // No item is selected yet, so there is no active mail.
            Assert.Null(OutlookBase.GetActiveMail(app));
            explorer.AddToSelection(first);
            Assert.Same(first, OutlookBase.GetActiveMail(app));
            explorer.AddToSelection(second);
            // With two mails selected the selection is ambiguous, and GetActiveMail returns null.
            Assert.Null(OutlookBase.GetActiveMail(app));
            // Saving needs one active mail; without one the method returns an empty path.
            Assert.Equal(string.Empty, OutlookBase.SaveMailContentToFile(app));

            inbox.Display();
            app.ActiveExplorer().AddToSelection(report);
            // The report is found as the active report item, but it is not a MailItem, so
            // GetActiveMail stays null.
            Assert.Same(report, OutlookBase.GetActiveReportItem(app));
            Assert.Null(OutlookBase.GetActiveMail(app));

            second.Display();
            // Once the second mail is displayed in its own window, GetActiveMail returns it,
            // although the explorer selection held several items earlier.
            Assert.Same(second, OutlookBase.GetActiveMail(app));
            // A newly added, unsent mail is not read-only.
            Assert.False(OutlookBase.IsActiveMailReadOnly(app));
            // The boolean argument changes which rectangle is returned: 900 × 700 with true and
            // 1000 × 800 with false.
            Assert.Equal(new System.Drawing.Rectangle(0, 0, 900, 700), OutlookBase.GetApplicationWindowRectangle(app, true));
            Assert.Equal(new System.Drawing.Rectangle(0, 0, 1000, 800), OutlookBase.GetApplicationWindowRectangle(app, false));
        }

        [Fact]
        public void AttachmentFlagsDecideWhetherAnAttachmentIsHiddenOrEmbedded()
        {
            // WordTest.Picture writes a 40 × 20 PNG, which serves as the attachment file.
            string file = WordTest.Picture(TestFiles.TempDir(), "bild.png");
            Outlook.MailItem mail = OutlookTest.NewMail(OutlookTest.NewOutlook());
            Outlook.Attachment attachment = mail.Attachments.Add(file);
            // A plainly added attachment is neither hidden nor embedded.
            Assert.False(OutlookBase.IsAttachmentHidden(attachment));
            Assert.False(OutlookBase.IsEmbeddedAttachment(attachment));
            attachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x7FFE000B", true);
            attachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x7FFD0003", 8);
            // Setting these two properties alone does not make the attachment count as hidden.
            Assert.False(OutlookBase.IsAttachmentHidden(attachment));
            attachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x37050003", 6);
            // Setting this single property to 6 is enough for the attachment to count as embedded.
            Assert.True(OutlookBase.IsEmbeddedAttachment(attachment));
            // An attachment added by reference also counts as embedded.
            Assert.True(OutlookBase.IsEmbeddedAttachment(mail.Attachments.Add(file, Outlook.OlAttachmentType.olByReference)));
            // A null mail with an empty list is accepted and reports zero unhidden attachments.
            Assert.Equal(0, OutlookBase.UnHideAllAttachments(null, new List<string>()));
        }

        [Fact]
        public void MissingFilesStopTheMailWithAMessage()
        {
            string dir = TestFiles.TempDir();
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MailItem mail = null;
            // MessageBoxes.Closing closes each message box shown during the call and returns their
            // texts. Exactly one message is expected for the missing template, and no mail is
            // created.
            Assert.Single(MessageBoxes.Closing(() => mail = OutlookBase.CreateMailFromOFT(app, Path.Combine(dir, "fehlt.oft"))));
            Assert.Null(mail);
            // A missing attachment file also stops CreateMail with one message and a null result.
            Assert.Single(MessageBoxes.Closing(() => mail = OutlookBase.CreateMail(app, "a@firma.example", "Test", Path.Combine(dir, "fehlt.pdf"))));
            Assert.Null(mail);
            // with checkFiles a missing file is reported and left out
            Assert.Single(MessageBoxes.Closing(() => mail = OutlookBase.CreateMailEx(app, "a@firma.example", attachments: new List<string> { Path.Combine(dir, "fehlt.pdf") },
                text: "Hallo", checkFiles: true)));
            // Unlike CreateMail, CreateMailEx still returns the mail; the missing file is simply
            // not attached.
            Assert.Equal(0, mail.Attachments.Count);
            // With plain text given, the body format is set to plain text.
            Assert.Equal(Outlook.OlBodyFormat.olFormatPlain, mail.BodyFormat);
            Assert.Equal("Hallo", mail.Body);
        }

        [Fact]
        public void PropertiesOfMailsAndReportsAreReadAndWritten()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MailItem mail = OutlookTest.NewMail(app);
            // A mail that was never received has no internet header, and both it and a null mail
            // give the empty string.
            Assert.Equal(string.Empty, OutlookBase.GetInternetHeaderFromMail(mail));
            Assert.Equal(string.Empty, OutlookBase.GetInternetHeaderFromMail(null));
            OutlookBase.SetMailHeaderProperty(mail, "X-Vorgang", "4711");
            // The header is stored as a named string property under this GUID and the header name,
            // so it can be read back through PropertyAccessor.
            Assert.Equal("4711", mail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/X-Vorgang"));

            var report = (Outlook.ReportItem)app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items.Add("IPM.Report.NDR");
            // A report without the read properties yields an empty collection.
            Assert.Equal(0, OutlookBase.GetInfosFromReportItem(report).Count);
            report.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x00390040", new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc));
            report.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1A001E", string.Empty);
            report.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x0042001E", "Postmaster");
            IVariableCollection infos = OutlookBase.GetInfosFromReportItem(report);
            // DateTime equality ignores Kind, so the UTC value written above compares equal to
            // this unspecified-kind value.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), infos.GetVariable<DateTime>("TX_DateTime_UTC"));
            Assert.Equal("Postmaster", infos.GetVariable<string>("SenderDisplayName"));
            // The sender address was set to an empty string, and such empty values are left out of
            // the collection instead of stored empty.
            Assert.False(infos.Contains("SenderEmailAddress"));
        }

        [Fact]
        public void ExchangeStateAndStatisticsDependOnTheStore()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            // A new session has no Exchange connection mode set, so it is reported as not
            // connected.
            Assert.False(OutlookBase.IsConnectetToExchange(app));
            app.Session.ExchangeConnectionMode = Outlook.OlExchangeConnectionMode.olCachedConnectedFull;
            Assert.True(OutlookBase.IsConnectetToExchange(app));
            // An inbox without items gives a statistic with a size of 0 MB.
            MailboxStatisticInfo info = OutlookBase.GetMailBoxStatistic(app, app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox));
            Assert.Equal(0, info.Size_MB);
            // A null folder gives no statistic at all.
            Assert.Null(OutlookBase.GetMailBoxStatistic(app, null));

            // an offline session cannot expand lists, so every mail counts as going out
            Outlook.MailItem mail = OutlookTest.NewMail(app, "max@corp.example");
            Assert.False(OutlookBase.HasExternalRecipients(mail));
            app.Session.Offline = true;
            Assert.True(OutlookBase.HasExternalRecipients(mail));
        }

        [Fact]
        public void SearchFoldersAreDeletedByName()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MAPIFolder inbox = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            // Each AdvancedSearch over the inbox is saved as a search folder, one named "Eigene"
            // and one named "[Alt]".
            app.AdvancedSearch("'" + inbox.FolderPath + "'", string.Empty, true, string.Empty).Save("Eigene");
            app.AdvancedSearch("'" + inbox.FolderPath + "'", string.Empty, true, string.Empty).Save("[Alt]");
            // No search folder has this name, so nothing is deleted and the result is false.
            Assert.False(OutlookBase.DeleteSearchFolder(app, "Andere"));
            OutlookBase.DeleteAllMySeaches(app);
            // DeleteAllMySeaches removed "[Alt]" but kept "Eigene". The index 1 is the first
            // element of the 1-based COM collection.
            Assert.Equal("Eigene", inbox.Store.GetSearchFolders()[1].Name);
            // The name is found, so the search folder is deleted and the result is true.
            Assert.True(OutlookBase.DeleteSearchFolder(app, "Eigene"));
            Assert.Equal(0, inbox.Store.GetSearchFolders().Count);
        }
    }
}
