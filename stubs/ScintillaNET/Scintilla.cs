// Stand-in for the ScintillaNET editor control, which is not to be had here: a control that
// paints its text in the styles a container lexer sets, with a caret, a selection, markers in
// its margins and target searches, holding only the members that ptraced calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : Control
    {
        private readonly VScrollBar vScroll = new VScrollBar { Dock = DockStyle.Right };
        private readonly HScrollBar hScroll = new HScrollBar { Dock = DockStyle.Bottom };

        private string text = "";
        internal readonly List<int> LineStarts = new List<int> { 0 };
        internal readonly Dictionary<int, uint> LineMarkers = new Dictionary<int, uint>();
        private byte[] styles = new byte[0];
        private int longestLine;
        private int anchor;
        private int caret;
        private int stylingPosition;
        private int endStyled;

        private Font font;
        private string fontName;
        private int fontSize;
        private float charWidth;

        public readonly LineCollection Lines;
        public readonly ItemCollection<Style> Styles;
        public readonly ItemCollection<Margin> Margins = new ItemCollection<Margin>(n => new Margin());
        public readonly ItemCollection<Marker> Markers = new ItemCollection<Marker>(n => new Marker());
        public readonly ItemCollection<Indicator> Indicators = new ItemCollection<Indicator>(n => new Indicator());

        public Lexer Lexer { get; set; }
        public int TargetStart { get; set; }
        public int TargetEnd { get; set; }
        public SearchFlags SearchFlags { get; set; }
        public int IndicatorCurrent { get; set; }
        public int WhitespaceSize { get; set; }
        /// <summary>
        /// ViewWhitespace, WhitespaceSize and ViewEol are only stored here, and OnPaint never draws
        /// whitespace marks or end of line characters. ScintillaNET shows them when these are set.
        /// </summary>
        public WhitespaceMode ViewWhitespace { get; set; }
        public bool ViewEol { get; set; }

        public event EventHandler<MarginClickEventArgs> MarginClick;

        private EventHandler<StyleNeededEventArgs> styleNeeded;

        /// <summary>
        /// Raised for the text not yet styled, when the text changes and when a handler is added.
        /// </summary>
        public event EventHandler<StyleNeededEventArgs> StyleNeeded
        {
            // ScintillaNET raises StyleNeeded when it is about to display text that is not yet
            // styled. This stub instead raises it when a handler is added or the text is set, and
            // never while painting.
            add { styleNeeded += value; StyleIfNeeded(); }
            remove { styleNeeded -= value; }
        }

        public Scintilla()
        {
            Lines = new LineCollection(this);
            Styles = new ItemCollection<Style>(n => CopyOfDefaultStyle(n));
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Controls.Add(vScroll);
            Controls.Add(hScroll);
            vScroll.ValueChanged += (s, e) => Invalidate();
            hScroll.ValueChanged += (s, e) => Invalidate();
        }

        protected override Size DefaultSize { get { return new Size(200, 100); } }

        /// <summary>
        /// Setting the text clears the markers, the styling and the selection.
        /// </summary>
        public override string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                LineStarts.Clear();
                LineStarts.Add(0);
                longestLine = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '\n')
                    {
                        longestLine = Math.Max(longestLine, i - LineStarts[LineStarts.Count - 1]);
                        LineStarts.Add(i + 1);
                    }
                }
                longestLine = Math.Max(longestLine, text.Length - LineStarts[LineStarts.Count - 1]);

                styles = new byte[text.Length];
                LineMarkers.Clear();
                anchor = caret = stylingPosition = endStyled = 0;
                vScroll.Value = 0;
                hScroll.Value = 0;
                UpdateScrollBars();
                Invalidate();
                StyleIfNeeded();
            }
        }

        public int TextLength { get { return text.Length; } }

        public int LineFromPosition(int position)
        {
            int i = LineStarts.BinarySearch(position);
            return Math.Max(0, i >= 0 ? i : ~i - 1);
        }

        public int CurrentPosition { get { return caret; } }

        public int CurrentLine { get { return LineFromPosition(caret); } }

        /// <summary>
        /// Setting it moves the selection's anchor.
        /// </summary>
        public int SelectionStart
        {
            get { return Math.Min(anchor, caret); }
            set { anchor = Clamp(value); Invalidate(); }
        }

        /// <summary>
        /// Setting it moves the caret.
        /// </summary>
        public int SelectionEnd
        {
            get { return Math.Max(anchor, caret); }
            set { caret = Clamp(value); Invalidate(); }
        }

        public int LinesOnScreen { get { return Math.Max(1, TextHeight / LineHeight); } }

        public void GotoPosition(int position)
        {
            anchor = caret = Clamp(position);
            ScrollToCaret();
            Invalidate();
        }

        public void StyleResetDefault()
        {
            new Style().CopyTo(Styles[Style.Default]);
        }

        /// <summary>
        /// Gives every style the default style's font, size and colours.
        /// </summary>
        public void StyleClearAll()
        {
            foreach (var style in Styles.Items.Values)
            {
                Styles[Style.Default].CopyTo(style);
            }
            UpdateScrollBars();
            Invalidate();
        }

        public int GetEndStyled()
        {
            return endStyled;
        }

        public void StartStyling(int position)
        {
            stylingPosition = Clamp(position);
        }

        public void SetStyling(int length, int style)
        {
            length = Math.Min(length, text.Length - stylingPosition);
            for (int i = 0; i < length; i++)
            {
                styles[stylingPosition + i] = (byte)style;
            }
            stylingPosition += Math.Max(0, length);
            endStyled = Math.Max(endStyled, stylingPosition);
            Invalidate();
        }

        /// <summary>
        /// Searches the target, backwards when TargetStart is greater than TargetEnd. A match
        /// becomes the target and its start is returned, else -1 and the target stays.
        /// </summary>
        public int SearchInTarget(string textToFind)
        {
            int start = Clamp(Math.Min(TargetStart, TargetEnd));
            int end = Clamp(Math.Max(TargetStart, TargetEnd));
            // Only MatchCase is honoured, and the search is always for plain text. ScintillaNET's
            // search flags also offer whole word, word start and regular expression matching.
            var comparison = (SearchFlags & SearchFlags.MatchCase) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

            if (string.IsNullOrEmpty(textToFind) || end - start < textToFind.Length)
            {
                return -1;
            }

            int found = TargetStart <= TargetEnd
                ? text.IndexOf(textToFind, start, end - start, comparison)
                : text.LastIndexOf(textToFind, end - 1, end - start, comparison);

            if (found >= 0)
            {
                TargetStart = found;
                TargetEnd = found + textToFind.Length;
            }
            return found;
        }

        // Indicators are not drawn, so there is nothing to clear.
        public void IndicatorClearRange(int position, int length)
        {
        }

        // Whitespace is not drawn, so its colour is not kept.
        public void SetWhitespaceForeColor(bool use, Color color)
        {
        }

        private Style CopyOfDefaultStyle(int number)
        {
            var style = new Style();
            if (number != Style.Default)
            {
                Styles[Style.Default].CopyTo(style);
            }
            return style;
        }

        private void StyleIfNeeded()
        {
            if (styleNeeded != null && endStyled < text.Length)
            {
                // The position passed is always the full text length, so a handler styles
                // everything that is left. ScintillaNET passes the position up to which it needs
                // styling for display.
                styleNeeded(this, new StyleNeededEventArgs(text.Length));
            }
        }

        private int Clamp(int position)
        {
            return Math.Max(0, Math.Min(position, text.Length));
        }

        #region painting and mouse

        private int MarginsWidth { get { return Margins.Items.Values.Sum(m => m.Width); } }

        private int TextHeight { get { return ClientSize.Height - hScroll.Height; } }

        private int LineHeight { get { return EditorFont.Height; } }

        private Font EditorFont
        {
            get
            {
                var style = Styles[Style.Default];
                if (font == null || fontName != style.Font || fontSize != style.Size)
                {
                    fontName = style.Font;
                    fontSize = style.Size;
                    font = new Font(fontName, fontSize);
                    charWidth = Measure("0000000000") / 10;
                }
                return font;
            }
        }

        private static readonly StringFormat Typographic = CreateTypographic();

        private static StringFormat CreateTypographic()
        {
            var format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            return format;
        }

        private static readonly Graphics MeasuringGraphics = Graphics.FromImage(new Bitmap(1, 1));

        private float Measure(string s)
        {
            return s.Length == 0 ? 0 : MeasuringGraphics.MeasureString(s, EditorFont, PointF.Empty, Typographic).Width;
        }

        // the line's text without its end of line, tabs set to the next multiple of eight columns
        private string LineText(int line, int length)
        {
            var sb = new StringBuilder();
            int start = LineStarts[line];
            for (int i = start; i < start + length; i++)
            {
                if (text[i] == '\t')
                {
                    sb.Append(' ', 8 - sb.Length % 8);
                }
                else if (text[i] != '\r' && text[i] != '\n')
                {
                    sb.Append(text[i]);
                }
            }
            return sb.ToString();
        }

        // where a position of the line is drawn; its end of line counts as its end
        private float X(int line, int position)
        {
            return MarginsWidth - hScroll.Value + Measure(LineText(line, position - LineStarts[line]));
        }

        private void UpdateScrollBars()
        {
            vScroll.LargeChange = LinesOnScreen;
            vScroll.Maximum = LineStarts.Count - 1;
            hScroll.LargeChange = Math.Max(1, ClientSize.Width - vScroll.Width - MarginsWidth);
            hScroll.Maximum = (int)(longestLine * charWidth) + 8;
        }

        private void ScrollToCaret()
        {
            int line = LineFromPosition(caret);
            if (line < vScroll.Value)
            {
                vScroll.Value = line;
            }
            else if (line >= vScroll.Value + LinesOnScreen)
            {
                vScroll.Value = Math.Min(line - LinesOnScreen + 1, vScroll.Maximum);
            }

            float x = X(line, caret) - MarginsWidth + hScroll.Value;
            if (x < hScroll.Value || x > hScroll.Value + hScroll.LargeChange)
            {
                hScroll.Value = Math.Max(0, Math.Min((int)x - hScroll.LargeChange / 2, hScroll.Maximum));
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int first = vScroll.Value - e.Delta / 40;
            vScroll.Value = Math.Max(0, Math.Min(first, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1)));
        }

        /// <summary>
        /// A click in a sensitive margin raises MarginClick with the line's start; a click in the
        /// text moves the caret there.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var line = Lines[vScroll.Value + e.Y / LineHeight];

            int right = 0;
            foreach (var margin in Margins.Items.OrderBy(m => m.Key))
            {
                right += margin.Value.Width;
                if (e.X < right)
                {
                    if (margin.Value.Sensitive && MarginClick != null)
                    {
                        MarginClick(this, new MarginClickEventArgs(margin.Key, line.Position));
                    }
                    return;
                }
            }

            int position = line.Position;
            while (position < line.EndPosition && text[position] != '\n' && X(line.Index, position + 1) <= e.X)
            {
                position++;
            }
            GotoPosition(position);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var defaultStyle = Styles[Style.Default];
            g.Clear(defaultStyle.BackColor);
            int left = MarginsWidth;
            g.SetClip(new Rectangle(left, 0, ClientSize.Width - vScroll.Width - left, TextHeight));

            for (int line = vScroll.Value; line < Math.Min(LineStarts.Count, vScroll.Value + LinesOnScreen + 1); line++)
            {
                int y = (line - vScroll.Value) * LineHeight;
                int start = LineStarts[line];
                int end = line + 1 < LineStarts.Count ? LineStarts[line + 1] : text.Length;

                // one run for each stretch of the same style, after the line's text before it
                string before = "";
                for (int runStart = start; runStart < end; )
                {
                    int runEnd = runStart + 1;
                    while (runEnd < end && styles[runEnd] == styles[runStart])
                    {
                        runEnd++;
                    }

                    var style = Styles[styles[runStart]];
                    float x = left - hScroll.Value + Measure(before);
                    string upTo = LineText(line, runEnd - start);
                    string run = upTo.Substring(before.Length);
                    before = upTo;
                    using (var back = new SolidBrush(style.BackColor))
                    using (var fore = new SolidBrush(style.ForeColor))
                    {
                        g.FillRectangle(back, x, y, Measure(run), LineHeight);
                        g.DrawString(run, EditorFont, fore, x, y, Typographic);
                    }
                    runStart = runEnd;
                }

                // the selection
                int selectionStart = Math.Max(start, SelectionStart);
                int selectionEnd = Math.Min(end, SelectionEnd);
                if (selectionStart < selectionEnd)
                {
                    using (var selection = new SolidBrush(Color.FromArgb(90, SystemColors.Highlight)))
                    {
                        g.FillRectangle(selection, X(line, selectionStart), y, Math.Max(charWidth, X(line, selectionEnd) - X(line, selectionStart)), LineHeight);
                    }
                }

                if (Focused && LineFromPosition(caret) == line)
                {
                    g.DrawLine(Pens.Black, X(line, caret), y, X(line, caret), y + LineHeight - 1);
                }
            }

            g.ResetClip();
            PaintMargins(g);
        }

        // draws each marker in the symbol margins whose mask holds it
        private void PaintMargins(Graphics g)
        {
            int left = 0;
            foreach (var margin in Margins.Items.OrderBy(m => m.Key).Select(m => m.Value))
            {
                g.FillRectangle(SystemBrushes.Control, left, 0, margin.Width, TextHeight);
                foreach (var lineMarkers in LineMarkers)
                {
                    int y = (lineMarkers.Key - vScroll.Value) * LineHeight;
                    if (margin.Width == 0 || y < 0 || y >= TextHeight)
                    {
                        continue;
                    }

                    foreach (var marker in Markers.Items.Where(m => (lineMarkers.Value & margin.Mask & (1u << m.Key)) != 0).Select(m => m.Value))
                    {
                        var ribbon = new[]
                        {
                            new Point(left + 2, y + 1), new Point(left + margin.Width - 3, y + 1),
                            new Point(left + margin.Width - 3, y + LineHeight - 2),
                            new Point(left + margin.Width / 2, y + LineHeight - 6), new Point(left + 2, y + LineHeight - 2)
                        };
                        using (var back = new SolidBrush(marker.BackColor))
                        using (var fore = new Pen(marker.ForeColor))
                        {
                            g.FillPolygon(back, ribbon);
                            g.DrawPolygon(fore, ribbon);
                        }
                    }
                }
                left += margin.Width;
            }
        }

        #endregion
    }
}
