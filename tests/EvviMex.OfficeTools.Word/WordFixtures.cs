using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvviMex.OfficeTools.Word;

namespace Enterprise.Tests.Word
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// A new Word stand-in with one document, wrapped as the library wraps it.
    /// </summary>
    internal static class WordTest
    {
        public static WordDocumentAdapter NewDocument(string text = "")
        {
            var word = new WordAdapter(new Word.ApplicationClass());
            var wda = (WordDocumentAdapter)word.Add(string.Empty);
            if (text.Length > 0)
                wda.WordDocument.Content.Text = text;
            return wda;
        }

        /// <summary>
        /// Puts the insertion point (or a selection) at the given positions of the main text.
        /// </summary>
        public static Word.Range Select(WordDocumentAdapter wda, int start, int end)
        {
            Word.Range r = wda.WordDocument.Range(start, end);
            r.Select();
            return wda.GetSelectedRange();
        }

        public static string Picture(string dir, string name)
        {
            string file = Path.Combine(dir, name);
            using (var bmp = new Bitmap(40, 20))
                bmp.Save(file, ImageFormat.Png);
            return file;
        }
    }

    /// <summary>
    /// Closes every message box shown while act runs and returns their captions and texts.
    /// </summary>
    internal static class MessageBoxes
    {
        public static List<string> Closing(Action act)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add(f.Text);
                        f.Close();
                    }
                };
                timer.Start();
                act();
            }
            return shown;
        }
    }
}
