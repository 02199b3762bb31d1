/*
 * Declares the shared types for driving a word processor: a document-protection enum, a mutable
 * print-settings class, a print hook interface and the processor and document interfaces.
 * ITextProcessor opens, adds and indexes ITextDocument instances, and each document links back to
 * its processor through TextProcessor. IPrintEnhancer receives a document and exposes two
 * parameterless hooks. No behaviour lives here except PrintOptions, whose only logic is the Pages
 * setter.
 */
using System;
namespace EvviMex.OfficeTools.Word {
	#region DocumentProtectionType
	public enum DocumentProtectionType {
		/// <summary>
		/// Only NoProtection is negative; the other members run from 0 to 3.
		/// </summary>
		NoProtection = -1,
		AllowOnlyRevisions = 0,
		AllowOnlyComments = 1,
		AllowOnlyFormFields = 2,
		AllowOnlyReading = 3
	}
	#endregion

	#region PrintOptions
	/// <summary>
	/// Setters store values without validation; only Pages also changes another field.
	/// </summary>
	public class PrintOptions {
		public enum PrintOutRange {
			PrintAllDocument,
			PrintCurrentPage,
			PrintFromTo,
			PrintRangeOfPages,
			PrintSelection
		}

		private PrintOutRange _range = PrintOutRange.PrintAllDocument;
		private bool _background = false;
		private bool _append = false;
		/// <summary>
		/// From and To start at 0 and are never checked against each other or against Range.
		/// </summary>
		private int _pageFrom = 0;
		private int _pageTo = 0;

		public bool Background {
			get {
				return _background;
			}
			set {
				_background = value;
			}
		}
		public bool Append {
			get {
				return _append;
			}
			set {
				_append = value;
			}
		}
		public int To {
			get {
				return _pageTo;
			}
			set {
				_pageTo = value;
			}
		}
		public int From {
			get {
				return _pageFrom;
			}
			set {
				_pageFrom = value;
			}
		}
		public PrintOutRange Range {
			get {
				return _range;
			}
			set {
				_range = value;
			}
		}
		private string _pages = string.Empty;
		public string Pages {
			get {
				return _pages;
			}
			set {
				// Any non-empty value, including null, switches Range to PrintRangeOfPages. For
				// example, Pages = "1-3" sets that range, and a later Pages = "" leaves it in
				// place, so callers must reset Range themselves.
				if (value != string.Empty)
					_range = PrintOutRange.PrintRangeOfPages;

				_pages = value;
			}
		}

		private int _copies = 1;
		public int Copies {
			get {
				return _copies;
			}
			set {
				_copies = value;
			}
		}

		private bool _printToFile = false;
		public bool PrintToFile {
			get {
				return _printToFile;
			}
			set {
				_printToFile = value;
			}
		}

		private string _outputFileName = string.Empty;
		public string OutputFileName {
			get {
				return _outputFileName;
			}
			set {
				_outputFileName = value;
			}
		}

		/// <summary>
		/// This is the only string field with no initial value, so it starts as null rather than
		/// empty.
		/// </summary>
		private string _printerDeviceName;
		public string PrinterDeviceName {
			get {
				return _printerDeviceName;
			}
			set {
				_printerDeviceName = value;
			}
		}

		private Int32 _firstPageTray = 0;
		public Int32 FirstPageTray {
			get {
				return _firstPageTray;
			}
			set {
				_firstPageTray = value;
			}
		}

		private Int32 _otherPageTray = 0;
		public Int32 OtherPageTray {
			get {
				return _otherPageTray;
			}
			set {
				_otherPageTray = value;
			}
		}
	}
	#endregion

	#region IPrintEnhancer
	/// <summary>
	/// Nothing in the interface itself enforces an order among these three calls.
	/// </summary>
	public interface IPrintEnhancer {
		void SetTextDocument(ITextDocument textDocument);
		void BeforePrint();
		void AfterPrint();
	}
	#endregion

	#region ITextProcessor

	public interface ITextProcessor : IDisposable {
		void Quit();

		bool Visible { get; set; }
		ITextDocument ActiveDocument { get; }
		ITextDocument Open(string fileName, bool readOnly);
		ITextDocument Open(string fileName, bool readOnly, bool reapair);
		ITextDocument Add(string templateFile);
		int Count { get; }
		/// <summary>
		/// Documents can be looked up either by file name or by integer position.
		/// </summary>
		ITextDocument this[string fileName] { get; }
		ITextDocument this[int index] { get; }
		string Caption { get; set; }
	}
	#endregion

	#region ITextDocument
	public interface ITextDocument : IDisposable {
		/// <summary>
		/// Links the document back to the processor that owns it.
		/// </summary>
		ITextProcessor TextProcessor { get; }
		void Close(bool saveChanges);
		EvviMex.Collections.IVariableCollection Variables { 
			get;
		}
		void DeleteAssemblyReferences();
		void Save();
		void SaveAs(string filename);
		void SetDocumentLanguage(string language, bool setSpellCheckerLanguage);
		string GetDocumentLanguage();
 
		string Password { get; set;}
		string Name { get; }
		string Path { get; }
		bool Saved { get; set; }
		void ProtectDocument(DocumentProtectionType protectionType, bool noReset);
 
		string Caption { get; set; }
	}
	#endregion
}
