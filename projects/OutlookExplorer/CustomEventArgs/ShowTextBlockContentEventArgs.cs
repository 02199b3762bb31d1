/*
 * EventArgs subclass carrying one file name, which remains settable after construction.
 */
using System;

namespace OutlookExplorer.CustomEventArgs
{
    #region ShowTextBlockContentEventArgs
    public class ShowTextBlockContentEventArgs : EventArgs
    {
        public ShowTextBlockContentEventArgs(string fname)
        {
            FileName = fname;
        }

        public string FileName { get; set; }
    }
    #endregion
}
