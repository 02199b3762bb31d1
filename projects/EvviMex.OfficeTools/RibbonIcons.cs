/*
 * Builds ribbon button bitmaps in one of two ways: it loads a named image from the assembly's
 * resources, picked by a size suffix, or it draws a colored square with a border. A tag string is
 * first split into a name and a size. Names with an RGB-style prefix are drawn as color squares.
 * All other names go to the resource lookup, which returns a placeholder image if the lookup
 * fails.
 */
using System;
using System.Drawing;

namespace EvviMex.OfficeTools
{
	public class RibbonIcons
	{
        /// <summary>
        /// 16x16 or 32x32 (recommended)
        /// </summary>
        public static Bitmap GetIcon(String iconName,bool large = true)
        {
            // A large icon is 32 px and a small one is 16 px; both pass through the size check in
            // the int overload.
            if (large)
            {
				return GetIcon(iconName, 32);
			}
            return GetIcon(iconName, 16);
		}
        public static Bitmap GetIcon(String iconName,int size)
		{
            // Only 16, 32, 48 and 64 are accepted, and any other value, including zero or a
            // negative one, becomes 16: for example, 24 gives 16.
            switch (size)
            {
                case 16:
                case 32:
                case 48:
                case 64:
                {
                        //ok
                        break;
                }
                default:
                    {
                        size = 16;
                        break;
                    }
            }
            // The resource key is the name plus a size suffix, so "Save" with 32 gives
            // "Save_32x32".
            string iconNameFull = iconName + "_" + size.ToString() + "x" + size.ToString();
            try
            {
                // A new Bitmap is built from the resource object, so the caller gets its own
                // instance.
                return new Bitmap((Bitmap)Properties.Resources.ResourceManager.GetObject(iconNameFull));
            }
            catch
            {
                //keine Bitmap gefunden! ==> nehme Standardbitmap.
                if (size == 16)
                {
                    // The placeholder comes in only two sizes: 16 keeps the 16x16 one, while 32,
                    // 48 and 64 all get the 32x32 one.
                    return new Bitmap(Properties.Resources.IconNotFound_16x16);
                }
                return new Bitmap(Properties.Resources.IconNotFound_32x32);
            }            
		}
        
		/// <summary>
        /// Interpretiert die Tagname als Iconname, oder als RGB(15654)! oder zeichnet ein rechteckiges Icon aus einem RGB-Wert
		/// </summary>
		public static Bitmap GetIconByTagname(String tag)
		{
            int RGBcol;
            string sIconSize;
            // This size is used when no numeric size is found after the last underscore.
            int iconSize=32;
			tag = StringTools.NullStringToString(tag);
			String tagName = tag;
            int i = tag.LastIndexOf('_');
            // Because the test is i > 0, an underscore at position 0 is not taken as a size
            // separator.
            if (i > 0)
            {
                sIconSize = StringTools.Mid(tag, i + 1);//_16x16, -32x32... 
                //alles bis zu letzten Zahl entfernen
                sIconSize = StringTools.GetNumbersFromRight(sIconSize);
                if (StringTools.IsNumeric(sIconSize))
                {
                    iconSize = DVConvert.ToInt(sIconSize);
                }
                // The name is cut at the last underscore even when no number is found, and the
                // size then stays 32.
                tagName = StringTools.Left(tag, i);
            }
			if (tagName.StartsWith("RGB(", StringComparison.CurrentCultureIgnoreCase))
			{
                //aus dem RGB heraus ein rechteckiges Icon anzeigen
                RGBcol = StringTools.AnalyzeColorValue(tagName, 0);
                // The border uses the fill color, so the result is a solid square.
                return GetBitMapFromRGB(RGBcol, iconSize, iconSize, RGBcol);
            }

            // The RGBB( tag is rebuilt as an RGB( string before parsing, and it gets border value
            // 0, which FromOle turns into black.
            if (tagName.StartsWith("RGBB(", StringComparison.CurrentCultureIgnoreCase))
            {
                //aus dem RGB heraus ein rechteckiges Icon anzeigen
                return GetBitMapFromRGB(
                    StringTools.AnalyzeColorValue("RGB(" + StringTools.Mid(tagName, 5), 0), 
                    iconSize, 
                    iconSize,
                    0
                    );//RGBB 
            }
            // The RGBW( tag gets a white border, and the whole tag, prefix included, is passed to
            // the color parser.
            if (tagName.StartsWith("RGBW(", StringComparison.CurrentCultureIgnoreCase))
            {
                //aus dem RGB heraus ein rechteckiges Icon anzeigen
                RGBcol = StringTools.AnalyzeColorValue(tagName, 0);
                return GetBitMapFromRGB(RGBcol,
                    iconSize,
                    iconSize,
                    DVConvert.RGB(255,255,255));//RGB weiß
            }

			return GetIcon(tagName,iconSize);
		}
        /// <summary>
        /// erstellt ein rechteckiges Icon
        /// </summary>
		public static Bitmap GetBitMapFromRGB(int RGBcolor,int width,int height,int RGBborderColor)
		{
            // FromOle reads the int as an OLE color, with red in the low byte and blue in the
            // third byte.
            Color color = System.Drawing.ColorTranslator.FromOle(RGBcolor);
            Color borderColor = System.Drawing.ColorTranslator.FromOle(RGBborderColor);
            return GetBitMapFromRGB(color, width, height, borderColor);
        }
        /// <summary>
        /// erstellt ein rechteckiges Icon
        /// </summary>
        public static Bitmap GetBitMapFromRGB(Color color, int width, int height, Color borderColor)
        {
            int r = 1;
            int lmin = width;
            if (height < width)
            {
                lmin = height;
            }            
            // The border width is the shorter side divided by 16 and truncated: 16 gives 1 px, 32
            // gives 2 px and 48 gives 3 px, while anything below 16 gives 0 and no border at all.
            r = Convert.ToInt32(Math.Truncate((lmin / (decimal)16)));
            Bitmap returnValue = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    // The top and bottom r rows are border, so with r=2 and a height of 32 these
                    // are rows 0–1 and 30–31.
                    if(y <= r - 1 || y >= height -r)
                    {
                        returnValue.SetPixel(x, y, borderColor);
                        continue;
                    }
                    if (x <= r - 1 || x >= width - r)
                    {
                        returnValue.SetPixel(x, y, borderColor);
                        continue;
                    }
                    // Only pixels outside both border bands get the fill color.
                    returnValue.SetPixel(x, y, color);
                }
            }
            return returnValue;            
        }
    }
}
