/*
 * Declares the contract for an application-level adapter; only signatures exist here, and optional
 * parameters supply their defaults when callers omit them.
 */
using EvviMex.Log;

namespace EvviMex.OfficeTools.Office
{
    public interface IOfficeAdapter
    {
        void CreateNewTTDocument(string initialDirectory = "");
        void ShowDialogNewDocument();
        string GetStartUpFolderCurrentUser();
        void CreateFavoritDocument(string templateFile);
        void ShowOfficeVersionDialog();
        int CloseAllFiles(bool askToSave = true);
    }
}
