/*
 * Drives MainForm the way a user would and checks what it shows. Each test starts with the
 * per-user settings key deleted, opens trace files written by TraceFiles.Write, and then works the
 * form through its menu items, list views, check boxes and text boxes. It checks the lists, the
 * text in the editor of the selected tab, and the settings that RegConfig or a second MainForm
 * reads back. A user action that has no public trigger is raised through the control's protected
 * On... method by reflection. The key is deleted before each form is built, so every test begins
 * from the default settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ptraced.Tests
{
    public class MainFormTests : IDisposable
    {
        private readonly MainForm form;

        /// <summary>
        /// The settings key is deleted before the form is built, so that search history, session,
        /// view options and menu checks left behind by an earlier test are not loaded. With false
        /// as the second argument, a missing key raises no exception.
        /// </summary>
        public MainFormTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\QUAREREX\ptraced", false);
            form = new MainForm();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        // raises a control's event as a user's action would, through its protected On... method
        private static void Raise(object control, string method, EventArgs e)
        {
            // GetMethod looks up the method on the control's runtime type, including protected
            // members. If the name is misspelt, it returns null and the Invoke call throws
            // NullReferenceException.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static string ClientTrace()
        {
            return TraceFiles.Write("client.log",
                "[07.03.2020 10:11:12.100 12 345 INFO core]",
                "IThreadProc(<Worker>)",
                "[07.03.2020 10:11:12.200 13 345 SERVER_API_BEGIN api]",
                "OpenAccount(",
                "[07.03.2020 10:11:12.300 13 345 SERVER_API_END api]",
                "OpenAccount() returns S_OK",
                "[07.03.2020 10:11:12.400 12 345 ERROR core]",
                "EXCEPTION CAUGHT: boom",
                "[07.03.2020 10:11:12.500 13 345 DEBUG net]",
                "alpha text");
        }

        /// <summary>
        /// Each tab page carries its TraceFileEditor in Tag. This getter follows SelectedTab, so
        /// after SelectedIndex changes it returns the newly selected editor.
        /// </summary>
        private TraceFileEditor Editor
        {
            get { return (TraceFileEditor)form.tabControl1.SelectedTab.Tag; }
        }

        private static string[] Texts(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// Opening two files selects the last one, at index 1. The lists show only that file's
        /// modules: "mod" comes from the server header's "mod:x". Going back to tab 0 refills the
        /// lists from the client trace. Thread 12 gets "Worker" from its
        /// IThreadProc(&lt;Worker&gt;) body. Before the functions view is switched on, the bookmark
        /// list holds only the exception line.
        /// </summary>
        [Fact]
        public void OpenedTracesGetTabsAndTheSelectedOneFillsTheLists()
        {
            var server = TraceFiles.Write("ng1_server.log", "[2020-03-07 10:11:12,100 ERROR 12 mod:x]", "EXCEPTION CAUGHT: boom");
            form.OpenTraceFiles(new[] { ClientTrace(), server });

            Assert.Equal(2, form.tabControl1.TabCount);
            Assert.Equal(1, form.tabControl1.SelectedIndex);
            Assert.Equal(new[] { "mod" }, Texts(form.lvModules));
            Assert.StartsWith("[2020-03-07 10:11:12,100 ERROR 12 mod:x", Editor.Scintilla.Text);

            form.tabControl1.SelectedIndex = 0;
            Assert.Equal(new[] { "api", "core", "net" }, Texts(form.lvModules).OrderBy(m => m));
            Assert.Equal(new[] { "12", "13" }, Texts(form.lvThreads).OrderBy(t => t));
            Assert.Equal("Worker", form.lvThreads.Items.Cast<ListViewItem>().Single(item => item.Text == "12").SubItems[2].Text);
            Assert.Equal(new[] { "EXCEPTION CAUGHT: boom" }, form.lvBookmarks.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));
        }

        /// <summary>
        /// The appended block brings the new module "disk". Reload must reread the file from disk,
        /// not reuse the text loaded before.
        /// </summary>
        [Fact]
        public void ReloadRereadsTheSelectedTrace()
        {
            var path = ClientTrace();
            form.OpenTraceFiles(new[] { path });
            File.AppendAllText(path, "[07.03.2020 10:11:12.600 14 345 WARNING disk]" + Environment.NewLine + "disk full" + Environment.NewLine);

            form.reloadToolStripMenuItem.PerformClick();

            Assert.Contains("disk full", Editor.Scintilla.Text);
            Assert.Contains("disk", Texts(form.lvModules));
        }

        /// <summary>
        /// Unchecking ERROR drops the whole ERROR block, header and body, and leaves the INFO
        /// block. The filter "ALPHA;returns" matches either term regardless of case and applies on
        /// Enter. It keeps the SERVER_API_END block through "returns" and the DEBUG block through
        /// "alpha". The header lines are compared without their closing bracket, with anything from
        /// '@' on and its trailing spaces cut off. The final "" is the empty line after the last
        /// newline.
        /// </summary>
        [Fact]
        public void UncheckedItemsAndTheFilterBoxFilterTheText()
        {
            form.OpenTraceFiles(new[] { ClientTrace() });

            form.lvLevels.Items.Cast<ListViewItem>().Single(item => item.Text == "ERROR").Checked = false;
            Assert.DoesNotContain("EXCEPTION CAUGHT", Editor.Scintilla.Text);
            Assert.Contains("IThreadProc", Editor.Scintilla.Text);

            form.tbFilter.Text = "ALPHA;returns";
            Raise(form.tbFilter, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal(new[] { "[07.03.2020 10:11:12.300 13 345 SERVER_API_END api", "OpenAccount() returns S_OK", "[07.03.2020 10:11:12.500 13 345 DEBUG net", "alpha text", "" },
                Editor.Scintilla.Text.Split('\n').Select(line => line.Split('@')[0].TrimEnd(' ')));
        }

        /// <summary>
        /// The first click on column 0 sorts the modules ascending, and a second click on the same
        /// column reverses the order.
        /// </summary>
        [Fact]
        public void ColumnClicksSortAndReverse()
        {
            form.OpenTraceFiles(new[] { ClientTrace() });

            Raise(form.lvModules, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "api", "core", "net" }, Texts(form.lvModules));
            Raise(form.lvModules, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "net", "core", "api" }, Texts(form.lvModules));
        }

        [Fact]
        public void ActivatedItemsLeadToTheirBlocks()
        {
            form.OpenTraceFiles(new[] { ClientTrace() });
            var scintilla = Editor.Scintilla;

            form.lvBookmarks.Items[0].Selected = true;
            Raise(form.lvBookmarks, "OnItemActivate", EventArgs.Empty);
            Assert.Equal(scintilla.Lines[6].Position, scintilla.SelectionStart);
            Assert.Equal(6, Editor.TraceFile.GetBlockFromLine(scintilla.CurrentLine).IndexOfFirstLineInBlock);

            form.lvModules.Items.Cast<ListViewItem>().Single(item => item.Text == "net").Selected = true;
            Raise(form.lvModules, "OnItemActivate", EventArgs.Empty);
            Assert.Equal(scintilla.Lines[8].Position, scintilla.SelectionStart);
        }

        /// <summary>
        /// With functions shown, each SERVER_API_BEGIN and SERVER_API_END pair adds an entry, "&gt;
        /// OpenAccount" in DarkBlue and "&lt; OpenAccount" in DarkGreen, ahead of the red exception
        /// entry. The smart bookmarks item hides the bookmark panel and stores false in the
        /// settings.
        /// </summary>
        [Fact]
        public void ViewMenuShowsFunctionBookmarksAndHidesTheBookmarkList()
        {
            form.OpenTraceFiles(new[] { ClientTrace() });

            form.showFunctionsToolStripMenuItem.PerformClick();
            Assert.True(form.ShowFunctions);
            Assert.Equal(new[] { "> OpenAccount DarkBlue", "< OpenAccount DarkGreen", "EXCEPTION CAUGHT: boom Red" },
                form.lvBookmarks.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text + " " + item.ForeColor.Name));

            form.smartBookmarksToolStripMenuItem.PerformClick();
            Assert.True(form.splitContainer2.Panel2Collapsed);
            Assert.False(form.Config.SmartBookmarksVisible.Value);
        }

        /// <summary>
        /// Find next with an empty box adds nothing to the history. Without match case,
        /// "openaccount" finds "OpenAccount" and selects its 11 characters. The third find wraps
        /// from the second match back to the first, and find previous from the first wraps to the
        /// second. With match case on, there is no match and the selection stays on the first
        /// match. The new form's history lists the newest term first and holds "openaccount" only
        /// once, even though it was searched several times.
        /// </summary>
        [Fact]
        public void SearchFindsNextAndPreviousAndKeepsItsHistory()
        {
            form.OpenTraceFiles(new[] { ClientTrace() });
            var scintilla = Editor.Scintilla;
            int first = scintilla.Text.IndexOf("OpenAccount");
            int second = scintilla.Text.IndexOf("OpenAccount", first + 1);

            form.findNextToolStripMenuItem.PerformClick();
            Assert.Empty(form.cbSearch.Items);

            form.cbSearch.Text = "openaccount";
            form.findNextToolStripMenuItem.PerformClick();
            Assert.Equal(first, scintilla.SelectionStart);
            Assert.Equal(first + 11, scintilla.SelectionEnd);
            form.findNextToolStripMenuItem.PerformClick();
            Assert.Equal(second, scintilla.SelectionStart);
            form.findNextToolStripMenuItem.PerformClick();
            Assert.Equal(first, scintilla.SelectionStart);
            form.findPreviousToolStripMenuItem.PerformClick();
            Assert.Equal(second, scintilla.SelectionStart);
            form.findPreviousToolStripMenuItem.PerformClick();
            Assert.Equal(first, scintilla.SelectionStart);

            form.cbMatchCase.Checked = true;
            form.findNextToolStripMenuItem.PerformClick();
            Assert.Equal(first, scintilla.SelectionStart);

            form.cbSearch.Text = "alpha";
            form.findNextToolStripMenuItem.PerformClick();
            using (var next = new MainForm())
            {
                Assert.Equal(new object[] { "alpha", "openaccount" }, next.cbSearch.Items.Cast<object>());
            }
        }

        [Fact]
        public void LineBookmarksToggleStepAndClear()
        {
            form.OpenTraceFiles(new[] { ClientTrace() });
            var editor = Editor;
            Assert.False(form.nextBookmarkToolStripMenuItem.Enabled);

            form.toggleBookmarkToolStripMenuItem.PerformClick();
            editor.GoToLine(4);
            form.toggleBookmarkToolStripMenuItem.PerformClick();
            Assert.True(form.nextBookmarkToolStripMenuItem.Enabled);
            Assert.True(form.previousBookmarkToolStripMenuItem.Enabled);

            // stepping wraps around both ends of the text
            form.nextBookmarkToolStripMenuItem.PerformClick();
            Assert.Equal(1, editor.CurrentLine);
            form.nextBookmarkToolStripMenuItem.PerformClick();
            Assert.Equal(5, editor.CurrentLine);
            form.previousBookmarkToolStripMenuItem.PerformClick();
            Assert.Equal(1, editor.CurrentLine);

            form.clearAllBookmarksToolStripMenuItem.PerformClick();
            Assert.False(editor.HasBookmarks);
            Assert.False(form.clearAllBookmarksToolStripMenuItem.Enabled);

            editor.GoToLine(editor.NumberOfLines - 1);
            form.toggleBookmarkToolStripMenuItem.PerformClick();
            editor.GoToLine(2);
            form.previousBookmarkToolStripMenuItem.PerformClick();
            Assert.Equal(editor.NumberOfLines, editor.CurrentLine);
        }

        /// <summary>
        /// A single click on each view item must reach every open tab's editor, not just the
        /// selected one, and must be written to the settings that a fresh RegConfig reads.
        /// </summary>
        [Fact]
        public void WhitespaceAndEndOfLineReachTheEditorsAndTheSettings()
        {
            form.OpenTraceFiles(new[] { ClientTrace(), ClientTrace() });

            form.whitespaceToolStripMenuItem.PerformClick();
            form.endOfLineToolStripMenuItem.PerformClick();

            foreach (TabPage page in form.tabControl1.TabPages)
            {
                Assert.Equal(ScintillaNET.WhitespaceMode.VisibleAlways, ((TraceFileEditor)page.Tag).Scintilla.ViewWhitespace);
                Assert.True(((TraceFileEditor)page.Tag).Scintilla.ViewEol);
            }
            Assert.True(new RegConfig().WhitespaceVisible.Value);
            Assert.True(new RegConfig().EolVisible.Value);
        }

        /// <summary>
        /// By default, saving the session on close is checked, and this test turns on reloading at
        /// startup. Closing the form saves both paths. Because one file is deleted afterwards, the
        /// new form's constructor reopens only the file that still exists, with no call to
        /// OpenTraceFiles.
        /// </summary>
        [Fact]
        public void ASessionSavedOnCloseIsReopened()
        {
            var first = ClientTrace();
            var gone = ClientTrace();
            Assert.True(form.saveSessionOnCloseToolStripMenuItem.Checked);
            form.reloadLastTracesOnStartupToolStripMenuItem.PerformClick();
            form.OpenTraceFiles(new[] { first, gone });
            form.Close();
            File.Delete(gone);

            using (var next = new MainForm())
            {
                Assert.Equal(new[] { first }, next.tabControl1.TabPages.Cast<TabPage>().Select(page => ((TraceFileEditor)page.Tag).Filename));
            }
        }

        /// <summary>
        /// Threads 1 and 2 both count under "Worker": one from IThreadProc(&lt;Worker&gt;), the
        /// other from the name in angle brackets in "pool &lt;Worker&gt; 3". Thread 3 has no such
        /// name and counts under its body text, "main loop". Ordinal ordering puts "Worker: 2"
        /// first because 'W' sorts before 'm'.
        /// </summary>
        [Fact]
        public void ThreadSummaryCountsThreadsPerDescription()
        {
            form.OpenTraceFiles(new[] { TraceFiles.Write("threads.log",
                "[07.03.2020 10:11:12.100 1 345 INFO core]",
                "IThreadProc(<Worker>)",
                "[07.03.2020 10:11:12.200 2 345 INFO core]",
                "pool <Worker> 3",
                "[07.03.2020 10:11:12.300 3 345 INFO core]",
                "main loop") });

            Assert.Equal(new[] { "Worker: 2", "main loop: 1" }, form.ThreadSummary().Split(new[] { Environment.NewLine }, StringSplitOptions.None).OrderBy(l => l, StringComparer.Ordinal));
        }
    }
}
