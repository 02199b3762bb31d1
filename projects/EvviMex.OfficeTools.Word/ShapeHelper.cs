/*
 * Collects Word shapes from a range, a whole document or the current selection, and scales them.
 * The two selection getters feed ScaleSelectedPictures, which scales floating shapes through
 * ScaleShapes and inline shapes through ScaleInlineShapes and adds up how many of each were
 * processed. Word collections are 1-based, so every loop over one starts at 1 or adds 1 when
 * indexing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using EvviMex.Tools;
using EvviMex.OfficeTools;
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Word 
{
	public class ShapeHelper {

        /// <summary>
        /// Returns the list of shapes that agree namePrefix
        /// </summary>
        [Obsolete(("Neu die Funktion GetShapesByName verwenden"))]
        public List<Shape> SelectShapesByName(Range searchRange, string namePrefix)
        {
            // Both sides are lower-cased, so the prefix match ignores case; the length check rules
            // out names shorter than the prefix before Left is called. E.g. prefix 'Logo' matches
            // 'logo_2'.
            namePrefix = namePrefix.ToLower();
            string eachName;
            int lenNamePrefix = namePrefix.Length;
            List<Shape> selectionResult = new List<Shape>();
            for (int index = 1; index <= searchRange.ShapeRange.Count;  index++ )
            {
                eachName = searchRange.ShapeRange[index].Name.ToLower();
                if((eachName.Length >= lenNamePrefix) && (StringTools.Left(eachName, lenNamePrefix) == namePrefix))
                {
                    selectionResult.Add(searchRange.ShapeRange[index]);
                }
            }
            return selectionResult;    
        }

        /// <summary>
        /// An empty or null filter returns every shape in the document; otherwise each name is
        /// tested with StringTools.MatchSearchStringEx. The capacity of 20 is only an initial size.
        /// </summary>
        public List<Shape> GetShapesByName(Document doc, string filter = "")
        {
            List<Shape> result = new List<Shape>(20);
            int count = doc.Shapes.Count;
            for (int n = 1; n <= count; n++)
            {
                if (String.IsNullOrEmpty(filter) == true) result.Add(doc.Shapes[n]); // add all shapes
                else
                    if (StringTools.MatchSearchStringEx(doc.Shapes[n].Name, filter, false) == true) result.Add(doc.Shapes[n]);
            }
            return result;
        }

        public List<Shape> GetSelectedShapes(Application app)
        {
            List<Shape> result = new List<Shape>(20);
            for(int n=0; n < app.Selection.ShapeRange.Count; n++)
            {
                result.Add(app.Selection.ShapeRange[n + 1]);
            }
            return result;
        }

        public List<InlineShape> GetSelectedInlineShapes(Application app)
        {
            List<InlineShape> result = new List<InlineShape>(20);
            for(int n=0; n < app.Selection.InlineShapes.Count; n++)
            {
                result.Add(app.Selection.InlineShapes[n + 1]);
            }
            return result;
        }
        
        /// <summary>
        /// The returned count covers every selected shape and inline shape, whether or not it is a
        /// picture.
        /// </summary>
        public int ScaleSelectedPictures(Application app, double factorPercent)
        {
            int scaledShapes  =  ScaleShapes(this.GetSelectedShapes(app), factorPercent);
            int scaledInlineShapes = ScaleInlineShapes(this.GetSelectedInlineShapes(app), factorPercent);
            return scaledShapes + scaledInlineShapes;
        }

        public int ScaleShapes(List<Shape> myShapes, double factorPercent)
        {
            Microsoft.Office.Core.MsoTriState isPicture = Microsoft.Office.Core.MsoTriState.msoFalse;
            // Converts percent to a factor, e.g. 150 becomes 1.5; pictures are then scaled
            // relative to their original size (msoTrue) and other shapes relative to their current
            // size.
            factorPercent /= 100.0;
                 
            for(int n=0; n < myShapes.Count; n++)
            {
                if (myShapes[n].Type == Microsoft.Office.Core.MsoShapeType.msoPicture) isPicture = Microsoft.Office.Core.MsoTriState.msoTrue;
                else isPicture = Microsoft.Office.Core.MsoTriState.msoFalse;
                myShapes[n].ScaleWidth(Convert.ToSingle(factorPercent), isPicture);
                myShapes[n].ScaleHeight(Convert.ToSingle(factorPercent), isPicture);
            }
            return myShapes.Count;
        }

        public int ScaleInlineShapes(List<InlineShape> myInlineShapes, double factorPercent)
        {
            for (int n = 0; n < myInlineShapes.Count; n++)
            {
                // Only ScaleWidth is set, with factorPercent passed as it arrives.
                myInlineShapes[n].ScaleWidth = Convert.ToSingle(factorPercent);
            }
            return myInlineShapes.Count;
        }

    }
}
