/*
 * Tests for TraceFile. Each test writes its trace lines to a new temporary file with
 * TraceFiles.Write, builds a TraceFile from that path, and checks the blocks, counts, smart
 * bookmarks, filtered text or line lookups it produces. Header builds bracketed header lines in
 * one fixed format. Bookmarks turns the bookmarks into plain strings that can be compared as an
 * ordered array. No test depends on another, because each one reads only the file it wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ptrace;
using Xunit;

namespace ptraced.Tests
{
    public class TraceFileTests
    {
        private static string Header(string time, string thread, string level, string module)
        {
            return string.Format("[07.03.2020 10:11:{0} {1} 345 {2} {3}]", time, thread, level, module);
        }

        /// <summary>
        /// The strings keep the order of SmartBookmarks, so comparing arrays checks the bookmark
        /// order as well as the content.
        /// </summary>
        private static string[] Bookmarks(TraceFile traceFile)
        {
            return traceFile.SmartBookmarks.Select(sm => sm.SmartBookmarkType + " " + sm.Text).ToArray();
        }

        [Fact]
        public void VelneRexTraceIsSplitIntoBlocksAndCounted()
        {
            var traceFile = new TraceFile(TraceFiles.Write("client.log",
                "leading line",
                Header("12.100", "12", "INFO", "core"),
                "IThreadProc(<Worker>)",
                Header("12.200", "13", "PYTHON", "script"),
                "Traceback (most recent call last):",
                "  File \"x.py\", line 1",
                Header("12.250", "13", "PYTHON", "script"),
                "ValueError: bad",
                Header("12.300", "12", "WARNING", "core"),
                "body"));

            // Line indexes are 0 "leading line", 1 and 3 headers, 6 the PYTHON header, 8 a header
            // and 9 "body". The leading line before any header forms a block of its own (0-0). The
            // header at 6 does not start a block, because the traceback continues through the
            // ValueError line, giving 3-7.
            Assert.Equal(new[] { "0-0", "1-2", "3-7", "8-9" },
                traceFile.BlockInfos.Select(bi => bi.IndexOfFirstLineInBlock + "-" + bi.IndexOfLastLineInBlock));
            Assert.Equal(new DateTime(2020, 3, 7, 10, 11, 12, 100), traceFile.BlockInfos[1].Timestamp);

            // the traceback stays in its block, which becomes an ERROR block
            Assert.Equal("ERROR", traceFile.BlockInfos[2].Level);
            // The header that opens the merged traceback block has its PYTHON level rewritten to
            // ERROR.
            Assert.StartsWith("[07.03.2020 10:11:12.200 13 345 ERROR script", traceFile.Lines[3]);
            // The absorbed second header is replaced by a separator line.
            Assert.Equal("  ---", traceFile.Lines[6]);
            // The bookmark text is the final exception line of the traceback, not its first line.
            Assert.Equal(new[] { "GenericFailure ValueError: bad" }, Bookmarks(traceFile));

            // Percentages count all four blocks, including the headerless leading one, so a single
            // block is 25 and two blocks are 50. The leading block adds no level entry.
            Assert.Equal(new[] { "ERROR 1 25", "INFO 1 25", "WARNING 1 25" },
                traceFile.LevelInfos.OrderBy(li => li.Level).Select(li => li.Level + " " + li.NumberOfMatchingBlocks + " " + li.Percent));
            Assert.Equal(new[] { "core 2 50", "script 1 25" },
                traceFile.ModuleInfos.OrderBy(mi => mi.Module).Select(mi => mi.Module + " " + mi.NumberOfMatchingBlocks + " " + mi.Percent));
            // Thread 12 takes its name from inside the angle brackets of IThreadProc(<Worker>).
            // Thread 13 has no such line, so its name is the first body line of its first block.
            Assert.Equal(new[] { "12 Worker 2", "13 Traceback (most recent call last): 1" },
                traceFile.ThreadInfos.OrderBy(ti => ti.ThreadId).Select(ti => ti.ThreadId + " " + ti.ThreadName + " " + ti.NumberOfMatchingBlocks));

            // a trace still being written may end on the header of a new thread: it is counted without a name
            var tail = new TraceFile(TraceFiles.Write("tail.log",
                Header("12.100", "12", "INFO", "core"),
                "IThreadProc(<Worker>)",
                Header("12.200", "13", "INFO", "core")));
            // Thread 13's only block is a bare header, so its name is empty and the joined string
            // ends with a space.
            Assert.Equal(new[] { "12 Worker", "13 " }, tail.ThreadInfos.OrderBy(ti => ti.ThreadId).Select(ti => ti.ThreadId + " " + ti.ThreadName));
        }

        [Fact]
        public void VelneRexSmartBookmarks()
        {
            var traceFile = new TraceFile(TraceFiles.Write("server.log",
                Header("00.001", "1", "SERVER_API_BEGIN", "api"),
                "OpenAccount(",
                "  hAccount = 0x00000000",
                "  name = '(null)'",
                Header("00.002", "1", "SERVER_API_END", "api"),
                "OpenAccount() returns S_OK",
                Header("00.003", "1", "SERVER_API_END", "api"),
                "CloseAccount() returns VELNEREX_E_ACCOUNT_CLOSED",
                Header("00.004", "1", "SERVER_API_BEGIN", "soap"),
                "BEGIN DISPATCH SOAP REQUEST",
                "CALL: ['pllapi.Deposit', 1]",
                Header("00.005", "1", "SERVER_API_END", "soap"),
                "END DISPATCH SOAP REQUEST",
                "CALL: ['pllapi.Deposit', 1]",
                "RESULT: 522",
                Header("00.006", "1", "SERVER_API_END", "soap"),
                "END DISPATCH SOAP REQUEST",
                "CALL: ['pllapi.Deposit', 1]",
                "RESULT: 700",
                Header("00.007", "2", "INFO", "notify"),
                "NOTIFICATION::SEND()",
                "  event [NOTIFICATION_CARD_INSERTED]",
                "  tag [PMTID_42]",
                "  Param0: 12",
                "  Param1: (null)",
                Header("00.008", "2", "INFO", "trx"),
                "Transaction at the VelneRex Server:",
                "  Type = 0x01 (Cash)",
                "  WithdrawalAmount = 20.00",
                Header("00.009", "3", "INFO", "client"),
                ">> NOTIFICATION_DOOR_OPEN x strDescription=front;",
                Header("00.010", "3", "INFO", "client"),
                "BEGIN MENUFUNCTION Settings",
                Header("00.011", "3", "INFO", "client"),
                "END MENUFUNCTION Settings",
                Header("00.012", "3", "INFO", "client"),
                "BEGIN PHLA_Open(1)",
                Header("00.013", "3", "INFO", "client"),
                "END PHLA_Open(1) with P_ERR",
                Header("00.014", "3", "INFO", "client"),
                "BUTTON CLICKED: OK",
                Header("00.015", "3", "ERROR", "client"),
                "EXCEPTION CAUGHT: boom",
                Header("00.016", "3", "INFO", "client"),
                "BEGIN PLLAPI_DLL.CALLBACK: a,b,Evt",
                Header("00.017", "4", "INFO", "pakt"),
                "call PAKTAPI_IssueRequest BEGIN",
                "  CallID = GetStatus(3)",
                Header("00.018", "4", "INFO", "pakt"),
                "call PAKTAPI_IssueRequest END",
                "  CallID = GetStatus(3)",
                Header("00.019", "4", "INFO", "rest"),
                "rest_dispatcher called for '/pllapi/GetNextEvent'",
                Header("00.020", "4", "INFO", "rest"),
                "decode proper-result: OK, /pllapi/Status",
                Header("00.021", "4", "INFO", "rest"),
                "decode proper-result: {'result': 'FAILED'}, /pllapi/Pay"));

            // The expected bookmarks show several rewrites. 0x00000000 becomes 0 and '(null)'
            // becomes NULL. S_OK is a success, while any other return code is a failure carrying
            // that code. The SOAP RESULT values decide failure or success. NOTIFICATION_, PMTID_
            // and PHLA_ prefixes are stripped. The (null) Param1 is dropped. The callback takes
            // its last comma field, and GetStatus loses its "(3)".
            Assert.Equal(new[]
            {
                "MethodCall > OpenAccount: 0, NULL",
                "SuccessfullMethodReturn < OpenAccount",
                "FailedMethodReturn < CloseAccount: VELNEREX_E_ACCOUNT_CLOSED",
                "BeginRequest >> Deposit",
                "EndRequestWithFailure << Deposit: VELNEREX_E_ACCOUNT_CLOSED",
                "EndRequestSuccessfully << Deposit",
                "Event - CARD_INSERTED 42: 12",
                "TransactionRequest Cash 20.00",
                "Event - DOOR_OPEN front",
                "MethodCall > Settings",
                "SuccessfullMethodReturn < Settings",
                "MethodCall > Open(1)",
                "FailedMethodReturn < Open(1) with P_ERR",
                "ButtonClicked BUTTON CLICKED: OK",
                "GenericFailure EXCEPTION CAUGHT: boom",
                "Event - Evt",
                "BeginRequest BEGIN GetStatus",
                "EndRequestSuccessfully END GetStatus",
                "BeginRequest > /pllapi/GetNextEvent",
                "EndRequestSuccessfully < /pllapi/Status",
                "EndRequestWithFailure < /pllapi/Pay",
            }, Bookmarks(traceFile));

            // each bookmark's id string stands in its block's header
            Assert.All(traceFile.SmartBookmarks, sm => Assert.Contains(sm.IdString, traceFile.Lines[sm.BlockReference.IndexOfFirstLineInBlock]));
        }

        [Fact]
        public void NG1ServerTrace()
        {
            var traceFile = new TraceFile(TraceFiles.Write("ng1_server.log",
                "started",
                "[2020-03-07 10:11:10,100 DEBUG core 99 7 main]",
                "- BEGIN DISPATCH /foo: args",
                "[2020-03-07 10:11:11,100 WARN db x y]",
                "------> sync_write account",
                "[2020-03-07 10:11:12,100 ERROR 12 mod:x]",
                "EXCEPTION CAUGHT: boom",
                "[2020-03-07 10:11:12,200 INFO 12 mod:x]",
                "END DISPATCH /bar: done",
                "  {'result': 'ERROR_DENIED'}",
                "[2020-03-07 10:11:13,123 INFO 12 mod:x]",
                "END DISPATCH /foo: done",
                "  'result': 'OK'"));

            // Headers use ISO dates with comma milliseconds, and the "started" line again forms
            // its own 0-0 block.
            Assert.Equal(new[] { "0-0", "1-2", "3-4", "5-6", "7-9", "10-12" },
                traceFile.BlockInfos.Select(bi => bi.IndexOfFirstLineInBlock + "-" + bi.IndexOfLastLineInBlock));
            Assert.Equal(new DateTime(2020, 3, 7, 10, 11, 13, 123), traceFile.BlockInfos[5].Timestamp);
            // "99 7 main" gives thread 7 named main, and "db x y" gives the thread id "???".
            // Ordinal order puts "12" before "7" before "???", because '1' < '7' < '?' in code
            // values.
            Assert.Equal(new[] { "12", "7", "???" }, traceFile.ThreadInfos.Select(ti => ti.ThreadId).OrderBy(id => id, StringComparer.Ordinal));
            Assert.Equal("main", traceFile.ThreadInfos.Single(ti => ti.ThreadId == "7").ThreadName);
            // A module written as "mod:x" is cut at the colon.
            Assert.Equal(new[] { "core", "db", "mod" }, traceFile.ModuleInfos.Select(mi => mi.Module).OrderBy(m => m));

            // Each body line decides its bookmark. "- BEGIN DISPATCH" is a call, and a "------>"
            // line is an event named by its last word. An END DISPATCH is a success when its
            // result is 'OK', and otherwise a failure with the result value.
            Assert.Equal(new[]
            {
                "MethodCall > /foo",
                "Event - account",
                "GenericFailure EXCEPTION CAUGHT: boom",
                "FailedMethodReturn < /bar: ERROR_DENIED",
                "SuccessfullMethodReturn < /foo",
            }, Bookmarks(traceFile));
            // CompleteText holds the block's body lines without the header, each followed by
            // Environment.NewLine.
            Assert.Equal("END DISPATCH /foo: done" + Environment.NewLine + "  'result': 'OK'" + Environment.NewLine,
                traceFile.SmartBookmarks.Last().CompleteText);

            // a trace still being written may end on a header: that block gets no bookmark, the others keep theirs
            var tail = new TraceFile(TraceFiles.Write("ng1_tail.log",
                "[2020-03-07 10:11:12,100 INFO 12 Dispatcher:run]",
                "- BEGIN DISPATCH /OpenAccount: {'id': 1}",
                "[2020-03-07 10:11:12,400 ERROR 14 Db:check]",
                "EXCEPTION CAUGHT: database gone",
                "[2020-03-07 10:11:12,500 INFO 12 Dispatcher:run]"));
            // The trailing bare header still counts as a block, even though it yields no bookmark.
            Assert.Equal(3, tail.BlockInfos.Count);
            Assert.Equal(new[] { "MethodCall > /OpenAccount", "GenericFailure EXCEPTION CAUGHT: database gone" }, Bookmarks(tail));
        }

        [Fact]
        public void ArgoNetBridgeTrace()
        {
            var traceFile = new TraceFile(TraceFiles.Write("bridge.nbg",
                "preamble",
                "00001234 10:00:00 17 Start of run",
                "  detail",
                "0000130 10:00:01 17 not a header line",
                "00001300 10:00:01 17 Next entry",
                "  more"));

            // "0000130" has seven digits, so that line is not a header and stays in the first
            // block. The preamble before the first header belongs to no block in this format,
            // unlike the .log traces above.
            Assert.Equal(new[] { "1-3", "4-5" },
                traceFile.BlockInfos.Select(bi => bi.IndexOfFirstLineInBlock + "-" + bi.IndexOfLastLineInBlock));
            // The header text starts after "00001234 10:00:00 17 ", which is 8+1+8+1+2+1 = 21
            // characters.
            Assert.Equal(21, traceFile.BlockInfos[0].IndexOfFirstHeaderChar);
            // This format yields neither thread entries nor bookmarks.
            Assert.Empty(traceFile.ThreadInfos);
            Assert.Empty(traceFile.SmartBookmarks);
        }

        [Fact]
        public void ApplyFilterHidesBlocks()
        {
            var traceFile = new TraceFile(TraceFiles.Write("filter.log",
                Header("00.001", "1", "INFO", "core"),
                "alpha text",
                Header("00.002", "2", "DEBUG", "net"),
                "Beta text",
                Header("00.003", "3", "INFO", "db"),
                "gamma text"));
            var none = new HashSet<string>();
            // Keeps only the body lines, which all contain "text", and returns their first words,
            // so the result names the blocks that stayed visible.
            Func<string, string> show = text => string.Join(" ", text.Split('\n').Where(l => l.Contains("text")).Select(l => l.Split(' ')[0]));

            // UnfilteredText is every line followed by a newline, the last one included.
            Assert.Equal(string.Join(Environment.NewLine, traceFile.Lines) + Environment.NewLine, traceFile.UnfilteredText);
            // The three sets list modules, levels and threads to hide, so empty sets hide nothing.
            Assert.Equal("alpha Beta gamma", show(traceFile.ApplyFilter(none, none, none, new List<string>())));
            Assert.Equal("Beta gamma", show(traceFile.ApplyFilter(new HashSet<string> { "core" }, none, none, new List<string>())));
            // Hiding INFO removes both INFO blocks, whatever their modules.
            Assert.Equal("Beta", show(traceFile.ApplyFilter(none, new HashSet<string> { "INFO" }, none, new List<string>())));
            Assert.Equal("alpha gamma", show(traceFile.ApplyFilter(none, none, new HashSet<string> { "2" }, new List<string>())));

            // free-form filters: case-insensitive, a block shows when any of them matches, empty ones are ignored
            Assert.Equal("Beta", show(traceFile.ApplyFilter(none, none, none, new List<string> { "BETA", "" })));
            Assert.Equal("alpha Beta", show(traceFile.ApplyFilter(none, none, none, new List<string> { "beta", "ALPHA" })));
            // The thread set still hides thread 2's block, even though "beta" matches it.
            Assert.Equal("alpha", show(traceFile.ApplyFilter(none, none, new HashSet<string> { "2" }, new List<string> { "beta", "alpha" })));
        }

        [Fact]
        public void LinesLeadToBlocksAndBookmarks()
        {
            var traceFile = new TraceFile(TraceFiles.Write("lookup.log",
                "leading",
                Header("00.001", "1", "INFO", "core"),
                "EXCEPTION CAUGHT: first",
                Header("00.002", "1", "INFO", "core"),
                "plain",
                "more",
                Header("00.003", "1", "INFO", "core"),
                "EXCEPTION CAUGHT: last"));

            Assert.Same(traceFile.BlockInfos[2], traceFile.GetBlockFromLine(5));
            // Index 8 is past the last line, so no block is found.
            Assert.Null(traceFile.GetBlockFromLine(8));
            Assert.Equal("EXCEPTION CAUGHT: last", traceFile.GetSmartBookmarkFromLine(7).Text);
            // The lookup goes through the line's block, and block 3-5 has no bookmark yet.
            Assert.Null(traceFile.GetSmartBookmarkFromLine(4));

            var block = traceFile.GetBlockFromLine(4);
            // A user-defined bookmark is added to the bookmark-free block 3-5.
            var inserted = traceFile.InsertSmartBookmark(block, SmartBookmarkType.UserDefined, "mine");

            // The new bookmark takes its place by block position, between the two existing ones,
            // not at the end.
            Assert.Equal(new[] { "EXCEPTION CAUGHT: first", "mine", "EXCEPTION CAUGHT: last" }, traceFile.SmartBookmarks.Select(sm => sm.Text));
            // Its id string is written into the block's header, just before the closing bracket.
            Assert.EndsWith(" " + inserted.IdString + "]", traceFile.Lines[3]);
            Assert.Equal("plain" + Environment.NewLine + "more" + Environment.NewLine, inserted.CompleteText);
            // After the insert, the same line lookup that returned null before now returns the new
            // bookmark.
            Assert.Same(inserted, traceFile.GetSmartBookmarkFromLine(5));
        }
    }
}
