/*
 * Declares the per-document contract: logging, variable and custom-property access, field and
 * bookmark initialization, logo, PDF and mail output, and document-variable reads and writes.
 * Implementations hold all state; the interface fixes only member names, parameter defaults and
 * return types.
 */
using System;
using System.Collections.Generic;
using EvviMex.Collections;
using EvviMex.Log;

namespace EvviMex.OfficeTools.Office
{
    public interface IOfficeDocumentAdapter
    {
        IStandardLog Logger { get; set; }

        IVariableCollection Variables { get; }

        OfficePropertiesCollection CustomDocProperties { get; }

        string Password { get; set; }

        string Name { get; }

        string Path { get; }

        string FullName { get; }
        
        bool Saved { get; set; }

        bool ScreenUpdating { get; set; }

        void Close(bool saveChanges);

        void Save();
        
        void UpdateAllFields();

        /// <summary>
        /// The parameterless overload above leaves both of these flags to the implementation.
        /// </summary>
        void UpdateAllFields(bool onlySwitchView, bool updateTextFrames);

        bool HasTextFramesWithFields();
        
        void ShowDocumentProtectionForm();
        
        void InsertDocPropertyFieldTT(string propertyName, object value);

        void InsertBookmarkTT(string bookmarkName, bool autoID, object value);

        /// <summary>
        /// Takes the concrete VariableCollection, so the IVariableCollection returned by Variables
        /// needs an explicit cast or conversion before it can be passed here.
        /// </summary>
        int FillBookmarksTT(VariableCollection vc, string fieldPrefix, bool removePrefixForKeyName, bool ignoreAutoID);

        int InitializeBookmarksTT(string prefix, bool withFieldName, bool deleteNamePrefix, bool deletePostID);
        
        List<string> GetAllBookmarksTT(string prefix);

        int InitializeFormFieldsTT(string prefix, bool withFieldName, bool deleteNamePrefix, bool deletePostID);
        
        List<string> GetAllFormFieldsTT(string prefix);

        int InitializeCCsTT(string prefix, bool withFieldName, bool deleteNamePrefix);

        List<string> GetAllContentControlsTT(string prefix);

        void InsertStartPosField();

        void GotoStartPosField(bool showWarning);

        void DeleteStartPosField();

        void InsertLetterDateField();

        void InsertDVLetterDateLink();

        void UpdateDVLetterDate(DateTime newDate, bool updateXMLStore = true);

        void ShowHideCompanyLogos(bool show, bool color, bool bw, bool showNoImageFoundInfo = false, bool autoHide = false);

        void InsertCompanyLogoTT(string filename, bool color, int position);

        string SaveAsPDF(bool displayAfter = false);

        bool CreateMailTT(bool asPDF);

        bool DocVariableExistsTT(string varName);

        /// <summary>
        /// T is inferred from defaultValue, so GetDocVariableTT("x", 0) returns an int without an
        /// explicit type argument.
        /// </summary>
        T GetDocVariableTT<T>(string varName, T defaultValue);

        void SetDocVariableTT(string varName, object value);
        
        bool DeleteDocVariableTT(string varName);

        void SelectDocumentInWindowsExplorer();

        /// <summary>
        /// Redeclared so it is callable through the interface type; every class already inherits
        /// ToString from object, so implementers need add nothing.
        /// </summary>
        string ToString();
        
        /// <summary>
        /// An ordinary member: the interface does not extend IDisposable, so a using statement
        /// cannot take this type directly.
        /// </summary>
        void Dispose();
    }
}
