/*
 * Tests the OutlookBase helpers on Outlook interop objects. OutlookTest makes a new application
 * with the inbox shown in an explorer, and it makes plain mail items. Each test sets up accounts,
 * stores, categories, address entries or registry values, calls one helper and asserts the item or
 * store state that results. Modal file and option dialogs are answered through DialogDriver and
 * FileDialogDriver, whose Drive returns the helper's own result after the callback has finished
 * with the form. Tests share the "OfficeTools" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Enterprise.Tests.OfficeTools;
using Enterprise.Tests.Word;
using EvviMex;
using EvviMex.OfficeTools.Outlook;
using EvviMex.OfficeTools.Outlook.Forms;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests.Outlook
{
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Word = Microsoft.Office.Interop.Word;

    internal static class OutlookTest
    {
        /// <summary>
        /// A new Outlook stand-in with its inbox open in an explorer.
        /// </summary>
        public static Outlook.Application NewOutlook()
        {
            var app = new Outlook.ApplicationClass();
            // Displaying the inbox gives the session an active explorer, which later tests use for
            // selection and the current view.
            app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Display();
            return app;
        }

        public static Outlook.MailItem NewMail(Outlook.Application app, string to = "")
        {
            // CreateItem returns an object, so it is cast to MailItem; To defaults to an empty
            // string.
            var mail = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
            mail.To = to;
            return mail;
        }
    }

    /// <summary>
    /// One test per job of the Outlook library, on the Outlook stand-in.
    /// </summary>
    [Collection("OfficeTools")]
    public class OutlookJobTests
    {
        [Fact]
        public void MailsAreCreatedWithAttachmentsHtmlAndInlineImagesAndFromATemplate()
        {
            string dir = TestFiles.TempDir();
            string logo = WordTest.Picture(dir, "logo.png");
            Outlook.Application app = OutlookTest.NewOutlook();

            // The new mail is expected to be displayed, since it becomes the current item of the
            // active inspector, with the file as its first attachment.
            Outlook.MailItem mail = OutlookBase.CreateMail(app, "info@kunde.example", "Offerte", logo);
            Assert.Equal("info@kunde.example", mail.To);
            Assert.Equal("Offerte", mail.Subject);
            Assert.Equal("logo.png", mail.Attachments[1].FileName);
            Assert.Same(mail, app.ActiveInspector().CurrentItem);

            // The body refers to the image as "cid:image0.png"; the helper is expected to attach
            // the image and store that name and "image/png" in the two attachment properties read
            // below.
            Outlook.MailItem html = OutlookBase.CreateMailEx(app, "info@kunde.example", subject: "Logo", text: "<p>Gruss <img src=\"cid:image0.png\"></p>",
                htmlBody: true, inlineImages: new List<string> { logo }, sentOnBehalfOf: "chef@firma.example");
            Assert.Equal(Outlook.OlBodyFormat.olFormatHTML, html.BodyFormat);
            Assert.Contains("cid:image0.png", html.HTMLBody);
            Assert.Equal("image0.png", html.Attachments[1].PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001F"));
            Assert.Equal("image/png", html.Attachments[1].PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x370E001F"));
            Assert.Equal("chef@firma.example", html.SentOnBehalfOfName);

            string oft = Path.Combine(dir, "Vorlage.oft");
            Outlook.MailItem template = OutlookTest.NewMail(app);
            template.Subject = "Monatsbericht";
            template.Body = "Anbei der Bericht.";
            // The template has to be saved as .oft before CreateMailFromOFT can open it; the new
            // mail keeps its subject and body and gets one attachment from the list.
            template.SaveAs(oft, Outlook.OlSaveAsType.olTemplate);
            Outlook.MailItem fromTemplate = OutlookBase.CreateMailFromOFT(app, oft, new List<string> { logo });
            Assert.Equal("Monatsbericht", fromTemplate.Subject);
            Assert.Equal("Anbei der Bericht.", fromTemplate.Body);
            Assert.Equal(1, fromTemplate.Attachments.Count);
        }

        [Fact]
        public void ReceiversAreAddedOnce()
        {
            Outlook.MailItem mail = OutlookTest.NewMail(OutlookTest.NewOutlook(), "anna@firma.example");
            // Field names match regardless of case ("CC", "to"). The address repeated in upper
            // case with a trailing ";" is not added again, and a new To address is appended after
            // "; ".
            OutlookBase.AddReceiver(mail, "CC", "beat@firma.example");
            OutlookBase.AddReceiver(mail, "to", "ANNA@firma.example;");
            OutlookBase.AddReceiver(mail, "To", "carla@firma.example");
            Assert.Equal("anna@firma.example; carla@firma.example", mail.To);
            Assert.Equal("beat@firma.example", mail.CC);
        }

        [Fact]
        public void SendingAccountAndSentOnBehalfOfAreSet()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            app.Session.Accounts.Add("Privat", "ich@privat.example");
            Outlook.Account office = app.Session.Accounts.Add("Büro", "ich@firma.example");
            Outlook.MailItem mail = OutlookTest.NewMail(app, "kunde@kunde.example");
            // Accounts are matched on their address regardless of case, and SendUsingAccount is
            // then the very Account object; an unknown address returns false.
            Assert.True(OutlookBase.SetSendingAccountForMail(mail, "ICH@firma.example"));
            Assert.Same(office, mail.SendUsingAccount);
            Assert.False(OutlookBase.SetSendingAccountForMail(mail, "niemand@firma.example"));
            OutlookBase.SetSentOnBehalfOfName(mail, "team@firma.example");
            Assert.Equal("team@firma.example", mail.SentOnBehalfOfName);
        }

        [Fact]
        public void ActiveMailIsEditedAsWordDocument()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MailItem mail = OutlookTest.NewMail(app, "kunde@kunde.example");
            mail.Body = "Hallo";
            mail.Display();
            // The helper returns the Word document of the open inspector, so text inserted there
            // appears in mail.Body.
            Word.Document doc = OutlookBase.GetActiveMailAsWordDocument(app);
            doc.Content.InsertAfter(" Welt");
            Assert.Equal("Hallo Welt", mail.Body);

            // in the explorer the one selected mail counts
            app.ActiveExplorer().Activate();
            // With the explorer active and nothing selected the result is null; after the mail is
            // selected, the same document as before comes back.
            Assert.Null(OutlookBase.GetActiveMailAsWordDocument(app));
            app.ActiveExplorer().AddToSelection(mail);
            Assert.Same(doc, OutlookBase.GetActiveMailAsWordDocument(app));
        }

        [Fact]
        public void HiddenAttachmentsAreMadeVisible()
        {
            string file = WordTest.Picture(TestFiles.TempDir(), "anhang.png");
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            Outlook.MailItem mail = OutlookTest.NewMail(OutlookTest.NewOutlook());
            Outlook.Attachment hidden = mail.Attachments.Add(file);
            // These two attachment properties are what IsAttachmentHidden then reports as hidden.
            hidden.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x7FFE000B", true);
            hidden.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x7FFD0003", 4);
            Assert.True(OutlookBase.IsAttachmentHidden(hidden));

            var names = new List<string>();
            // The return value counts the attachments made visible, and the list collects their
            // file names; the size still matches the source file.
            Assert.Equal(1, OutlookBase.UnHideAllAttachments(mail, names));
            Assert.Equal(new List<string> { "anhang.png" }, names);
            Assert.False(OutlookBase.IsAttachmentHidden(mail.Attachments[1]));
            Assert.Equal(File.ReadAllBytes(file).Length, mail.Attachments[1].Size);
        }

        [Fact]
        public void MailContentIsSavedToAFile()
        {
            string file = Path.Combine(TestFiles.TempDir(), "mail.txt");
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MailItem mail = OutlookTest.NewMail(app);
            mail.Subject = "Termin";
            mail.BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
            mail.Body = "Morgen um 10 Uhr.";
            mail.Display();
            // Drive returns the path SaveMailContentToFile gives back once FileDialogDriver has
            // chosen the file; the plain body is written as UTF-8.
            Assert.Equal(file, DialogDriver.Drive<Form, string>(() => OutlookBase.SaveMailContentToFile(app), f => FileDialogDriver.Choose(f, file)));
            Assert.Equal("Morgen um 10 Uhr.", File.ReadAllText(file, Encoding.UTF8));
        }

        [Fact]
        public void MailboxStatisticIsReadFromTheStore()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MAPIFolder inbox = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            // The store is marked as a primary Exchange mailbox before its quota and size
            // properties are set.
            inbox.Store.ExchangeStoreType = Outlook.OlExchangeStoreType.olPrimaryExchangeMailbox;
            inbox.Store.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x341A0003", 2048000);
            inbox.Store.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x341C0003", 4096000);
            inbox.Store.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E080014", 3L * 1024 * 1024);
            MailboxStatisticInfo info = OutlookBase.GetMailBoxStatistic(app, inbox);
            // The quota values come back divided by 1024 (2048000 gives 2000, 4096000 gives 4000),
            // and the size by 1024*1024 (3*1024*1024 gives 3).
            Assert.Equal(2000, info.QuotaWarning_MB);
            Assert.Equal(4000, info.Quota_MB);
            Assert.Equal(3, info.Size_MB);
        }

        [Fact]
        public void MailboxesAreListedAndFoundByName()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            app.Session.Accounts.Add("Privat", "ich@privat.example");
            app.Session.Accounts.Add("Ich", "ich@firma.example", Outlook.OlAccountType.olExchange);
            app.Session.Accounts.Add("Team", "team@firma.example", Outlook.OlAccountType.olExchange).DeliveryStore.ExchangeStoreType = Outlook.OlExchangeStoreType.olExchangeMailbox;
            // The non-Exchange account is left out. With true, only the account whose store is of
            // type olExchangeMailbox remains, so the primary mailbox drops out.
            Assert.Equal(new[] { "ich@firma.example", "team@firma.example" }, OutlookBase.GetAllMailboxNames(app, false));
            Assert.Equal(new[] { "team@firma.example" }, OutlookBase.GetAllMailboxNames(app, true));
            Assert.Equal("Inbox", OutlookBase.GetInboxFromMailBox(OutlookBase.GetMailBoxByName(app, "team@firma.example")).Name);
            Assert.Null(OutlookBase.GetMailBoxByName(app, "Fehlt"));
        }

        [Fact]
        public void ExternalRecipientsAreFoundAlsoInDistributionLists()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            // A distribution list in the global address list with one member; with this recipient
            // mix the first check expects false.
            Outlook.AddressEntry team = app.Session.AddressLists["Global Address List"].AddressEntries.Add("EX", "Team", "team@corp.example");
            team.AddressEntryUserType = Outlook.OlAddressEntryUserType.olExchangeDistributionListAddressEntry;
            team.Members.Add("SMTP", "Anna", "anna@corp.example");
            Outlook.MailItem mail = OutlookTest.NewMail(app, "max@corp.example; eva@partner.example; Team");
            Assert.False(OutlookBase.HasExternalRecipients(mail));
            // After an outside member joins, a mail that names only the list and an inside address
            // is expected to have external recipients, so list members are checked.
            team.Members.Add("SMTP", "Berater", "berater@extern.example");
            mail.To = "max@corp.example; Team";
            Assert.True(OutlookBase.HasExternalRecipients(mail));
        }

        [Fact]
        public void SearchFolderDialogCreatesTheSearchFolder()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            app.Session.Categories.Add("Projekt");
            Outlook.MAPIFolder inbox = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            Outlook.MailItem mail = OutlookTest.NewMail(app);
            mail.Categories = "Projekt";
            mail.Move(inbox.Folders.Add("Projekte"));
            // ShowDialogCreateSearchFolder returns nothing, so the lambda returns true only to fit
            // Drive's result type.
            DialogDriver.Drive<frmCreateSearchFolder, bool>(() => { OutlookBase.ShowDialogCreateSearchFolder(app); return true; }, f =>
            {
                DialogDriver.Find<ComboBox>(f, "cboCategory").SelectedItem = "Projekt";
                DialogDriver.Find<DateTimePicker>(f, "dtpOlderAs").Value = DateTime.Today.AddDays(1);
                DialogDriver.Click(f, "cmdCreate");
            });
            Outlook.MAPIFolder found = inbox.Store.GetSearchFolders().Cast<Outlook.MAPIFolder>().Single();
            // The folder name is built from the category and the "older than" date; the date is
            // tomorrow, so the mail moved into the subfolder is found.
            Assert.Equal("[Kategorie=Projekt UND Älter als " + DateTime.Today.AddDays(1).ToShortDateString() + "]", found.Name);
            Assert.Equal(1, found.Items.Count);

            // Afterwards the store has no search folders left.
            OutlookBase.DeleteAllMySeaches(app);
            Assert.Equal(0, inbox.Store.GetSearchFolders().Count);
        }

        [Fact]
        public void ViewSettingsAreSavedAndLoadedAsXml()
        {
            string file = Path.Combine(TestFiles.TempDir(), "ansicht.xml");
            Outlook.Application app = OutlookTest.NewOutlook();
            var view = (Outlook.View)app.ActiveExplorer().CurrentView;
            string xml = view.XML;
            // The saved file must equal the view's XML as UTF-8; after the XML is overwritten,
            // loading from the file restores it.
            Assert.Equal(file, DialogDriver.Drive<Form, string>(() => OutlookBase.SaveCurrentViewAsXML(app), f => FileDialogDriver.Choose(f, file)));
            Assert.Equal(xml, File.ReadAllText(file, Encoding.UTF8));

            view.XML = "<view type=\"table\"/>";
            DialogDriver.Drive<Form, bool>(() => { OutlookBase.LoadSettingsForCurrentViewFromXMLFile(app); return true; }, f => FileDialogDriver.Choose(f, file));
            Assert.Equal(xml, view.XML);
        }

        [Fact]
        public void CategoriesAreCreatedAndSetOnce()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            Outlook.MailItem mail = OutlookTest.NewMail(app);
            // A return of 1 means the category was added, and 0 means it was already on the mail,
            // matched regardless of case.
            Assert.Equal(1, OutlookBase.AddCategoryToMail(mail, "Projekt", true));
            Assert.Equal(0, OutlookBase.AddCategoryToMail(mail, "projekt", true));
            // The new category is created in the session with the given color, and categories join
            // the mail's list with ";".
            Assert.Equal(1, OutlookBase.AddCategoryToMail(mail, "Kunde", true, Outlook.OlCategoryColor.olCategoryColorBlue));
            Assert.Equal("Projekt;Kunde", mail.Categories);
            Assert.Equal(Outlook.OlCategoryColor.olCategoryColorBlue, app.Session.Categories["Kunde"].Color);
            // The category names come back sorted, "Kunde" before "Projekt".
            Assert.Equal(new List<string> { "Kunde", "Projekt" }, OutlookBase.GetAllMailCategories(app));
        }

        [Fact]
        public void SignatureInfoIsReadFromTheProfileOfTheDefaultAccount()
        {
            Outlook.Application app = OutlookTest.NewOutlook();
            app.Session.Accounts.Add("Büro", "ich@firma.example");
            app.Session.Accounts.Add("Privat", "ich@privat.example");
            // The first account added counts as the default.
            Assert.Equal("Büro", OutlookBase.GetDefaultAccountName(app));

            const string profile = @"Software\Microsoft\Office\16.0\Outlook\Profiles\Outlook\9375CFF0413111d3B88A00104B2A6676";
            // The profile subkey is deleted and rebuilt so that only the values written here are
            // present.
            Registry.CurrentUser.DeleteSubKeyTree(profile, false);
            using (RegistryKey account = Registry.CurrentUser.CreateSubKey(profile + @"\00000002"))
            {
                // The names are stored as UTF-16 bytes ending in a null; the helper is expected to
                // return them without it, and the string value "(ohne)" reads back as an empty
                // reply signature.
                account.SetValue("Account Name", Encoding.Unicode.GetBytes("Büro\0"), RegistryValueKind.Binary);
                account.SetValue("New Signature", Encoding.Unicode.GetBytes("Standard\0"), RegistryValueKind.Binary);
                account.SetValue("Reply-Forward Signature", "(ohne)");
            }
            Assert.True(OutlookBase.GetSignatureInfoForAccountFromRegistry(app, "Büro", out string newSignature, out string replySignature));
            Assert.Equal("Standard", newSignature);
            Assert.Equal(string.Empty, replySignature);
            // No subkey names "Privat", so the lookup returns false.
            Assert.False(OutlookBase.GetSignatureInfoForAccountFromRegistry(app, "Privat", out newSignature, out replySignature));
        }
    }
}
