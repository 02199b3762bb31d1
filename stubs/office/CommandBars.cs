// Stand-in for office.dll (Microsoft.Office.Core): command bars, language settings and text formatting objects, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The host's command bars. Items are found by 1-based index or by name.
    /// </summary>
    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> _items = new List<CommandBar>();

        public int Count
        {
            get { return _items.Count; }
        }

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string name)
                    return _items.Find(b => b.Name == name) ?? throw new ArgumentException("Unknown command bar: " + name);
                return _items[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>
        /// Ids of the built-in commands run through ExecuteMso, in call order.
        /// </summary>
        public List<string> ExecutedMso { get; } = new List<string>();

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBar bar = new CommandBar(this) { Name = (string)Name, Position = (MsoBarPosition)Position, Temporary = (bool)Temporary };
            _items.Add(bar);
            return bar;
        }

        public void ExecuteMso(string idMso)
        {
            ExecutedMso.Add(idMso);
        }

        internal void Remove(CommandBar bar)
        {
            _items.Remove(bar);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }
    }

    public class CommandBar
    {
        private readonly CommandBars _parent;

        internal CommandBar(CommandBars parent)
        {
            _parent = parent;
        }

        public string Name { get; set; }

        public MsoBarPosition Position { get; set; }

        public bool Temporary { get; set; }

        public void Delete()
        {
            _parent.Remove(this);
        }
    }

    /// <summary>
    /// The host's language ids, by kind (user interface, help, install ...).
    /// </summary>
    public class LanguageSettings
    {
        public Dictionary<MsoAppLanguageID, int> LanguageID { get; } = new Dictionary<MsoAppLanguageID, int>();
    }

    public class TextFrame2
    {
        public TextRange2 TextRange { get; } = new TextRange2();
    }

    public class TextRange2
    {
        public Font2 Font { get; } = new Font2();
    }

    public class Font2
    {
        public string Name { get; set; }

        public float Size { get; set; }

        public MsoTriState Bold { get; set; }

        public MsoTriState Italic { get; set; }

        public FillFormat Fill { get; } = new FillFormat();
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; }

        public ColorFormat ForeColor { get; } = new ColorFormat();

        public float Transparency { get; set; }

        /// <summary>
        /// True once the fill was made a solid fill.
        /// </summary>
        public bool IsSolid { get; private set; }

        public void Solid()
        {
            IsSolid = true;
        }
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }
}
