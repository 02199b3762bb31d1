using System;
using System.Collections.Generic;
using System.Windows.Forms;
using wo = Microsoft.Office.Interop.Word;
using System.Collections.Specialized;
using EvviMex;
using EvviMex.OfficeTools.Word;
using EvviMex.Collections;
using word = Microsoft.Office.Interop.Word;


namespace EvviMex.OfficeTools.Word
{
	/// <summary>
	/// This class will hold all infos about a style
	/// </summary>
	public class StyleInfo
	{
		#region Fields & Constructors
		/// <summary>
		/// Sentinel meaning "not set"; LanguageID and NoProofing start here, and WriteToVC skips
		/// any field still holding it.
		/// </summary>
		private const int undefined = 9999999;

		/// <summary>
		/// Something like the standard condition of table styles.
		/// </summary>
		public const int MinSupportedTableCondition = 0;
		/// <summary>
		/// Something like the first row and first column of table styles
		/// </summary>
		public const int MaxSupportedTableCondition = 3;

		//·Fields

		/// <summary>
		/// The name of the style.
		/// </summary>
		public string NameLocal = string.Empty;
		wo.WdStyleType _StyleType = wo.WdStyleType.wdStyleTypeParagraph;
		/// <summary>
		/// Gets the style's type. The value retrieved from this property is any constant in the WdStyleType enumeration.
		/// </summary>
		public wo.WdStyleType StyleType
		{
			get { return _StyleType; }
			// Switching the type to table or list creates the matching sub-object on demand, so
			// later reads and writes for that type never find a null Table or ListTemplate.
			set
			{
				_StyleType = value;
				if (_StyleType == wo.WdStyleType.wdStyleTypeTable && Table == null)
				{
					Table = new TableStyleInfo();
				}
				if (_StyleType == wo.WdStyleType.wdStyleTypeList && ListTemplate == null)
				{
					ListTemplate = new ListStyleInfos();
				}
			}
		}

		/// <summary>
		/// The name of the style on which the current style bases.
		/// </summary>
		public string BaseStyle = string.Empty;
		/// <summary>
		/// The name of the style that is applied to the paragraph after one using the current style.
		/// </summary>
		public string NextParagraphStyle = string.Empty;
		/// <summary>
		/// The font information.
		/// </summary>
		public FontInfo Font;
		/// <summary>
		/// The paragraph infos.
		/// </summary>
		public ParagraphInfo ParagraphFormat;
		/// <summary>
		/// The table infos.
		/// </summary>
		public TableStyleInfo Table;
		/// <summary>
		/// The language id.
		/// </summary>
		public int LanguageID = undefined;
		/// <summary>
		/// The proofing infos.
		/// </summary>
		public int NoProofing = undefined;
		/// <summary>
		/// The listinfos.
		/// </summary>
		public ListStyleInfos ListTemplate;

		//·Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="StyleInfo"/> class with default values.
		/// </summary>
		public StyleInfo()
		{
			// ListTemplate is always created, but Table stays null until StyleType is set to a
			// table type.
			Font = new FontInfo();
			ParagraphFormat = new ParagraphInfo();
			ListTemplate = new ListStyleInfos();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="StyleInfo"/> class filled with values of the given style.
		/// </summary>
		/// <param name="myStyle"></param>
		public StyleInfo(wo.Style myStyle)
		{
			Font = new FontInfo();
			ParagraphFormat = new ParagraphInfo();
			// Only the sub-object for the style's own type is created; the StyleType setter in
			// Fill covers the other case anyway.
			if (myStyle.Type == wo.WdStyleType.wdStyleTypeList)
			{
				ListTemplate = new ListStyleInfos();
			}
			if (myStyle.Type == wo.WdStyleType.wdStyleTypeTable)
			{
				Table = new TableStyleInfo();
			}
			Fill(myStyle);
		}

		#endregion

		#region Fill and apply

		/// <summary>
		/// Fills the object with informations from the given style.
		/// </summary>
		/// <param name="myStyle">A wo.Style object from an active document.</param>
		public void Fill(wo.Style myStyle)
		{
			NameLocal = myStyle.NameLocal;
			// Going through the property rather than the field means Table or ListTemplate gets
			// created if the type needs it.
			StyleType = myStyle.Type;

			switch (myStyle.Type)
			{
				case wo.WdStyleType.wdStyleTypeCharacter:
					BaseStyle = (myStyle.BaseStyle as wo.Style)?.NameLocal ?? string.Empty;
					LanguageID = (int)myStyle.LanguageID;
					NoProofing = myStyle.NoProofing;
					Font.Fill(myStyle.Font);
					break;
				// Linked styles keep only their name and type; no formatting is read for them.
				case wo.WdStyleType.wdStyleTypeLinkedStyle:
					break;
				case wo.WdStyleType.wdStyleTypeList:
					BaseStyle = (myStyle.BaseStyle as wo.Style)?.NameLocal ?? string.Empty;
					// The cast throws if NextParagraphStyle does not return a Style, unlike
					// BaseStyle above, which falls back to an empty string.
					NextParagraphStyle = ((wo.Style)myStyle.NextParagraphStyle).NameLocal;
					ListTemplate.Fill(myStyle.ListTemplate.ListLevels);
					break;
				case wo.WdStyleType.wdStyleTypeParagraph:
				case wo.WdStyleType.wdStyleTypeParagraphOnly:
					LanguageID = (int)myStyle.LanguageID;
					NoProofing = myStyle.NoProofing;
					BaseStyle = (myStyle.BaseStyle as wo.Style)?.NameLocal ?? string.Empty;
					NextParagraphStyle = ((wo.Style)myStyle.NextParagraphStyle).NameLocal;
					Font.Fill(myStyle.Font);
					ParagraphFormat.Fill(myStyle.ParagraphFormat);
					break;
				case wo.WdStyleType.wdStyleTypeTable:
					Font.Fill(myStyle.Font);
					ParagraphFormat.Fill(myStyle.ParagraphFormat);
					// Replaces any earlier Table so that values from a previous Fill do not carry
					// over.
					Table = new TableStyleInfo();
					Table.Fill(myStyle.Table);
					// Runs after Font.Fill so the table data can be compared against the
					// style-level font.
					Table.CleanRedundantInfos(Font);
					break;
			}
		}

		/// <summary>
		/// Fills the object with informations from the sample range.
		/// </summary>
		/// <param name="sampleRange">The range which style will be read and used in the object.</param>
		public void Fill(wo.Range sampleRange)
		{
			if (sampleRange == null)
			{
				return;
			}

			// Any exception from the cast or from Fill is reported as a range covering several
			// styles, whatever its real cause.
			try
			{
				wo.Style myStyle = (wo.Style)sampleRange.Style;
				Fill(myStyle);
			}
			catch
			{
				MessageBox.Show("Der übergebene Range für die Analyse der Formatvorlage beinhaltet mehr als nur eine Formatvorlage!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Writes this object's values to the given style, the counterpart of Fill: base and next
		/// style when named ("-" counts as none), language and proofing when set, then the parts
		/// that belong to the style's type. Unset values leave the style as it is.
		/// </summary>
		/// <param name="myStyle">The style object which will get the values.</param>
		public void Apply(wo.Style myStyle)
		{
			if (!string.IsNullOrEmpty(BaseStyle) && BaseStyle != "-")
			{
				myStyle.BaseStyle = BaseStyle;
			}
			switch (myStyle.Type)
			{
				case wo.WdStyleType.wdStyleTypeCharacter:
					ApplyLanguage(myStyle);
					Font.Apply(myStyle.Font);
					break;
				// Linked styles carry only their name and type, as in Fill.
				case wo.WdStyleType.wdStyleTypeLinkedStyle:
					break;
				case wo.WdStyleType.wdStyleTypeList:
					if (ListTemplate != null)
					{
						ListTemplate.Apply(myStyle.ListTemplate.ListLevels);
					}
					break;
				case wo.WdStyleType.wdStyleTypeParagraph:
				case wo.WdStyleType.wdStyleTypeParagraphOnly:
					if (!string.IsNullOrEmpty(NextParagraphStyle))
					{
						myStyle.NextParagraphStyle = NextParagraphStyle;
					}
					ApplyLanguage(myStyle);
					Font.Apply(myStyle.Font);
					ParagraphFormat.Apply(myStyle.ParagraphFormat);
					break;
				case wo.WdStyleType.wdStyleTypeTable:
					Font.Apply(myStyle.Font);
					ParagraphFormat.Apply(myStyle.ParagraphFormat);
					if (Table != null)
					{
						Table.Apply(myStyle.Table);
					}
					break;
			}
		}

		private void ApplyLanguage(wo.Style myStyle)
		{
			if (LanguageID != undefined)
			{
				myStyle.LanguageID = (wo.WdLanguageID)LanguageID;
			}
			if (NoProofing != undefined)
			{
				myStyle.NoProofing = NoProofing;
			}
		}

		/// <summary>
		/// Resets the given style with the values of this object.
		/// </summary>
		/// <param name="myStyle">The style object which will get the values.</param>
		public void Reset(wo.Style myStyle)
		{
			// When the style has a base style, that base's values are applied instead of this
			// object's own reset values.
			StyleInfo parentStyleInfo = GetBaseStyleInfo(myStyle);
			switch (myStyle.Type)
			{
				case wo.WdStyleType.wdStyleTypeCharacter:
					if (parentStyleInfo != null)
					{
						parentStyleInfo.Font.Apply(myStyle.Font);
					}
					else
					{
						Font.Reset(myStyle.Font);
					}
					break;

				case wo.WdStyleType.wdStyleTypeParagraph:
				case wo.WdStyleType.wdStyleTypeParagraphOnly:
					// Paragraph-only styles keep their font; only the paragraph format is reset.
					if (myStyle.Type != wo.WdStyleType.wdStyleTypeParagraphOnly)
					{
						if (parentStyleInfo != null)
						{
							parentStyleInfo.Font.Apply(myStyle.Font);
						}
						else
						{
							Font.Reset(myStyle.Font);
						}
					}
					if (parentStyleInfo != null)
					{
						parentStyleInfo.ParagraphFormat.Apply(myStyle.ParagraphFormat);
					}
					else
					{
						ParagraphFormat.Reset(myStyle.ParagraphFormat);
					}
					break;
				// Table and list styles are left untouched.
				case wo.WdStyleType.wdStyleTypeTable:
				case wo.WdStyleType.wdStyleTypeList:
					break;
				default:
					return;
			}
		}
		#endregion

		#region Base style infos
		/// <summary>
		/// Gets informations about the parent style of the given style.
		/// </summary>
		/// <param name="myStyle">The style for which the parent style should be analyzed.</param>
		/// <returns>A new instance of the <see cref="StyleInfo"/> with infos on the parent style.</returns>
		public StyleInfo GetBaseStyleInfo(wo.Style myStyle)
		{
			wo.Style baseStyle = myStyle.BaseStyle as wo.Style;

			if (baseStyle == null)
			{ return null; }

			// A base style with an empty local name counts as having no base.
			if (string.IsNullOrEmpty(baseStyle.NameLocal))
			{ return null; }

			// This reads the whole base style again, including its own Fill calls, so the cost
			// grows with each Reset.
			StyleInfo si = new StyleInfo(baseStyle); ;

			return si;
		}
		#endregion

		#region VC Read and Write

		/// <summary>
		/// Writes the object's infos to the given variable collection.
		/// </summary>
		/// <param name="vc">The variable collection target or null to create a new one in save mode..</param>
		/// <param name="userfriendly">If set to true then the vc will have easy to read values.</param>
		public void WriteToVC(IVariableCollection vc, bool userfriendly = false)
		{
			if (vc == null)
			{
				// The collection created here is local, so whatever is written to it is lost to
				// the caller.
				vc = new VariableCollection(false, 200);
			}

			vc["StyleName"] = NameLocal;
			vc["StyleType"] = GetStyleTypeUserFriendly(userfriendly, StyleType);
			if (BaseStyle == string.Empty)
			{
				// An empty base is written as "-"; SortVCStyleList treats "-" and empty alike when
				// it reads this back.
				vc["BaseStyleName"] = "-";
			}
			else
			{
				vc["BaseStyleName"] = BaseStyle;

			}
			vc["NextParagraphStyle"] = NextParagraphStyle;

			switch (StyleType)
			{
				case wo.WdStyleType.wdStyleTypeCharacter:

					Font.WriteToVC(vc, userfriendly, undefined);
					break;

				case wo.WdStyleType.wdStyleTypeParagraph:
					Font.WriteToVC(vc, userfriendly, undefined);
					ParagraphFormat.WriteToVC(vc, userfriendly, undefined, wo.WdStyleType.wdStyleTypeParagraph);

					break;
				case wo.WdStyleType.wdStyleTypeParagraphOnly:
					ParagraphFormat.WriteToVC(vc, userfriendly, undefined, wo.WdStyleType.wdStyleTypeParagraph);

					break;
				case wo.WdStyleType.wdStyleTypeList:

					ListTemplate.WriteToVC(vc, userfriendly);
					break;

				case wo.WdStyleType.wdStyleTypeTable:
					Font.WriteToVC(vc, userfriendly, undefined);
					// Table styles pass their own type, while both paragraph types pass
					// wdStyleTypeParagraph.
					ParagraphFormat.WriteToVC(vc, userfriendly, undefined, StyleType);
					Table.WriteToVC(vc, userfriendly);
					break;
			}


			// Language and proofing only apply to character and paragraph styles, and are written
			// only when they are set.
			if (StyleType == wo.WdStyleType.wdStyleTypeCharacter
				|| StyleType == wo.WdStyleType.wdStyleTypeParagraph
				|| StyleType == wo.WdStyleType.wdStyleTypeParagraphOnly)
			{
				if (LanguageID != undefined)
				{
					vc["LanguageID"] = GetLanguageIDUserFriendly(userfriendly, LanguageID);
				}

				if (NoProofing != undefined)
				{
					vc["NoProofing"] = GetBoolValueUserFriendly(userfriendly, NoProofing);
				}
			}
		}


		/// <summary>
		/// Fills the object with infos stored in the given ocument collection.
		/// </summary>
		/// <param name="vc">The variable collection.</param>
		/// <param name="userfriendly">If set to true then the vc will be analyzed as user readable (e.g. 72,4 cm).</param>
		public void ReadFromVC(IVariableCollection vc, bool userfriendly = false)
		{
			NameLocal = vc.GetVariable<string>("StyleName");

			if (!userfriendly)
			{
				// In raw mode a missing StyleType defaults to character.
				StyleType = vc.GetVariable<wo.WdStyleType>("StyleType", wo.WdStyleType.wdStyleTypeCharacter);
			}
			else
			{
				StyleType = AnalyzeStyleType(vc.GetVariable<string>("StyleType"));
			}

			BaseStyle = vc.GetVariable<string>("BaseStyleName");
			NextParagraphStyle = vc.GetVariable<string>("NextParagraphStyle");

			switch (StyleType)
			{
				case wo.WdStyleType.wdStyleTypeCharacter:

					Font.ReadFromVC(vc, userfriendly, undefined);
					break;

				case wo.WdStyleType.wdStyleTypeParagraph:
					Font.ReadFromVC(vc, userfriendly, undefined);
					ParagraphFormat.ReadFromVC(vc, userfriendly, undefined, wo.WdStyleType.wdStyleTypeParagraph);

					break;

				case wo.WdStyleType.wdStyleTypeParagraphOnly:
					ParagraphFormat.ReadFromVC(vc, userfriendly, undefined, wo.WdStyleType.wdStyleTypeParagraph);

					break;

				case wo.WdStyleType.wdStyleTypeList:

					ListTemplate.ReadFromVC(vc, userfriendly);
					break;

				case wo.WdStyleType.wdStyleTypeTable:
					Font.ReadFromVC(vc, userfriendly, undefined);
					ParagraphFormat.ReadFromVC(vc, userfriendly, undefined, StyleType);
					Table.ReadFromVC(vc, userfriendly);
					break;
			}

			if (StyleType == wo.WdStyleType.wdStyleTypeCharacter
				|| StyleType == wo.WdStyleType.wdStyleTypeParagraph
				|| StyleType == wo.WdStyleType.wdStyleTypeParagraphOnly)
			{
				// A missing entry comes back as empty and maps to undefined, so the round trip
				// keeps "not set".
				NoProofing = AnalyzeBoolValue(vc.GetVariable<string>("NoProofing", string.Empty));
				LanguageID = AnalyzeLanguageID(vc.GetVariable<string>("LanguageID", string.Empty));
			}
		}

		#endregion

		/// <summary>
		/// Gets a list which can be used to create a .csv export of formats.
		/// </summary>
		/// <param name="withTableInfos">If true then table infos are included, else all table infos would be cutted.</param>
		/// <param name="withListStyleInfos"> Infos about lists will be included.</param>
		/// <returns>A list of the header strings for the output .csv.</returns>
		public List<string> GetDocHeader(bool withTableInfos = false, bool withListStyleInfos = false)
		{
			// Initial capacity only; the list grows if more columns are added.
			int arrSize = 500;
			List<string> docHeader = new List<string>(arrSize);
			GetDocHeaderInternal(docHeader, withTableInfos, withListStyleInfos);
			return docHeader;
		}

		/// <summary>
		/// Gets a list which can be used to create a .csv export of formats.
		/// </summary>
		/// <param name="docHeader">The list for the header.</param>
		/// <param name="tableInfos">If true then table infos are included, else they were be eliminated.</param>
		/// <param name="bListStyleInfo">if set to <c>true</c> [b list style information].</param>
		public void GetDocHeaderInternal(List<string> docHeader, bool tableInfos = false, bool bListStyleInfo = false)
		{
			// With table infos, the headers cover conditions T0..T3 and 5 tab slots; without them,
			// no condition and 10 tab slots.
			string condString = string.Empty;
			int startCondition;
			int endCondition;
			int condLevel;
			if (tableInfos)
			{
				condString = "T";
				startCondition = MinSupportedTableCondition;
				endCondition = MaxSupportedTableCondition;
				condLevel = 5;
			}
			else
			{
				condString = string.Empty;
				startCondition = 0;
				endCondition = 0;
				condLevel = 10;
			}

			#region General
			docHeader.Add("StyleName");
			docHeader.Add("StyleType");
			docHeader.Add("BaseStyleName");
			docHeader.Add("NextParagraphStyle");

			docHeader.Add("FontName");
			docHeader.Add("FontSize");
			docHeader.Add("FontBold");
			docHeader.Add("FontItalic");
			docHeader.Add("FontSuperscript");
			docHeader.Add("FontSubscript");
			docHeader.Add("FontUnderline");
			docHeader.Add("FontHidden");
			docHeader.Add("FontTextColor");
			#endregion

			#region TableInfos
			// Information about font in tables
			if (tableInfos)
			{
				for (int i = startCondition; i <= endCondition; i++)
				{
					condString = "T" + i.ToString();
					docHeader.Add(condString + "FontName");
					docHeader.Add(condString + "FontSize");
					docHeader.Add(condString + "FontBold");
					docHeader.Add(condString + "FontItalic");
					docHeader.Add(condString + "FontSuperscript");
					docHeader.Add(condString + "FontSubscript");
					docHeader.Add(condString + "FontUnderline");
					docHeader.Add(condString + "FontHidden");
					docHeader.Add(condString + "FontTextColor");
				}
			}
			#endregion

			#region Absatzinfos

			docHeader.Add("ParagraphSpaceBefore");
			docHeader.Add("ParagraphSpaceAfter");
			docHeader.Add("ParagraphAlignment");
			docHeader.Add("ParagraphOutlineLevel");
			docHeader.Add("ParagraphLineSpacing");
			docHeader.Add("ParagraphLineSpacingRule");
			docHeader.Add("ParagraphLeftIndent");
			docHeader.Add("ParagraphRightIndent");
			docHeader.Add("ParagraphFirstLineIndent");

			docHeader.Add("ParagraphWidowControl");
			docHeader.Add("ParagraphKeepTogether");
			docHeader.Add("ParagraphKeepWithNext");
			docHeader.Add("ParagraphPageBreakBefore");

			// For example, condLevel 5 gives TabPosition1..TabPosition5, with alignment and leader
			// columns for each.
			for (int i = 1; i <= condLevel; i++)
			{
				docHeader.Add("TabPosition" + i.ToString());
				docHeader.Add("TabAlignment" + i.ToString());
				docHeader.Add("TabLeader" + i.ToString());
			}


			// Paragraph borders use line numbers -4..-1 and include a distance column; table
			// borders below use -6..-1 and have none.
			if (!tableInfos)
			{
				BordersInfo borderHelper = new BordersInfo();

				for (int i = -4; i < 0; i++)
				{
					string lineName = borderHelper.LineNrToName(i);

					docHeader.Add("LineStyle" + lineName);
					docHeader.Add("LineWidth" + lineName);
					docHeader.Add("LineColor" + lineName);
					docHeader.Add("LineDistance" + lineName);
				}
			}
			#endregion

			#region Tableinfos
			if (tableInfos)
			{
				BordersInfo borderHelper = new BordersInfo();

				for (int i = -6; i < 0; i++)
				{
					string lineName = borderHelper.LineNrToName(i);

					docHeader.Add("LineStyle" + lineName);
					docHeader.Add("LineWidth" + lineName);
					docHeader.Add("LineColor" + lineName);
				}

				for (int j = startCondition; j <= endCondition; j++)
				{
					condString = "T" + j.ToString();
					for (int i = -6; i < 0; i++)
					{
						string lineName = borderHelper.LineNrToName(i);

						docHeader.Add(condString + "LineStyle" + lineName);
						docHeader.Add(condString + "LineWidth" + lineName);
						docHeader.Add(condString + "LineColor" + lineName);
					}
				}
			}
			docHeader.Add("ParagraphBackgroundPatternColor");

			// für Tableinfos sind andere Felder notwendig
			if (tableInfos)
			{
				// Information about Shading (like table properties)
				docHeader.Add("ShadingBackgroundPatternColor");

				for (int i = startCondition; i <= endCondition; i++)
				{
					condString = "T" + i.ToString();
					docHeader.Add(condString + "ShadingBackgroundPatternColor");
				}
			}
			#endregion

			docHeader.Add("LanguageID");
			docHeader.Add("NoProofing");

			#region ListTemplate
			if (bListStyleInfo)
			{
				for (int i = 1; i <= 9; i++)
				{
					condString = "L" + i.ToString();
					docHeader.Add(condString + "ListLevelNumberStyle");
					docHeader.Add(condString + "ListLevelNumberFormat");
					docHeader.Add(condString + "ListLevelFontName");
					docHeader.Add(condString + "ListLevelAlignment");
					docHeader.Add(condString + "ListLevelTrailingCharacter");
					docHeader.Add(condString + "ListLevelResetOnHigher");
					docHeader.Add(condString + "ListLevelNumberPosition");
					docHeader.Add(condString + "ListLevelTextPosition");
					docHeader.Add(condString + "ListLevelTabPosition");
					docHeader.Add(condString + "ListLevelLinkStyle");
				}
			}
			#endregion

			#region Tableinfos 2
			if (tableInfos)
			{
				docHeader.Add("TableRowStripe");
				docHeader.Add("TableColumnStripe");

				docHeader.Add("TableLeftIndent");
				docHeader.Add("TableAlignment");

				// Starting one below the minimum condition adds an unprefixed padding set for the
				// whole table first, then T0..T3.
				for (int i = startCondition - 1; i <= endCondition; i++)
				{
					if (i < 0)
					{
						condString = string.Empty;
					}
					else
					{
						condString = "T" + i.ToString();
					}
					docHeader.Add(condString + "BottomPadding");
					docHeader.Add(condString + "TopPadding");
					docHeader.Add(condString + "LeftPadding");
					docHeader.Add(condString + "RightPadding");
				}
			}
			#endregion
		}

		/// <summary>
		/// Gets an entry as a csv line. The order of items is depending on the docHeader.
		/// </summary>
		/// <param name="docHeader">The document header.</param>
		/// <param name="userfriendly">If set to true then the line contains analyzeable data.</param>
		/// <returns>A list with items of the csv line in the correct order.</returns>
		public List<object> GetDocLine(List<string> docHeader, bool userfriendly)
		{
			IVariableCollection fillVC = new VariableCollection(false, 100);
			WriteToVC(fillVC, userfriendly);

			List<object> docLine = new List<object>();

			// Columns follow the header order exactly, and any header with no value in the
			// collection becomes an empty cell, so every line has the same length as the header.
			for (int headerEntry = 0; headerEntry < docHeader.Count; headerEntry++)
			{
				if (fillVC.Contains(docHeader[headerEntry]))
				{
					docLine.Add(fillVC[docHeader[headerEntry]]);
				}
				else
				{
					docLine.Add(string.Empty);
				}
			}

			return docLine;
		}

		#region SortList

		/// <summary>
		/// Sorts the VC style list so that base style will be on top.
		/// </summary>
		/// <param name="myList">My list.</param>
		/// <returns>See info</returns>
		public static List<IVariableCollection> SortVCStyleList(List<IVariableCollection> myList)
		{
			List<IVariableCollection> sortedList = new List<IVariableCollection>(myList.Count);
			// Keyed by style name, ignoring case; Add throws on a duplicate name, so every style
			// name in the input must be unique.
			OrderedDictionary odTmp = new OrderedDictionary(myList.Count, StringComparer.CurrentCultureIgnoreCase);

			// OrderdDictionary and IVariableColloctions isnt combinetable so we need some adding kartoffelsalat.
			for (int i = 0; i < myList.Count; i++)
			{
				StyleSortItem styleItem = new StyleSortItem();
				styleItem.StyleName = myList[i].GetVariable<string>("StyleName");
				styleItem.BaseStyleName = myList[i].GetVariable<string>("BaseStyleName");
				styleItem.NextStyleName = myList[i].GetVariable<string>("NextParagraphStyle");
				// This reads the unprefixed key "ListLevelLinkStyle", while the list headers carry
				// an L1..L9 prefix.
				styleItem.LinkStyleName = myList[i].GetVariable<string>("ListLevelLinkStyle");
				styleItem.Position = i;
				odTmp.Add(styleItem.StyleName, styleItem);
			}

			// First add styles which are base styles and not based on any other style.
			for (int i = odTmp.Count - 1; i >= 0; i--)
			{
				StyleSortItem item = (StyleSortItem)odTmp[i];
				if (string.IsNullOrEmpty(item.BaseStyleName) || item.BaseStyleName == "-")
				{
					if (string.IsNullOrEmpty(item.NextStyleName) || item.NextStyleName.ToLower() == item.StyleName.ToLower())
					{
						if (string.IsNullOrEmpty(item.LinkStyleName))
						{
							sortedList.Add(myList[item.Position]);
							odTmp.RemoveAt(i);
						}
					}
				}
			}

			// here we simle drop all styles with no next and base style. We add them all to the end!
			for (int i = odTmp.Count - 1; i >= 0; i--)
			{
				StyleSortItem item = (StyleSortItem)odTmp[i];
				if (string.IsNullOrEmpty(item.BaseStyleName) || item.BaseStyleName == "-")
				{
					sortedList.Add(myList[item.Position]);
					odTmp.RemoveAt(i);
				}
			}

			// OK. This is for some special cases. It removes all styles whose base style is not in the list and whose next style is itself or a built-in style.
			while (odTmp.Count > 0)
			{
				int currentCount = odTmp.Count;
				for (int i = odTmp.Count - 1; i >= 0; i--)
				{
					StyleSortItem item = (StyleSortItem)odTmp[i];
					if (!odTmp.Contains(item.BaseStyleName))
					{
						// This comparison is case-sensitive, unlike the first pass.
						if (string.IsNullOrEmpty(item.NextStyleName) || item.NextStyleName == item.StyleName || IsBuiltInStyle(item.NextStyleName))
						{
							if (string.IsNullOrEmpty(item.LinkStyleName))
							{
								sortedList.Add(myList[item.Position]);
								odTmp.RemoveAt(i);
							}
						}
					}
				}
				// Without this check, a cycle of styles based on each other would loop forever.
				if (odTmp.Count == currentCount)
				{
					break;
				}
			}


			// Special case: StyleBase is not in the List, but next is the same as the base.
			for (int i = odTmp.Count - 1; i >= 0; i--)
			{
				StyleSortItem item = (StyleSortItem)odTmp[i];
				if (!odTmp.Contains(item.BaseStyleName) && item.NextStyleName == item.BaseStyleName && string.IsNullOrEmpty(item.LinkStyleName))
				{
					sortedList.Add(myList[item.Position]);
					odTmp.RemoveAt(i);
				}
			}

			while (odTmp.Count > 0)
			{
				int currentCount = odTmp.Count;
				for (int i = odTmp.Count - 1; i >= 0; i--)
				{
					StyleSortItem item = (StyleSortItem)odTmp[i];
					// No base style in list && no linked style in the list.
					if (!odTmp.Contains(item.BaseStyleName) && (item.LinkStyleName == null || !odTmp.Contains(item.LinkStyleName)))
					{
						// Next style
						if (item.NextStyleName == item.StyleName)
						{
							// Next is the same, all gets added.
							sortedList.Add(myList[item.Position]);
							odTmp.RemoveAt(i);
						}
						else if (!odTmp.Contains(item.NextStyleName))
						{
							sortedList.Add(myList[item.Position]);
							odTmp.RemoveAt(i);
						}
					}

				}
				if (odTmp.Count == currentCount)
				{
					break;
				}
			}

			// Special case: StyleLink is not in the List, we get the style before the link.
			for (int i = odTmp.Count - 1; i >= 0; i--)
			{
				StyleSortItem item = (StyleSortItem)odTmp[i];

				// Whatever remains after these passes is added in reverse input order, with no
				// further dependency check.
				if (item.LinkStyleName == null || !odTmp.Contains(item.LinkStyleName))
				{
					sortedList.Add(myList[item.Position]);
					odTmp.RemoveAt(i);
				}
			}

			// Now the rest gets added to our lit.
			for (int i = odTmp.Count - 1; i >= 0; i--)
			{
				StyleSortItem item = (StyleSortItem)odTmp[i];
				sortedList.Add(myList[item.Position]);
				odTmp.RemoveAt(i);
			}

			return sortedList;
		}
		#endregion

		#region read and write helpers
		/// <summary>
		/// Returns the German label when userfriendly is set, otherwise the enum value itself;
		/// AnalyzeStyleType reads either form.
		/// </summary>
		private object GetStyleTypeUserFriendly(bool userfriendly, wo.WdStyleType iType)
		{
			if (userfriendly)
			{
				switch (iType)
				{
					case wo.WdStyleType.wdStyleTypeCharacter:
						return "Zeichen";
					case wo.WdStyleType.wdStyleTypeLinkedStyle:
						return "Verknüpft";
					case wo.WdStyleType.wdStyleTypeParagraph:
						return "Absatz";
					case wo.WdStyleType.wdStyleTypeParagraphOnly:
						return "Nur Absatz";
					case wo.WdStyleType.wdStyleTypeTable:
						return "Tabelle";
					case wo.WdStyleType.wdStyleTypeList:
						return "Liste";
					default:
						return string.Empty;
				}

			}

			else
			{
				return iType;

			}
		}

		private wo.WdStyleType AnalyzeStyleType(string iStyleType)
		{
			int itype;

			// A numeric string is cast straight to the enum without checking its range.
			if (int.TryParse(iStyleType, out itype))
			{
				return (wo.WdStyleType)(itype);
			}

			// A null value throws here, since GetVariable returned null for a missing key.
			switch (iStyleType.ToLower().Trim())
			{
				case "zeichen":
					return wo.WdStyleType.wdStyleTypeCharacter;
				case "verknüpft":
					return wo.WdStyleType.wdStyleTypeLinkedStyle;
				case "absatz":
					return wo.WdStyleType.wdStyleTypeParagraph;
				case "nur absatz":
					return wo.WdStyleType.wdStyleTypeParagraphOnly;
				case "tabelle":
					return wo.WdStyleType.wdStyleTypeTable;
				case "liste":
					return wo.WdStyleType.wdStyleTypeList;
				default:
					// An unknown label or empty text falls back to character.
					return wo.WdStyleType.wdStyleTypeCharacter;
			}
		}

		private int AnalyzeLanguageID(string languageID)
		{
			wo.WdLanguageID tmpEnum = wo.WdLanguageID.wdNoProofing;
			int id;

			if (int.TryParse(languageID, out id))
			{
				return id;
			}

			// Enum names such as wdGerman are accepted too, matching the user-friendly output of
			// GetLanguageIDUserFriendly.
			if (Enum.TryParse(languageID, out tmpEnum))
			{
				return (int)tmpEnum;
			}

			return undefined;
		}

		private string GetLanguageIDUserFriendly(bool userfriendly, int languageID)
		{
			if (userfriendly)
			{
				// A number with no enum member comes out as its digits.
				return ((wo.WdLanguageID)(languageID)).ToString();
			}

			else
			{
				return languageID.ToString();
			}
		}

		/// <summary>
		/// Gets the bool value user friendly.
		/// </summary>
		/// <param name="userfriendly">If set to true then the vc will have easy to read values.</param>
		/// <param name="value">The value.</param>
		/// <returns>An object of the bool.</returns>
		public static object GetBoolValueUserFriendly(bool userfriendly, int value)
		{
			if (userfriendly)
			{
				// Office booleans use -1 for true and 0 for false; any other value, such as the
				// undefined sentinel, becomes an empty string.
				switch (value)
				{
					case -1:
						return "true";
					case 0:
						return "false";
					default:
						return string.Empty;
				}
			}

			else
			{
				return value;
			}
		}

		/// <summary>
		/// Translates a boolean value .
		/// </summary>
		/// <param name="value"> A string or an integer representing the value.</param>
		/// <returns> The int value.</returns>
		public static int AnalyzeBoolValue(string value)
		{
			int myReturn;

			if (value == string.Empty)
			{
				// Same value as the undefined constant, so an empty field reads back as "not set".
				return undefined;
			}

			// Numeric text is returned as given, so "1" stays 1 and is not turned into -1.
			if (int.TryParse(value, out myReturn))
			{
				return myReturn;
			}

			if (DVConvert.ToBoolean(value, false))
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Analyzes the size of the points or cm.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>An object of the point value.</returns>
		public static float AnalyzePointOrCmValue(string value)
		{
			float myReturn;

			if (value == string.Empty)
			{
				return undefined;
			}

			// 1 cm is 28.34646 pt; for example "2,5 cm" gives about 70.87 pt when the current
			// culture uses a comma as the decimal separator.
			if (value.Contains("cm"))
			{
				// If parsing fails, the value becomes 0 rather than an error.
				float.TryParse(value.Replace("cm", "").Trim(), out myReturn);
				return myReturn * 28.34646f;
			}

			// For example "12 pt" is cut to "12 " and parses as 12.
			int ptpos = value.IndexOf("pt");

			if (ptpos >= 0)
			{
				value = StringTools.Left(value, ptpos);
			}
			float.TryParse(value, out myReturn);
			return myReturn;
		}


		/// <summary>
		/// Points to cm.
		/// </summary>
		/// <param name="userfriendly">If set to true then the value will be converted.</param>
		/// <param name="points">The points.</param>
		/// <returns>An object of the centimeter value.</returns>
		public static object PointsToCm(bool userfriendly, float points)
		{
			if (userfriendly)
			{
				// For example 70.87 pt gives "2.5 cm", formatted with the current culture's
				// decimal separator.
				return Math.Round((points / 28.34646f), 2).ToString() + " cm";
			}

			// Default return
			return points;
		}

		/// <summary>
		/// Gets the color value converted or as orignial inside.
		/// </summary>
		/// <param name="userfriendly">If set to true then the value will be converted.</param>
		/// <param name="iColor">Color of the i.</param>
		/// <returns>An object with the converted color value.</returns>
		public static object GetColorValueUserFriendly(bool userfriendly, int iColor)
		{
			if (userfriendly)
			{
				// Automatic colour becomes an empty cell instead of an RGB string.
				if (iColor != (int)wo.WdColor.wdColorAutomatic)
				{
					return DVConvert.OfficeColorToRGBString(iColor);
				}

				else
				{
					return string.Empty;
				}
			}
			else
			{
				return iColor;
			}
		}

		/// <summary>
		/// Determines whether [is built in style] [the specified style name].
		/// </summary>
		/// <param name="styleName">Name of the style.</param>
		/// <param name="language"> optional. Sets the language of the script. Currently german or english are available. </param>
		/// <returns>
		///   <c>true</c> if [is built in style] [the specified style name]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsBuiltInStyle(string styleName, string language = "")
		{
			// Only German built-in names are matched, and the language argument has no effect; a
			// null name throws here.
			styleName = styleName.ToLower();
			switch (styleName)
			{
				case "standard":
				case "nur text":
				case "fußzeile":
				case "kein leerraum":
				case "verzeichnis 9":
				case "überschrift 9":
				case "verzeichnis 8":
				case "überschrift 8":
				case "verzeichnis 7":
				case "überschrift 7":
				case "verzeichnis 6":
				case "überschrift 6":
				case "verzeichnis 5":
				case "überschrift 5":
				case "verzeichnis 4":
				case "überschrift 4":
				case "verzeichnis 3":
				case "überschrift 3":
				case "verzeichnis 2":
				case "überschrift 2":
				case "verzeichnis 1":
				case "überschrift 1":
				case "kommentartext":
				case "html variable":
				case "html tastatur":
				case "html beispiel":
				case "absatz-standardschriftart":
				case "makrotext":
				case "kopfzeile":
				case "hyperlink":
				case "html code":
				case "buchtitel":
				case "blocktext":
				case "zitat":
				case "titel":
				case "liste":
				case "datum":
				case "zeilennummer":
				case "listennummer":
				case "unterschrift":
				case "textkörper 3":
				case "textkörper 2":
				case "listenabsatz":
				case "html akronym":
				case "html adresse":
				case "hervorhebung":
				case "fußnotentext":
				case "endnotentext":
				case "beschriftung":
				case "untertitel":
				case "textkörper":
				case "seitenzahl":
				case "html zitat":
				case "grußformel":
				case "umschlagadresse":
				case "rgv-überschrift":
				case "platzhaltertext":
				case "nachrichtenkopf":
				case "html definition":
				case "fußnotenzeichen":
				case "endnotenzeichen":
				case "e-mail-signatur":
				case "umschlagabsenderadresse":
				case "textkörper-zeileneinzug":
				case "textkörper-erstzeileneinzug 2":
				case "inhaltsverzeichnisüberschrift":
				case "textkörper-einzug 3":
				case "listenfortsetzung 3":
				case "textkörper-einzug 2":
				case "listenfortsetzung 2":
				case "listenfortsetzung 5":
				case "listenfortsetzung 4":
				case "standardeinzug":
				case "standard (web)":
				case "listennummer 5":
				case "listennummer 4":
				case "listennummer 3":
				case "listennummer 2":
				case "kommentarthema":
				case "sprechblasentext":
				case "kommentarzeichen":
				case "intensives zitat":
				case "indexüberschrift":
				case "dokumentstruktur":
				case "schwacher verweis":
				case "listenfortsetzung":
				case "schwache hervorhebung":
				case "abbildungsverzeichnis":
				case "rechtsgrundlagenverzeichnis":
				case "textkörper-erstzeileneinzug":
				case "literaturverzeichnis":
				case "html schreibmaschine":
				case "aufzählungszeichen 5":
				case "aufzählungszeichen 4":
				case "aufzählungszeichen 3":
				case "aufzählungszeichen 2":
				case "liste 5":
				case "index 5":
				case "liste 4":
				case "index 4":
				case "liste 3":
				case "index 3":
				case "liste 2":
				case "index 2":
				case "index 9":
				case "index 8":
				case "index 7":
				case "index 6":
				case "index 1":
				case "intensiver verweis":
				case "html vorformatiert":
				case "besuchterhyperlink":
				case "aufzählungszeichen":
				case "intensive hervorhebung":
				case "fuß/-endnotenüberschrift":
				case "fett":
				case "anrede":

					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Gets the string prefix for the condition index.
		/// </summary>
		/// <param name="conditionIndex">Index of the condition.</param>
		/// <returns> The string prefix from an int. </returns>
		public static string GetConditionStringPrefix(int conditionIndex)
		{
			// The undefined sentinel gives no prefix, so the key refers to the whole table rather
			// than one condition.
			if (conditionIndex == undefined)
			{
				return string.Empty;
			}
			return "T" + conditionIndex.ToString();
		}

		/// <summary>
		/// Gets the list level string prefix for the given index.
		/// </summary>
		/// <param name="index">The index of the list Template.</param>
		/// <returns> Returns the list template string prefix.</returns>
		public static string GetListLevelStringPrefix(int index)
		{
			// The undefined sentinel gives no prefix; otherwise keys read L1 to L9, as in the list
			// headers.
			if (index == undefined)
			{
				return string.Empty;
			}

			return "L" + index.ToString();
		}

		#endregion
	}
}
