using System;
using System.Collections.Generic;
using EvviMex.Collections;
using EvviMex.OfficeTools.Outlook;
using EvviMex.OfficeTools.Word;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeTools.Example
{
    /// <summary>
    /// Plays Word's and Outlook's part with the stand-ins: a letter is made from content
    /// controls and a variable collection, then a mail to the address found in the letter.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // Word: a new document with two content controls, filled from a variable collection
            var word = new WordAdapter(new Word.ApplicationClass());
            var letter = (WordDocumentAdapter)word.Add(string.Empty);
            letter.WordDocument.Content.Text = "An: \rSehr geehrte ";
            letter.WordDocument.Range(4, 4).Select();
            letter.InsertCCTT("dvMail", "Mail", "?");
            letter.WordDocument.Range(letter.WordDocument.Content.End - 1, letter.WordDocument.Content.End - 1).Select();
            letter.InsertCCTT("dvName", "Name", "?");

            var vc = new VariableCollection();
            vc.Add("Mail", "muster@kunde.example");
            vc.Add("Name", "Frau Muster");
            Console.WriteLine("content controls filled: " + letter.FillCCsTT(vc, "dv", true));
            Console.WriteLine("letter text:             " + letter.WordDocument.Content.Text.Replace("\r", " | "));

            letter.SetDocVariableTT("Kundennummer", 4711);
            Console.WriteLine("document variable:       Kundennummer = " + letter.GetDocVariableTT("Kundennummer", 0));

            letter.CreateOrUpdateListStyleNumber("DV Nummerierung", 0f, 0.65f, 0.65f, string.Empty);
            Word.ListLevel level2 = letter.GetStyle("DV Nummerierung").ListTemplate.ListLevels[2];
            Console.WriteLine("list style level 2:      " + level2.NumberFormat + " at " + Math.Round(WordBase.PointsToCentimeters(level2.NumberPosition), 2) + " cm");

            // Outlook: a mail to the address found in the letter, with a second receiver
            var outlook = new Outlook.ApplicationClass();
            string to = letter.GetCusMailAddress();
            Outlook.MailItem mail = OutlookBase.CreateMailEx(outlook, to, subject: "Ihre Offerte", text: "<p>Guten Tag</p>", htmlBody: true);
            OutlookBase.AddReceiver(mail, "cc", "verkauf@firma.example");
            Console.WriteLine("mail to:                 " + mail.To + ", cc: " + mail.CC + ", subject: " + mail.Subject);
            Console.WriteLine("external recipients:     " + OutlookBase.HasExternalRecipients(mail));
            Console.WriteLine("search query:            " + OutlookBase.GetSearchQueryCategorieAndDate(out string filter, new DateTime(2024, 1, 31), "Projekt"));
            Console.WriteLine("search folder name:      " + filter);
        }
    }
}
