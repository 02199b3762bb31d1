// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): inline shapes (a "/" in the text, as
// Range.Text shows a picture), floating shapes anchored on a range, text frames and picture formats.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>A picture file's size in points, as Word places it (0 when the file is no readable image).</summary>
    internal static class Picture
    {
        internal static (float w, float h) Size(string file)
        {
            if (string.IsNullOrEmpty(file)) return (0f, 0f);
            try
            {
                using (var img = System.Drawing.Image.FromFile(file))
                    return (img.Width * 72f / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96f), img.Height * 72f / (img.VerticalResolution > 0 ? img.VerticalResolution : 96f));
            }
            catch (Exception) { return (0f, 0f); }
        }
    }

    public class InlineShapes : WordList<InlineShape>
    {
        readonly Range parent;
        internal InlineShapes(Range parent, IEnumerable<InlineShape> items) : base(items.Where(s => s.range.end > s.range.start).OrderBy(s => s.range.start)) { this.parent = parent; }
        internal InlineShapes(Range parent, Func<IEnumerable<InlineShape>> items) : base(() => items().Where(s => s.range.end > s.range.start).OrderBy(s => s.range.start)) { this.parent = parent; }
        public InlineShape this[int Index] => At(Index);

        public InlineShape AddPicture(string FileName, object LinkToFile, object SaveWithDocument, ref object Range) => AddPicture(FileName, LinkToFile, SaveWithDocument, Range);
        /// <summary>The picture in place of the range given (or the collection's own range).</summary>
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            // LinkToFile and SaveWithDocument are ignored in this stub, whereas Word links the
            // picture to its file when LinkToFile is true.
            if (!System.IO.File.Exists(FileName)) throw Err.Bad("The file could not be found: " + FileName);
            var r = Range as Range ?? parent.Handed();
            if (parent.anchor != null && r.start == parent.start && r.end == parent.end) r.anchor = parent.anchor;
            var s = new InlineShape(r, FileName);
            r.story.Doc.inlineShapes.Add(s);
            return s;
        }
    }

    public class InlineShape
    {
        internal readonly Range range;
        readonly float w0, h0;
        internal InlineShape(Range at, string file)
        {
            at.Text = "/";
            range = new Range(at.story, at.start, at.end);
            (w0, h0) = Picture.Size(file);
            width = w0; height = h0;
            FileName = file;
        }
        float width, height;
        internal string FileName;
        public Range Range => range.Handed();
        public Application Application => range.Application;
        public Core.MsoTriState LockAspectRatio { get; set; } = Core.MsoTriState.msoTrue;
        public float Width
        {
            get => width;
            set { if (LockAspectRatio == Core.MsoTriState.msoTrue && width > 0) height = height * value / width; width = value; }
        }
        public float Height
        {
            get => height;
            set { if (LockAspectRatio == Core.MsoTriState.msoTrue && height > 0) width = width * value / height; height = value; }
        }
        public float ScaleWidth { get => w0 > 0 ? width * 100f / w0 : 100f; set { Width = w0 * value / 100f; } }
        public float ScaleHeight { get => h0 > 0 ? height * 100f / h0 : 100f; set { Height = h0 * value / 100f; } }
        public PictureFormat PictureFormat { get; } = new PictureFormat();
        public string Title { get; set; } = string.Empty;
        public void Select() => range.Select();
        public void Reset() { width = w0; height = h0; }

        /// <summary>Removes the picture; an emptied picture content control gets its placeholder picture back, as in Word.</summary>
        public void Delete()
        {
            var doc = range.story.Doc;
            var cc = range.ParentContentControl;
            new Range(range.story, range.start, range.end).Text = string.Empty;
            doc.inlineShapes.Remove(this);
            if (cc != null && cc.Type == WdContentControlType.wdContentControlPicture && cc.Range.InlineShapes.Count == 0) doc.inlineShapes.Add(new InlineShape(cc.Range, null));
        }
    }

    public class PictureFormat
    {
        public Core.MsoPictureColorType ColorType { get; set; } = Core.MsoPictureColorType.msoPictureAutomatic;
    }

    public class WrapFormat
    {
        public WdWrapType Type { get; set; } = WdWrapType.wdWrapSquare;
    }

    public class TextFrame
    {
        readonly Story story;
        internal TextFrame(Document doc) { story = new Story(doc, WdStoryType.wdTextFrameStory); }
        public int HasText => story.Text.Trim('\r').Length > 0 ? -1 : 0;
        public Range TextRange => new Range(story, 0, story.Text.Length);
    }

    public class Shapes : WordList<Shape>
    {
        readonly Document doc;
        internal int counter;
        internal Shapes(Document doc) { this.doc = doc; }
        public Shape this[object Index] => Index is string n ? Items.FirstOrDefault(s => s.Name == n) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));
        /// <summary>
        /// An index is looked up as one name or number here; Word also accepts an array of them to
        /// build the range.
        /// </summary>
        public ShapeRange Range(object Index = null) => new ShapeRange(Index == null ? Items : new[] { this[Index] });
        /// <summary>
        /// SelectAll does nothing in this stub and leaves the selection as it was, unlike Word,
        /// which selects every shape in the collection.
        /// </summary>
        public void SelectAll() { }

        public Shape AddPicture(string FileName, object LinkToFile, object SaveWithDocument, ref object Left, ref object Top, ref object Width, ref object Height, object Anchor)
            => AddPicture(FileName, LinkToFile, SaveWithDocument, Left, Top, Width, Height, Anchor);
        public Shape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Left, ref object Top, ref object Width, ref object Height, ref object Anchor)
            => AddPicture(FileName, LinkToFile, SaveWithDocument, Left, Top, Width, Height, Anchor);
        /// <summary>A floating picture anchored on the range given (or the selection).</summary>
        public Shape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Left = null, object Top = null,
            object Width = null, object Height = null, object Anchor = null)
        {
            // As with inline pictures, LinkToFile and SaveWithDocument are ignored here.
            if (!System.IO.File.Exists(FileName)) throw Err.Bad("The file could not be found: " + FileName);
            var size = Picture.Size(FileName);
            var s = new Shape(doc, Core.MsoShapeType.msoPicture, "Picture " + (++counter), Anchor as Range ?? doc.ActiveWindow.Selection.Range, size.w, size.h)
            {
                Left = Err.Opt(Left, 0f), Top = Err.Opt(Top, 0f)
            };
            if (Width != null && !(Width is System.Reflection.Missing)) s.Width = Convert.ToSingle(Width);
            if (Height != null && !(Height is System.Reflection.Missing)) s.Height = Convert.ToSingle(Height);
            Items.Add(s);
            return s;
        }

        internal void Remove(Shape s) => Items.Remove(s);
    }

    public class Shape
    {
        readonly Document doc;
        internal readonly Range anchor;
        readonly float w0, h0;
        internal Shape(Document doc, Core.MsoShapeType type, string name, Range anchor, float w, float h)
        {
            this.doc = doc; Type = type; Name = name;
            this.anchor = new Range(anchor.story, anchor.start, anchor.start);
            w0 = Width = w; h0 = Height = h;
            TextFrame = new TextFrame(doc);
        }
        public string Name { get; set; }
        public Core.MsoShapeType Type { get; }
        public Core.MsoTriState Visible { get; set; } = Core.MsoTriState.msoTrue;
        public Core.MsoTriState LockAspectRatio { get; set; } = Core.MsoTriState.msoTrue;
        public float Left { get; set; }
        public float Top { get; set; }
        /// <summary>
        /// Setting Width or Height changes only that side in this stub, even when LockAspectRatio
        /// is on; in Word a locked shape keeps its proportions when either is set.
        /// </summary>
        public float Width { get; set; }
        public float Height { get; set; }
        public Range Anchor => anchor.Handed();
        public Application Application => doc.Application;
        public WrapFormat WrapFormat { get; } = new WrapFormat();
        public PictureFormat PictureFormat { get; } = new PictureFormat();
        public TextFrame TextFrame { get; }
        public string Title { get; set; } = string.Empty;

        public void ScaleWidth(float Factor, Core.MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            float old = Width;
            Width = (RelativeToOriginalSize == Core.MsoTriState.msoTrue ? w0 : Width) * Factor;
            if (LockAspectRatio == Core.MsoTriState.msoTrue && old > 0) Height = Height * Width / old;
        }
        public void ScaleHeight(float Factor, Core.MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            float old = Height;
            Height = (RelativeToOriginalSize == Core.MsoTriState.msoTrue ? h0 : Height) * Factor;
            if (LockAspectRatio == Core.MsoTriState.msoTrue && old > 0) Width = Width * Height / old;
        }
        /// <summary>
        /// Replace is ignored, and the anchor range is selected instead of the shape, unlike Word,
        /// where the shape itself becomes the selection.
        /// </summary>
        public void Select(object Replace = null) => anchor.Select();
        public void Delete() => doc.Shapes.Remove(this);
    }

    public class ShapeRange : WordList<Shape>
    {
        internal ShapeRange(IEnumerable<Shape> items) : base(items) { }
        public Shape this[object Index] => Index is string n ? Items.FirstOrDefault(s => s.Name == n) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));
        public Core.MsoTriState Visible { get => Items.All(s => s.Visible == Core.MsoTriState.msoTrue) ? Core.MsoTriState.msoTrue : Core.MsoTriState.msoFalse; set { foreach (var s in Items) s.Visible = value; } }
        public void Delete() { foreach (var s in Items) s.Delete(); }
        public void Select(object Replace = null) => Items.FirstOrDefault()?.Select();
    }
}
