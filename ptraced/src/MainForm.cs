/*
 * Runs a trace viewer window in which each opened trace file gets its own tab. In that tab a
 * TraceFileEditor loads the file through TraceFile, shows the text in a Scintilla control styled
 * by TraceLexer, and fills the module, level, thread and smart-bookmark list views that the form
 * owns. The form sends list checks, column clicks, searches and bookmark commands to the editor of
 * the selected tab, which it finds through the tab page's Tag. All editors write into the same
 * four list views, so a tab change has to refill them through Activate. Settings and the set of
 * open files are kept in RegConfig values, which are read in the constructor and written when a
 * menu item changes and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ptrace;
using ScintillaNET;

namespace ptraced
{
    // Represents persistent configuration state.
    public class RegConfig : Tools.RegConfigKey
    {
        /// <summary>
        /// Each field is bound in the constructor to a value name and a default; the fields are
        /// readonly, but their Value can still be set, as the form's menu handlers do.
        /// </summary>
        public readonly ptraced.Tools.RegConfigBool ReloadLastTracesOnStartup;
        public readonly ptraced.Tools.RegConfigBool WhitespaceVisible;
        public readonly ptraced.Tools.RegConfigBool SmartBookmarksVisible;
        public readonly ptraced.Tools.RegConfigBool EolVisible;
        public readonly ptraced.Tools.RegConfigBool SaveSessionOnClose;
        /// <summary>
        /// Holds the paths of the open traces joined with '|'; MainForm_FormClosing writes it and
        /// the MainForm constructor splits it again.
        /// </summary>
        public readonly ptraced.Tools.RegConfigString LastSessionString;
        /// <summary>
        /// Used as the open dialog's starting folder, and updated to the folder of the first file
        /// picked there.
        /// </summary>
        public readonly ptraced.Tools.RegConfigString LastOpenFolder;

        /// <summary>
        /// Every value is stored under the key path passed to the base class.
        /// </summary>
        public RegConfig() :
            base(@"Software\QUAREREX\ptraced")
        {
            ReloadLastTracesOnStartup = new Tools.RegConfigBool(this, "ReloadLastTracesOnStartup", false);

            // The default folder is a subfolder of the 32-bit Program Files folder.
            LastOpenFolder = new ptraced.Tools.RegConfigString(this, "LastOpenFolder",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "VelneRex"));

            WhitespaceVisible = new ptraced.Tools.RegConfigBool(this, "WhitespaceVisible", false);
            EolVisible = new ptraced.Tools.RegConfigBool(this, "EolVisible", false);
            SaveSessionOnClose = new ptraced.Tools.RegConfigBool(this, "SaveSessionOnClose", true);
            SmartBookmarksVisible = new ptraced.Tools.RegConfigBool(this, "SmartBookmarksVisible", true);
            // With the empty default, the startup Split('|') gives one empty name, which the
            // File.Exists filter drops, so no file opens.
            LastSessionString = new ptraced.Tools.RegConfigString(this, "LastSessionString", "");
        }
    }

    // Simple class representing the last sort state of a sortable list view.
    public class SortState
    {
        /// <summary>
        /// -1 matches no real column, so the first click on any column leaves SortAscending at true
        /// and sorts ascending.
        /// </summary>
        public int SortColumn;
        public bool SortAscending;

        public SortState()
        {
            SortColumn = -1;
            SortAscending = true;
        }
    }

    // Each opened trace file is represented by an instance of this class. Renders its content in a Scintilla editor.
    public class TraceFileEditor
    {
        /// <summary>
        /// Replaced by every Reload; the Sort methods reorder its lists in place, so the order
        /// lasts until the next reload.
        /// </summary>
        public TraceFile TraceFile;

        /// <summary>
        /// Set by Render; Reload asserts that it is set, so Render must run before any other member
        /// that reaches the form.
        /// </summary>
        private MainForm MainForm;

        public Scintilla Scintilla;

        /// <summary>
        /// There is one sort state for each list, held per editor, so every tab keeps its own
        /// column and direction.
        /// </summary>
        public SortState ModulesSortState = new SortState();
        public SortState LevelsSortState = new SortState();
        public SortState ThreadsSortState = new SortState();
        public SortState BookmarksSortState = new SortState();

        /// <summary>
        /// Static and shared by all editors; it is true while the form's list views are being
        /// refilled, and the form's FilterDisplay returns early while it is set, so a refill of
        /// checked rows doesn't rebuild the filtered text.
        /// </summary>
        public static bool IsActivateRunning { get; private set; }

        public string Filename { get; private set; }

        public int NumberOfLines { get { return Scintilla.Lines.Count; } }

        /// <summary>
        /// One-based: it adds one to Scintilla's zero-based caret line.
        /// </summary>
        public int CurrentLine { get { return Scintilla.CurrentLine + 1; } }

        /// <summary>
        /// Only stores the name; the file is read in Render, through Reload.
        /// </summary>
        public TraceFileEditor(string filename)
        {
            Filename = filename;
        }

        /// <summary>
        /// Indicator slot for find highlighting, margin index for bookmarks, and marker number; the
        /// marker's bit, 1 &lt;&lt; 3 = 8, is the mask that every bookmark method tests.
        /// </summary>
        private const int FIND_TEXT_INDICATOR_NUM = 8;
        private const int BOOKMARK_MARGIN = 1;
        private const int BOOKMARK_MARKER = 3;

        public void Render(MainForm mainForm)
        {
            MainForm = mainForm;

            // Prep the Scintilla control
            var page = new TabPage();

            page.Text = String.Format("{0}        ", Path.GetFileName(Filename));

            Scintilla = new Scintilla();
            page.Controls.Add(Scintilla);
            Scintilla.Width = page.Width;
            Scintilla.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Scintilla.Styles[Style.Default].Font = "Courier New";

            // Links the page back to this editor; SelectedEditor and Editors in the form cast Tag
            // back to TraceFileEditor.
            page.Tag = this;

            // Needs both MainForm and Scintilla, which are set above; it loads the file, sets the
            // text and fills the form's lists, before the page is added to the tab control at the
            // end.
            Reload();

            // Margin 0 is Scintilla's line-number margin by default; 60 pixels leaves room for
            // long line numbers.
            Scintilla.Margins[0].Width = 60;

            // StyleClearAll copies the default style into every style, so the per-style colours
            // must be set after it or they would be wiped.
            Scintilla.StyleResetDefault();
            Scintilla.Styles[Style.Default].Font = "Courier New";
            Scintilla.Styles[Style.Default].Size = 12;
            Scintilla.StyleClearAll();
            Scintilla.Styles[TraceLexer.StyleDefault].ForeColor = Color.Black;
            Scintilla.Styles[TraceLexer.StyleHeader].ForeColor = Color.Blue;
            Scintilla.Styles[TraceLexer.StyleError].ForeColor = Color.Red;
            Scintilla.Styles[TraceLexer.StyleError].BackColor = Color.Ivory;
            Scintilla.Styles[TraceLexer.StyleWarning].ForeColor = Color.Purple;

            // With the container lexer Scintilla raises StyleNeeded for unstyled text, and
            // Scintilla_StyleNeeded colours it through TraceLexer.
            Scintilla.Lexer = Lexer.Container;
            Scintilla.StyleNeeded += Scintilla_StyleNeeded;

            // Configure the bookmark margin
            var margin = Scintilla.Margins[BOOKMARK_MARGIN];
            // Sensitive makes clicks in this margin raise MarginClick; a mask of all bits lets the
            // margin show any marker.
            margin.Width = 16;
            margin.Sensitive = true;
            margin.Type = MarginType.Symbol;
            margin.Mask = uint.MaxValue;
            margin.Cursor = MarginCursor.Arrow;

            // Configure the bookmark marker
            var marker = Scintilla.Markers[BOOKMARK_MARKER];
            marker.Symbol = MarkerSymbol.Bookmark;
            marker.SetBackColor(Color.DeepSkyBlue);
            marker.SetForeColor(Color.Black);

            // Hook-up the margin click event
            Scintilla.MarginClick += Scintilla_MarginClick;

            // Makes slot 8 the current indicator, clears it over the whole text and then sets its
            // look: a translucent green box drawn under the text.
            Scintilla.IndicatorCurrent = FIND_TEXT_INDICATOR_NUM;
            Scintilla.IndicatorClearRange(0, Scintilla.TextLength);
            Scintilla.Indicators[FIND_TEXT_INDICATOR_NUM].Style = IndicatorStyle.StraightBox;
            Scintilla.Indicators[FIND_TEXT_INDICATOR_NUM].Under = true;
            Scintilla.Indicators[FIND_TEXT_INDICATOR_NUM].ForeColor = Color.Green;
            Scintilla.Indicators[FIND_TEXT_INDICATOR_NUM].OutlineAlpha = 50;
            Scintilla.Indicators[FIND_TEXT_INDICATOR_NUM].Alpha = 30;


            // The whitespace and end-of-line views start from the saved settings; the form's menu
            // handlers change them later on every open editor.
            Scintilla.WhitespaceSize = 2;
            Scintilla.ViewWhitespace = MainForm.Config.WhitespaceVisible.Value ? WhitespaceMode.VisibleAlways : WhitespaceMode.Invisible;
            Scintilla.SetWhitespaceForeColor(true, Color.Gray);

            Scintilla.ViewEol = MainForm.Config.EolVisible.Value;

            // Adding the page last shows it only once it is fully set up; OpenTraceFiles selects
            // it afterwards.
            MainForm.tabControl1.TabPages.Add(page);
        }

        public void RefreshWhitespaceVisibility(bool visible)
        {
            // Uses the same mapping from a bool to a whitespace mode as Render.
            Scintilla.ViewWhitespace = visible ? WhitespaceMode.VisibleAlways : WhitespaceMode.Invisible;
        }

        /// <summary>
        /// Builds a fresh TraceFile from disk and shows its unfiltered text, so any filter shown
        /// before is dropped and the lists are refilled with every row checked.
        /// </summary>
        public void Reload()
        {
            Trace.Assert(MainForm != null);
            TraceFile = new TraceFile(Filename);
            Scintilla.Text = TraceFile.UnfilteredText;
            Activate();
        }

        /// <summary>
        /// e.Position lies on the clicked line; MarkerGet returns a bit mask of that line's
        /// markers, and bit 8 tells whether it already holds a bookmark, so each click toggles the
        /// bookmark.
        /// </summary>
        void Scintilla_MarginClick(object sender, MarginClickEventArgs e)
        {
            if (e.Margin == BOOKMARK_MARGIN)
            {
                var line = Scintilla.Lines[Scintilla.LineFromPosition(e.Position)];

                if ((line.MarkerGet() & (1 << BOOKMARK_MARKER)) > 0)
                {
                    // Remove existing bookmark
                    line.MarkerDelete(BOOKMARK_MARKER);
                }
                else
                {
                    // Add bookmark
                    line.MarkerAdd(BOOKMARK_MARKER);
                }
            }
        }

        /// <summary>
        /// Makes the same toggle as a margin click, but on the caret's line.
        /// </summary>
        public void ToggleBookmark()
        {
            var line = Scintilla.Lines[Scintilla.LineFromPosition(Scintilla.CurrentPosition)];

            if ((line.MarkerGet() & (1 << BOOKMARK_MARKER)) > 0)
            {
                // Remove existing bookmark
                line.MarkerDelete(BOOKMARK_MARKER);
            }
            else
            {
                // Add bookmark
                line.MarkerAdd(BOOKMARK_MARKER);
            }
        }

        public void GoToLine(int line)
        {
            if (line < CurrentLine)
            {
                if (line > Scintilla.LinesOnScreen / 2)
                {
                    Scintilla.Lines[line - Scintilla.LinesOnScreen / 2].Goto();
                }
            }
            else if (line > CurrentLine)
            {
                if (line < NumberOfLines - Scintilla.LinesOnScreen / 2)
                {
                    Scintilla.Lines[line + Scintilla.LinesOnScreen / 2].Goto();
                }
            }

            Scintilla.Lines[line].Goto();
        }

        public void ClearAllBookmarks()
        {
            var lineNumber = Scintilla.Lines[0].MarkerNext(1 << BOOKMARK_MARKER);
            while (lineNumber != -1)
            {
                Scintilla.Lines[lineNumber].MarkerDelete(BOOKMARK_MARKER);
                lineNumber = Scintilla.Lines[0].MarkerNext(1 << BOOKMARK_MARKER);
            }
        }

        public void GoToNextBookmark()
        {
            var startLine = Scintilla.LineFromPosition(Scintilla.CurrentPosition) + 1;
            var bookmarkLine = Scintilla.Lines[startLine].MarkerNext(1 << BOOKMARK_MARKER);
            if (bookmarkLine != -1)
            {
                GoToLine(bookmarkLine);
                return;
            }

            startLine = Scintilla.LineFromPosition(0);
            bookmarkLine = Scintilla.Lines[startLine].MarkerNext(1 << BOOKMARK_MARKER);
            if (bookmarkLine != -1)
            {
                GoToLine(bookmarkLine);
            }
        }

        public Boolean HasBookmarks
        {
            // True when any line from the first one onward carries the bookmark marker; the form
            // uses it to enable the bookmark commands.
            get { return Scintilla.Lines[0].MarkerNext(1 << BOOKMARK_MARKER) >= 0; }
        }

        /// <summary>
        /// Searches backward from the line before the caret; if nothing is found, it searches again
        /// from the line holding the largest position, which is the end of the text.
        /// </summary>
        public void GoToPreviousBookmark()
        {
            var startLine = Scintilla.LineFromPosition(Scintilla.CurrentPosition) - 1;
            var bookmarkLine = Scintilla.Lines[startLine].MarkerPrevious(1 << BOOKMARK_MARKER);
            if (bookmarkLine != -1)
            {
                GoToLine(bookmarkLine);
                return;
            }

            startLine = Scintilla.LineFromPosition(int.MaxValue);
            bookmarkLine = Scintilla.Lines[startLine].MarkerPrevious(1 << BOOKMARK_MARKER);
            if (bookmarkLine != -1)
            {
                GoToLine(bookmarkLine);
            }
        }

        /// <summary>
        /// Styles from the end of the already styled text up to the position Scintilla asks for, so
        /// each call only styles the new part.
        /// </summary>
        private void Scintilla_StyleNeeded(object sender, StyleNeededEventArgs e)
        {
            var startPos = Scintilla.GetEndStyled();
            var endPos = e.Position;
            TraceLexer.Style(Scintilla, startPos, endPos);
        }

        /// <summary>
        /// Refills only the bookmark list, after ShowFunctions changes; the flag keeps the form's
        /// filter handler idle during the refill.
        /// </summary>
        public void RefreshSmartBookmarks()
        {
            IsActivateRunning = true;
            FillSmartBookmarksListView(TraceFile.SmartBookmarks, MainForm.lvBookmarks, MainForm.ShowFunctions);
            IsActivateRunning = false;
        }

        /// <summary>
        /// Refills all four of the form's shared list views from this editor's TraceFile; it runs
        /// from Reload and whenever the form selects this editor's tab.
        /// </summary>
        public void Activate()
        {
            IsActivateRunning = true;
            FillModuleInfoListView(TraceFile.ModuleInfos, MainForm.lvModules);
            FillLevelInfoListView(TraceFile.LevelInfos, MainForm.lvLevels);
            FillThreadInfoListView(TraceFile.ThreadInfos, MainForm.lvThreads);
            FillSmartBookmarksListView(TraceFile.SmartBookmarks, MainForm.lvBookmarks, MainForm.ShowFunctions);
            IsActivateRunning = false;
        }

        /// <summary>
        /// A click on the current column flips the direction, while a click on another column keeps
        /// the direction of the last sort. For example, the first click on column 1 sorts
        /// ascending, a second click on column 1 sorts descending, and a click on column 0 then
        /// stays descending. The list is sorted ascending every time and reversed for descending,
        /// so reversals don't pile up. A column with no case leaves the order unsorted but still
        /// reverses it.
        /// </summary>
        public void SortModules(ListView listView, int nColumn)
        {
            if (ModulesSortState.SortColumn == nColumn)
            {
                ModulesSortState.SortAscending = !ModulesSortState.SortAscending;
            }
            ModulesSortState.SortColumn = nColumn;

            switch (nColumn)
            {
                case 0:
                    TraceFile.ModuleInfos.Sort(ModuleInfo.CompareByNameInstance);
                    break;
                case 1:
                    TraceFile.ModuleInfos.Sort(ModuleInfo.CompareByFrequencyInstance);
                    break;
            }

            if (!ModulesSortState.SortAscending)
            {
                TraceFile.ModuleInfos.Reverse();
            }

            FillModuleInfoListView(TraceFile.ModuleInfos, listView);
        }

        /// <summary>
        /// Same toggle scheme as SortModules, over three columns: name, frequency and count.
        /// </summary>
        public void SortLevels(ListView listView, int nColumn)
        {
            if (LevelsSortState.SortColumn == nColumn)
            {
                LevelsSortState.SortAscending = !LevelsSortState.SortAscending;
            }
            LevelsSortState.SortColumn = nColumn;

            switch (nColumn)
            {
                case 0:
                    TraceFile.LevelInfos.Sort(LevelInfo.CompareByNameInstance);
                    break;
                case 1:
                    TraceFile.LevelInfos.Sort(LevelInfo.CompareByFrequencyInstance);
                    break;
                case 2:
                    TraceFile.LevelInfos.Sort(LevelInfo.CompareByCountInstance);
                    break;
            }

            if (!LevelsSortState.SortAscending)
            {
                TraceFile.LevelInfos.Reverse();
            }

            FillLevelInfoListView(TraceFile.LevelInfos, listView);
        }

        /// <summary>
        /// Same toggle scheme, over three columns: thread id, frequency and thread name.
        /// </summary>
        public void SortThreadInfos(ListView listView, int nColumn)
        {
            if (ThreadsSortState.SortColumn == nColumn)
            {
                ThreadsSortState.SortAscending = !ThreadsSortState.SortAscending;
            }
            ThreadsSortState.SortColumn = nColumn;

            switch (nColumn)
            {
                case 0:
                    TraceFile.ThreadInfos.Sort(ThreadInfo.CompareByThreadIdInstance);
                    break;
                case 1:
                    TraceFile.ThreadInfos.Sort(ThreadInfo.CompareByFrequencyInstance);
                    break;
                case 2:
                    TraceFile.ThreadInfos.Sort(ThreadInfo.CompareByThreadNameInstance);
                    break;
            }

            if (!ThreadsSortState.SortAscending)
            {
                TraceFile.ThreadInfos.Reverse();
            }

            FillThreadInfoListView(TraceFile.ThreadInfos, listView);
        }

        /// <summary>
        /// Same toggle scheme, over timestamp and name; the refill still hides method entries
        /// unless ShowFunctions is set.
        /// </summary>
        public void SortBookmarks(ListView listView, int nColumn)
        {
            if (BookmarksSortState.SortColumn == nColumn)
            {
                BookmarksSortState.SortAscending = !BookmarksSortState.SortAscending;
            }
            BookmarksSortState.SortColumn = nColumn;

            switch (nColumn)
            {
                case 0:
                    TraceFile.SmartBookmarks.Sort(SmartBookmark.CompareByTimestampInstance);
                    break;
                case 1:
                    TraceFile.SmartBookmarks.Sort(SmartBookmark.CompareByNameInstance);
                    break;
            }

            if (!BookmarksSortState.SortAscending)
            {
                TraceFile.SmartBookmarks.Reverse();
            }

            FillSmartBookmarksListView(TraceFile.SmartBookmarks, listView, MainForm.ShowFunctions);
        }

        /// <summary>
        /// Every row starts checked, which means shown by the filter, and keeps its ModuleInfo in
        /// Tag for filtering and navigation; "00.00" pads the percent, so 5.5 becomes "05.50".
        /// </summary>
        private static void FillModuleInfoListView(List<ModuleInfo> items, ListView listView)
        {
            listView.Items.Clear();
            foreach (var mi in items)
            {
                var lvi = new ListViewItem(mi.Module);
                lvi.Checked = true;
                lvi.Tag = mi;
                lvi.SubItems.Add(String.Format("{0:00.00}", mi.Percent));
                listView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Like the module list, with a third column holding the number of matching blocks.
        /// </summary>
        private static void FillLevelInfoListView(List<LevelInfo> items, ListView listView)
        {
            listView.Items.Clear();
            foreach (var li in items)
            {
                var lvi = new ListViewItem(li.Level);
                lvi.Checked = true;
                lvi.Tag = li;
                lvi.SubItems.Add(String.Format("{0:00.00}", li.Percent));
                lvi.SubItems.Add(li.NumberOfMatchingBlocks.ToString());
                listView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// The first column shows the block's timestamp as month.day hour:minute:second, the second
        /// shows the short text, and the tooltip shows the complete text. The colour is chosen by
        /// bookmark type, and any type without a case is black.
        /// </summary>
        public static ListViewItem ListViewItemFromSmartBookmark(SmartBookmark sm)
        {
            var dateTime = sm.BlockReference.Timestamp;
            var lvi = new ListViewItem(dateTime.ToString("MM.dd HH:mm:ss"));
            lvi.Tag = sm;
            lvi.SubItems.Add(sm.Text);
            lvi.ToolTipText = sm.CompleteText;

            switch (sm.SmartBookmarkType)
            {
                case ptrace.SmartBookmarkType.Event:
                    lvi.ForeColor = Color.CadetBlue;
                    break;
                case ptrace.SmartBookmarkType.MethodCall:
                    lvi.ForeColor = Color.DarkBlue;
                    break;
                case ptrace.SmartBookmarkType.SuccessfullMethodReturn:
                    lvi.ForeColor = Color.DarkGreen;
                    break;
                case ptrace.SmartBookmarkType.FailedMethodReturn:
                    lvi.ForeColor = Color.DarkRed;
                    break;
                case ptrace.SmartBookmarkType.GenericFailure:
                    lvi.ForeColor = Color.Red;
                    break;
                case ptrace.SmartBookmarkType.TransactionRequest:
                    lvi.ForeColor = Color.OrangeRed;
                    break;
                case ptrace.SmartBookmarkType.BeginRequest:
                    lvi.ForeColor = Color.RoyalBlue;
                    break;
                case ptrace.SmartBookmarkType.EndRequestSuccessfully:
                    lvi.ForeColor = Color.OliveDrab;
                    break;
                case ptrace.SmartBookmarkType.EndRequestWithFailure:
                    lvi.ForeColor = Color.Red;
                    break;
                default:
                    lvi.ForeColor = Color.Black;
                    break;
            }
            return lvi;
        }

        /// <summary>
        /// Unlike the other lists, these rows aren't set checked, and the form's FilterDisplay
        /// doesn't read this list.
        /// </summary>
        private static void FillSmartBookmarksListView(List<SmartBookmark> items, ListView listView, bool showFunctions)
        {
            listView.Items.Clear();
            foreach (var smartBookmark in items)
            {
                // Unless showFunctions is set, method calls and their returns are
                // hidden. The hidden entries stay in the list, so sorting still covers them.
                if (showFunctions || (smartBookmark.SmartBookmarkType != ptrace.SmartBookmarkType.MethodCall &&
                    smartBookmark.SmartBookmarkType != ptrace.SmartBookmarkType.SuccessfullMethodReturn &&
                    smartBookmark.SmartBookmarkType != ptrace.SmartBookmarkType.FailedMethodReturn))
                {
                    listView.Items.Add(ListViewItemFromSmartBookmark(smartBookmark));
                }
            }
        }

        /// <summary>
        /// The thread name appears both as the tooltip and in the third column.
        /// </summary>
        private static void FillThreadInfoListView(List<ThreadInfo> items, ListView listView)
        {
            listView.Items.Clear();
            foreach (var ti in items)
            {
                var lvi = new ListViewItem(ti.ThreadId);
                lvi.Checked = true;
                lvi.Tag = ti;
                lvi.ToolTipText = ti.ThreadName;
                lvi.SubItems.Add(String.Format("{0:00.00}", ti.Percent));
                lvi.SubItems.Add(ti.ThreadName);
                listView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// The sets hold the values to hide, as the form builds them from unchecked rows; the
        /// result replaces the whole editor text.
        /// </summary>
        public void FilterDisplay(HashSet<string> modules, HashSet<string> levels,
                                  HashSet<string> threads, List<string> freeFormText)
        {
            Scintilla.Text = TraceFile.ApplyFilter(modules, levels, threads, freeFormText);
        }

        /// <summary>
        /// If the target still starts at the caret, the search begins textToFind.Length further on,
        /// so the same match isn't found twice; otherwise it begins at the caret. It searches to
        /// the end of the text first.
        /// </summary>
        public bool FindNext(string textToFind, SearchFlags flags)
        {
            if (this.Scintilla.TargetStart == this.Scintilla.CurrentPosition)
            {
                this.Scintilla.TargetStart = this.Scintilla.CurrentPosition + textToFind.Length;
            }
            else
            {
                this.Scintilla.TargetStart = this.Scintilla.CurrentPosition;
            }

            this.Scintilla.TargetEnd = this.Scintilla.TextLength;
            this.Scintilla.SearchFlags = flags;

            if (this.Scintilla.SearchInTarget(textToFind) < 0)
            {
                // Wraps: it searches from the start of the text up to where the first pass began,
                // and gives up if that fails as well.
                this.Scintilla.TargetEnd = this.Scintilla.TargetStart;
                this.Scintilla.TargetStart = 0;
                if (this.Scintilla.SearchInTarget(textToFind) < 0)
                {
                    return false;
                }
            }

            // After a successful SearchInTarget the target holds the match, so the caret moves to
            // it and the match is selected.
            this.Scintilla.GotoPosition(this.Scintilla.TargetStart);
            this.Scintilla.SelectionStart = this.Scintilla.TargetStart;
            this.Scintilla.SelectionEnd = this.Scintilla.TargetEnd;
            return true;
        }

        // Search backwards. 
        public bool FindPrevious(string textToFind, SearchFlags flags)
        {
            // A target whose start is past its end makes Scintilla search backward; starting one
            // character before the caret skips a match that begins at the caret.
            this.Scintilla.TargetEnd = 0;
            if (this.Scintilla.CurrentPosition > 0)
            {
                this.Scintilla.TargetStart = this.Scintilla.CurrentPosition - 1;
            }
            else
            {
                this.Scintilla.TargetStart = 0;
            }

            this.Scintilla.SearchFlags = flags;
            if (this.Scintilla.SearchInTarget(textToFind) < 0)
            {
                // Wraps: it searches backward from the end of the text down to the caret.
                this.Scintilla.TargetEnd = this.Scintilla.CurrentPosition;
                this.Scintilla.TargetStart = this.Scintilla.TextLength;
                if (this.Scintilla.SearchInTarget(textToFind) < 0)
                {
                    return false;
                }
            }

            this.Scintilla.GotoPosition(this.Scintilla.TargetStart);
            this.Scintilla.SelectionStart = this.Scintilla.TargetStart;
            this.Scintilla.SelectionEnd = this.Scintilla.TargetEnd;
            return true;
        }

        // Goes to the passed-in smart bookmark
        public void GoToSmartBookmark(TraceInfoItem sm)
        {
            // Searches the whole current text, case-sensitively, for the item's IdString and
            // selects the first line that holds it. If the text is filtered so the id is gone,
            // nothing moves.
            this.Scintilla.TargetStart = 0;
            this.Scintilla.TargetEnd = this.Scintilla.TextLength;
            this.Scintilla.SearchFlags = SearchFlags.MatchCase;

            if (this.Scintilla.SearchInTarget(sm.IdString) >= 0)
            {
                var line = Scintilla.LineFromPosition(this.Scintilla.TargetStart);
                GoToLine(line);
                var l = Scintilla.Lines[line];
                this.Scintilla.SelectionStart = l.Position;
                this.Scintilla.SelectionEnd = l.EndPosition;
            }
        }
    }

    // The main window: a tab with a TraceFileEditor for each open trace, beside the lists of the selected one.
    public partial class MainForm : Form
    {
        /// <summary>
        /// Read by the constructor below and by each editor's Render; the menu handlers write it
        /// back as soon as a check changes.
        /// </summary>
        public readonly RegConfig Config = new RegConfig();

        // whether the bookmark list shows method calls and their returns
        public bool ShowFunctions;

        /// <summary>
        /// Feeds the drop-down of cbSearch through FillSearchHistory.
        /// </summary>
        private readonly SearchHistory SearchHistory = new SearchHistory();

        /// <summary>
        /// Menu checks and the collapsed state of the bookmark panel mirror the saved settings
        /// before any trace opens.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            Text = "ptraced " + AppVersion.Value;
            smartBookmarksToolStripMenuItem.Checked = Config.SmartBookmarksVisible.Value;
            splitContainer2.Panel2Collapsed = !Config.SmartBookmarksVisible.Value;
            whitespaceToolStripMenuItem.Checked = Config.WhitespaceVisible.Value;
            endOfLineToolStripMenuItem.Checked = Config.EolVisible.Value;
            saveSessionOnCloseToolStripMenuItem.Checked = Config.SaveSessionOnClose.Value;
            reloadLastTracesOnStartupToolStripMenuItem.Checked = Config.ReloadLastTracesOnStartup.Value;
            FillSearchHistory();

            // the traces of the last session that still exist
            if (Config.ReloadLastTracesOnStartup.Value)
            {
                // Opens the files in their stored order, each in a new tab, so the last one ends
                // up selected.
                OpenTraceFiles(Config.LastSessionString.Value.Split('|').Where(File.Exists));
            }
        }

        private TraceFileEditor SelectedEditor
        {
            // Null when no tab exists; the handlers below check for it before routing work to an
            // editor.
            get { return tabControl1.SelectedTab == null ? null : (TraceFileEditor)tabControl1.SelectedTab.Tag; }
        }

        private IEnumerable<TraceFileEditor> Editors
        {
            // Lazy: it gives each tab's editor in tab order each time it is enumerated.
            get { return tabControl1.TabPages.Cast<TabPage>().Select(page => (TraceFileEditor)page.Tag); }
        }

        // Each file gets a tab of its own, and the last one opened is selected.
        public void OpenTraceFiles(IEnumerable<string> filenames)
        {
            foreach (var filename in filenames)
            {
                var editor = new TraceFileEditor(filename);
                editor.Render(this);
                // Registered after the editor's own MarginClick handler, so it runs after the
                // toggle and sees the new bookmark state.
                editor.Scintilla.MarginClick += (sender, e) => UpdateBookmarkCommands();
                // Selecting the new tab raises SelectedIndexChanged, which refills the lists from
                // the new editor.
                tabControl1.SelectedIndex = tabControl1.TabCount - 1;
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Several files may be picked; the dialog is disposed when the block ends.
            using (var dialog = new OpenFileDialog { Multiselect = true, InitialDirectory = Config.LastOpenFolder.Value })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Remembers only the folder of the first picked file.
                    Config.LastOpenFolder.Value = Path.GetDirectoryName(dialog.FileNames[0]);
                    OpenTraceFiles(dialog.FileNames);
                }
            }
        }

        private void reloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedEditor != null)
            {
                // Rereads the file, dropping any filter shown before; the bookmark commands are
                // then checked again.
                SelectedEditor.Reload();
            }
            UpdateBookmarkCommands();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedEditor != null)
            {
                // Points the shared list views at the newly selected trace.
                SelectedEditor.Activate();
            }
            UpdateBookmarkCommands();
        }

        // Hides the blocks of the unchecked modules, levels and threads, and shows only those that
        // hold one of the filter box's texts (separated by ';').
        private void FilterDisplay()
        {
            // Skips work while an editor refills the lists, since the refill checks rows and would
            // otherwise run a filter for each of them.
            if (SelectedEditor == null || TraceFileEditor.IsActivateRunning)
            {
                return;
            }

            // Passes the unchecked values of each list and the filter box split on ';', so
            // "error;timeout" gives the two terms "error" and "timeout".
            SelectedEditor.FilterDisplay(
                UncheckedItems(lvModules, item => ((ModuleInfo)item.Tag).Module),
                UncheckedItems(lvLevels, item => ((LevelInfo)item.Tag).Level),
                UncheckedItems(lvThreads, item => ((ThreadInfo)item.Tag).ThreadId),
                tbFilter.Text.Split(';').ToList());
            UpdateBookmarkCommands();
        }

        private static HashSet<string> UncheckedItems(ListView listView, Func<ListViewItem, string> key)
        {
            // key picks from a row's Tag the string the filter compares, such as a module name or
            // a thread id.
            return new HashSet<string>(listView.Items.Cast<ListViewItem>().Where(item => !item.Checked).Select(key));
        }

        private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Shared by the lists: any check change filters the text again.
            FilterDisplay();
        }

        private void tbFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Filters only on Enter, not on every keystroke.
            if (e.KeyCode == Keys.Enter)
            {
                FilterDisplay();
            }
        }

        private void lvModules_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The editor sorts its own TraceFile list and refills this view, so the order belongs
            // to the selected trace.
            if (SelectedEditor != null)
            {
                SelectedEditor.SortModules(lvModules, e.Column);
            }
        }

        private void lvLevels_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (SelectedEditor != null)
            {
                SelectedEditor.SortLevels(lvLevels, e.Column);
            }
        }

        private void lvThreads_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (SelectedEditor != null)
            {
                SelectedEditor.SortThreadInfos(lvThreads, e.Column);
            }
        }

        private void lvBookmarks_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (SelectedEditor != null)
            {
                SelectedEditor.SortBookmarks(lvBookmarks, e.Column);
            }
        }

        // A bookmark leads to its block, a module, level or thread to its first block.
        private void listView_ItemActivate(object sender, EventArgs e)
        {
            // The list that raised the event is the sender; its first selected row's Tag is used
            // as the item to find.
            var listView = (ListView)sender;
            if (SelectedEditor != null && listView.SelectedItems.Count > 0)
            {
                SelectedEditor.GoToSmartBookmark((TraceInfoItem)listView.SelectedItems[0].Tag);
            }
        }

        private void showFunctionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copied from the menu check; only the selected editor refreshes now, and other
            // editors pick it up when Activate runs for their tab.
            ShowFunctions = showFunctionsToolStripMenuItem.Checked;
            if (SelectedEditor != null)
            {
                SelectedEditor.RefreshSmartBookmarks();
            }
        }

        private void smartBookmarksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saved at once, and it shows or hides the panel that holds the bookmark list.
            Config.SmartBookmarksVisible.Value = smartBookmarksToolStripMenuItem.Checked;
            splitContainer2.Panel2Collapsed = !smartBookmarksToolStripMenuItem.Checked;
        }

        private void whitespaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Config.WhitespaceVisible.Value = whitespaceToolStripMenuItem.Checked;
            // Applies to every open editor, not just the selected one.
            foreach (var editor in Editors)
            {
                editor.RefreshWhitespaceVisibility(whitespaceToolStripMenuItem.Checked);
            }
        }

        private void endOfLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saved at once and applied to every open editor.
            Config.EolVisible.Value = endOfLineToolStripMenuItem.Checked;
            foreach (var editor in Editors)
            {
                editor.Scintilla.ViewEol = endOfLineToolStripMenuItem.Checked;
            }
        }

        private void FillSearchHistory()
        {
            // Rebuilds the drop-down from the history each time, so it shows the history's current
            // order.
            cbSearch.Items.Clear();
            cbSearch.Items.AddRange(SearchHistory.Items.ToArray());
        }

        // Each search puts its text at the head of the history first.
        private void Find(bool forward)
        {
            // An empty box returns before anything is added to the history.
            var text = cbSearch.Text;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            SearchHistory.AddExpression(text);
            FillSearchHistory();
            // Restores the typed text after the refill, so the box keeps showing what was
            // searched.
            cbSearch.Text = text;

            // The history is updated even when no tab is open; only the search needs an editor.
            var flags = cbMatchCase.Checked ? SearchFlags.MatchCase : SearchFlags.None;
            if (SelectedEditor != null)
            {
                if (forward)
                {
                    SelectedEditor.FindNext(text, flags);
                }
                else
                {
                    SelectedEditor.FindPrevious(text, flags);
                }
            }
        }

        private void findNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Find(true);
        }

        private void findPreviousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Find(false);
        }

        // Next, Previous and Clear all need a line bookmark in the selected trace.
        private void UpdateBookmarkCommands()
        {
            // Disables all three commands when no tab is selected or when the selected trace has
            // no line bookmark.
            var hasBookmarks = SelectedEditor != null && SelectedEditor.HasBookmarks;
            nextBookmarkToolStripMenuItem.Enabled = hasBookmarks;
            previousBookmarkToolStripMenuItem.Enabled = hasBookmarks;
            clearAllBookmarksToolStripMenuItem.Enabled = hasBookmarks;
        }

        private void toggleBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedEditor != null)
            {
                // Toggles the caret line's bookmark and then updates the commands that depend on
                // bookmarks existing.
                SelectedEditor.ToggleBookmark();
            }
            UpdateBookmarkCommands();
        }

        private void nextBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Relies on UpdateBookmarkCommands having disabled this command when no editor is
            // selected.
            SelectedEditor.GoToNextBookmark();
        }

        private void previousBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectedEditor.GoToPreviousBookmark();
        }

        private void clearAllBookmarksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After the marks are cleared, the commands go disabled again.
            SelectedEditor.ClearAllBookmarks();
            UpdateBookmarkCommands();
        }

        private void saveSessionOnCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saved at once; it is read only when the form closes.
            Config.SaveSessionOnClose.Value = saveSessionOnCloseToolStripMenuItem.Checked;
        }

        private void reloadLastTracesOnStartupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saved at once; it is read only by the constructor at the next start.
            Config.ReloadLastTracesOnStartup.Value = reloadLastTracesOnStartupToolStripMenuItem.Checked;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Config.SaveSessionOnClose.Value)
            {
                // Stores the path of each open tab in tab order, joined by '|'; with no tabs open
                // this stores an empty string.
                Config.LastSessionString.Value = string.Join("|", Editors.Select(editor => editor.Filename));
            }
        }

        // One line a thread description, with the number of threads that have it.
        internal string ThreadSummary()
        {
            // The summary groups threads by the Description of a DetailedThreadInfo built from
            // each thread's name; the search is linear, so each thread is compared with every
            // entry kept so far.
            var summary = new List<DetailedThreadInfo>();
            foreach (var ti in SelectedEditor.TraceFile.ThreadInfos)
            {
                var info = new DetailedThreadInfo(ti.ThreadName);
                var same = summary.FirstOrDefault(d => d.Description == info.Description);
                if (same != null)
                {
                    // Percentage serves as the counter: it goes up once for each later thread
                    // whose description matches an entry already kept.
                    same.Percentage++;
                }
                else
                {
                    summary.Add(info);
                }
            }

            // Gives one line per description in first-seen order, as "description: count".
            return string.Join(Environment.NewLine, summary.Select(d => d.Description + ": " + d.Percentage));
        }

        private void threadSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ThreadSummary reads SelectedEditor without a null check, so the call is made only
            // when a tab is selected.
            if (SelectedEditor != null)
            {
                MessageBox.Show(this, ThreadSummary(), "Thread summary");
            }
        }
    }
}
