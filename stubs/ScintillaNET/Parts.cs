// Stand-in for the ScintillaNET editor control, which is not to be had here: the parts of the
// control that ptraced reaches through its indexers and events, with only the members it uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum Lexer { Container }

    public enum MarginType { Symbol }

    public enum MarginCursor { Arrow }

    public enum MarkerSymbol { Bookmark }

    public enum IndicatorStyle { StraightBox }

    public enum WhitespaceMode { Invisible, VisibleAlways }

    [Flags]
    public enum SearchFlags { None = 0, MatchCase = 1 }

    /// <summary>
    /// Items by number, each made when it is first asked for.
    /// </summary>
    public class ItemCollection<T>
    {
        internal readonly Dictionary<int, T> Items = new Dictionary<int, T>();
        private readonly Func<int, T> create;

        internal ItemCollection(Func<int, T> create)
        {
            this.create = create;
        }

        public T this[int index]
        {
            get
            {
                T item;
                if (!Items.TryGetValue(index, out item))
                {
                    item = create(index);
                    Items[index] = item;
                }
                return item;
            }
        }
    }

    /// <summary>
    /// A text style; all styles are drawn in the font of the default style.
    /// </summary>
    public class Style
    {
        public const int Default = 32;

        public string Font = Control.DefaultFont.Name;
        public int Size = (int)Control.DefaultFont.SizeInPoints;
        public Color ForeColor = Color.Black;
        public Color BackColor = Color.White;

        internal void CopyTo(Style style)
        {
            style.Font = Font;
            style.Size = Size;
            style.ForeColor = ForeColor;
            style.BackColor = BackColor;
        }
    }

    public class Margin
    {
        public int Width;
        public bool Sensitive;
        public MarginType Type;
        public uint Mask;
        public MarginCursor Cursor;
    }

    public class Marker
    {
        public MarkerSymbol Symbol;
        internal Color BackColor = Color.White;
        internal Color ForeColor = Color.Black;

        public void SetBackColor(Color color)
        {
            BackColor = color;
        }

        public void SetForeColor(Color color)
        {
            ForeColor = color;
        }
    }

    /// <summary>
    /// Kept as set; indicators are not drawn.
    /// </summary>
    public class Indicator
    {
        public IndicatorStyle Style;
        public bool Under;
        public Color ForeColor;
        public int OutlineAlpha;
        public int Alpha;
    }

    public class LineCollection
    {
        private readonly Scintilla scintilla;

        internal LineCollection(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public int Count { get { return scintilla.LineStarts.Count; } }

        /// <summary>
        /// The index is clamped into the existing lines.
        /// </summary>
        public Line this[int index]
        {
            get { return new Line(scintilla, Math.Max(0, Math.Min(index, Count - 1))); }
        }
    }

    public class Line
    {
        private readonly Scintilla scintilla;
        public readonly int Index;

        internal Line(Scintilla scintilla, int index)
        {
            this.scintilla = scintilla;
            Index = index;
        }

        public int Position { get { return scintilla.LineStarts[Index]; } }

        /// <summary>
        /// The position after the line's end of line characters.
        /// </summary>
        public int EndPosition
        {
            get { return Index + 1 < scintilla.LineStarts.Count ? scintilla.LineStarts[Index + 1] : scintilla.TextLength; }
        }

        public void Goto()
        {
            scintilla.GotoPosition(Position);
        }

        public uint MarkerGet()
        {
            uint markers;
            scintilla.LineMarkers.TryGetValue(Index, out markers);
            return markers;
        }

        public void MarkerAdd(int marker)
        {
            scintilla.LineMarkers[Index] = MarkerGet() | (1u << marker);
            scintilla.Invalidate();
        }

        public void MarkerDelete(int marker)
        {
            scintilla.LineMarkers[Index] = MarkerGet() & ~(1u << marker);
            scintilla.Invalidate();
        }

        /// <summary>
        /// The first line from this one on with a marker in the mask, else -1.
        /// </summary>
        public int MarkerNext(uint mask)
        {
            return scintilla.LineMarkers.Where(m => m.Key >= Index && (m.Value & mask) != 0).Select(m => m.Key).DefaultIfEmpty(-1).Min();
        }

        /// <summary>
        /// The last line up to this one with a marker in the mask, else -1.
        /// </summary>
        public int MarkerPrevious(uint mask)
        {
            return scintilla.LineMarkers.Where(m => m.Key <= Index && (m.Value & mask) != 0).Select(m => m.Key).DefaultIfEmpty(-1).Max();
        }
    }

    public class StyleNeededEventArgs : EventArgs
    {
        public readonly int Position;

        public StyleNeededEventArgs(int position)
        {
            Position = position;
        }
    }

    public class MarginClickEventArgs : EventArgs
    {
        public readonly int Margin;
        public readonly int Position;

        public MarginClickEventArgs(int margin, int position)
        {
            Margin = margin;
            Position = position;
        }
    }
}
