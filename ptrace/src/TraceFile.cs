using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ptrace.Parsers;

namespace ptrace
{
    /// <summary>
    /// models a trace file
    /// </summary>
    public class TraceFile
    {
        /// <summary>
        /// full pathname, can be null or empty in case the log file is not read from disk
        /// </summary>
        public string PathName;


        /// <summary>
        /// the whole log file as it is when it was loaded
        /// </summary>
        public readonly List<string> Lines;        

        /// <summary>
        /// returns the text content to display that is represented by the log file block
        /// </summary>
        public string GetBlockContent(TraceFileBlockInfo bi)
        {
            StringBuilder sb = new StringBuilder();

            int numberOfLines = 0;

            // Takes the lines after the header, up to and including the last line of the block.
            for (int n = bi.IndexOfFirstLineInBlock + 1; n <= bi.IndexOfLastLineInBlock; n++)
            {
                sb.AppendLine(Lines[n]);

                // prevent to long previews, if there are really long blocks ...
                if (++numberOfLines > 20)
                {
                    // Example: a block spanning lines 100..180 reports "... 60 lines cut ...".
                    sb.AppendLine(string.Format("... {0} lines cut ...", bi.IndexOfLastLineInBlock - bi.IndexOfFirstLineInBlock - 20));
                    break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// returns the block that is referenced by line number "line" (maybe null)
        /// </summary>
        public TraceFileBlockInfo GetBlockFromLine(int line)
        {
            // Linear scan over all blocks; the first block whose range covers the line wins. Lines
            // before the first header belong to no block and yield null.
            foreach (var blockInfo in BlockInfos)
            {
                if (line >= blockInfo.IndexOfFirstLineInBlock && line <= blockInfo.IndexOfLastLineInBlock)
                    return blockInfo;
            }

            return null;
        }
        
        
        /// <summary>
        /// returns the smart bookmark referenced by line number "line" (maybe null)
        /// </summary>
        public SmartBookmark GetSmartBookmarkFromLine(int line)
        {
            // Linear scan in list order. The first bookmark whose block covers the line is
            // returned, even if several bookmarks share a block.
            foreach (var bookmark in SmartBookmarks)
            {
                if (line >= bookmark.BlockReference.IndexOfFirstLineInBlock && line <= bookmark.BlockReference.IndexOfLastLineInBlock)
                    return bookmark;
            }

            return null;
        }

        /// <summary>
        /// holds all the parsed information on the log file blocks
        /// </summary>
        public readonly List<TraceFileBlockInfo> BlockInfos = new List<TraceFileBlockInfo>();

        /// <summary>
        /// a list of all smart bookmarks
        /// </summary>
        public readonly List<SmartBookmark> SmartBookmarks = new List<SmartBookmark>();

        /// <summary>
        /// a list of all different thread id's found in the trace file. ThreadInfo captures additional information, too.
        /// </summary>
        public List<ThreadInfo> ThreadInfos = new List<ThreadInfo>();

        /// <summary>
        /// a list of all different levels found in the trace file
        /// </summary>
        public List<LevelInfo> LevelInfos = new List<LevelInfo>();

        /// <summary>
        /// a list of all different modules found in the trace file
        /// </summary>
        public List<ModuleInfo> ModuleInfos = new List<ModuleInfo>();

        /// <summary>
        /// the specialized parser that handles this trace file
        /// </summary>
        private readonly SpecializedParser Parser;


        /// <summary>
        /// reads a new file from pathname
        /// </summary>
        public TraceFile(string pathname)
        {
            this.PathName = pathname;

            // With no path nothing is read or parsed: Lines and all info lists stay empty. An NG1
            // parser is still assigned so Parser is never null.
            if (string.IsNullOrEmpty(pathname))
            {
                this.Lines = new List<string>();
                this.Parser = new NG1_Server_Parser(this);
            }
            else
            {
                // The order matters. Blocks must exist before bookmarks are parsed, and
                // ParseInfoLists relies on BlockInfos and the assigned Parser.
                this.Lines = ReadLines(pathname);
                this.Parser = DetermineSpecializedParser(pathname);
                this.Parser.ParseLines();
                this.Parser.ParseSmartBookmarks();

                ParseInfoLists();
            }
        }

        /// <summary>
        /// adds a smart bookmark (called by subclasses parsing the trace file)
        /// </summary>
        public SmartBookmark InsertSmartBookmark(TraceFileBlockInfo traceFileBlockInfo, SmartBookmarkType smartBookmarkType, string text)
        {
            // create the smart bookmark
            var smartBookmark = new SmartBookmark(traceFileBlockInfo, smartBookmarkType, text, GetBlockContent(traceFileBlockInfo));

            // add it to the list at the right place, at somewhere behind the current "traceFileBlockInfo", in chronological order
            int n = 0;
            // Finds the first bookmark that starts after the end of this block. The new bookmark
            // goes in front of it, which keeps the list in line order when it was already sorted.
            for (n = 0; n < this.SmartBookmarks.Count; n++)
            {
                if (this.SmartBookmarks[n].BlockReference.IndexOfFirstLineInBlock > traceFileBlockInfo.IndexOfLastLineInBlock)
                    break;
            }

            // n equals Count when no later bookmark exists, including when the list is empty.
            if (n < this.SmartBookmarks.Count)
            {
                // insert in chronological order at position "n"
                this.SmartBookmarks.Insert(n, smartBookmark);
            }
            else
            {
                // add it to the back (always happens when the trace file did not yet contain any smart bookmark)
                this.SmartBookmarks.Add(smartBookmark);
            }

            // embed an idenfier into the block
            traceFileBlockInfo.AddIdString(this, smartBookmark.IdString);

            return smartBookmark;
        }        





        #region applying filters to produce a filtered log file



        /// <summary>
        /// returns the unfiltered text contents of the trace file
        /// </summary>
        public string UnfilteredText
        {
            // Rebuilt on every access from Lines, so it includes ID strings that AddIdString has
            // already written into header lines.
            get
            {
                StringBuilder sb = new StringBuilder();

                foreach (var line in Lines)
                {
                    sb.AppendLine(line);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// applies the given filter to compute a text without all the uninteresting blocks ...
        /// </summary>
        public string ApplyFilter(
                HashSet<string> modules,
                HashSet<string> levels, 
                HashSet<string> threads,
                List<string> freeFormTextFilters)
        {
            StringBuilder sb = new StringBuilder();

            List<string> normalizedFreeFormTextFilters = new List<string>();
            // Null or empty filters are dropped. The rest are lower-cased, so the match against
            // lower-cased lines below is case-insensitive.
            foreach (var filter in freeFormTextFilters)
            {
                if (!string.IsNullOrEmpty(filter))
                    normalizedFreeFormTextFilters.Add(filter.ToLower());
            }


            foreach (var blockInfo in BlockInfos)
            {
                bool visible = false;

                // check all the free from filters; first, see whether there is any filter that matches as a substring in any of the block lines
                foreach (var filter in normalizedFreeFormTextFilters)
                {
                    visible = true;

                    // The search covers every line of the block, including the header, so an
                    // embedded "@<n>@" ID string can also be matched.
                    for (int n = blockInfo.IndexOfFirstLineInBlock; n <= blockInfo.IndexOfLastLineInBlock; n++)
                    {
                        if (this.Lines[n].ToLower().Contains(filter))
                        {
                            visible = false;
                            break;
                        }
                    }

                    if (!visible)
                        break;
                }

                // next, reject any block that shall be filterd out because of thread/level/module filters
                if (!visible && !blockInfo.IsInvisibleInFilter(modules, levels, threads))
                {
                    for (int n = blockInfo.IndexOfFirstLineInBlock; n <= blockInfo.IndexOfLastLineInBlock; n++)
                        sb.AppendLine(this.Lines[n]);
                }
            }

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// enriches all block information with information on used threads, used levels and used modules, so that every block knows its set of idenfiers
        /// </summary>
        private void ParseInfoLists()
        {
            // Keyed by raw string, so ids, levels and modules that differ only in case or
            // surrounding spaces are counted separately.
            Dictionary<string, ThreadInfo> threadId2ThreadInfo = new Dictionary<string, ThreadInfo>();
            Dictionary<string, LevelInfo> levels = new Dictionary<string, LevelInfo>();
            Dictionary<string, ModuleInfo> modules = new Dictionary<string, ModuleInfo>();


            for (int nn = 0; nn < BlockInfos.Count; nn++)
            {
                var bi = BlockInfos[nn];

                // Levels
                if (!string.IsNullOrEmpty(bi.Level))
                {
                    LevelInfo li = null;
                    // Only the first block with a given level gets the level's ID string embedded;
                    // later blocks are only counted.
                    if (levels.TryGetValue(bi.Level, out li))
                    {
                        li.NumberOfMatchingBlocks++;
                    }
                    else
                    {
                        li = new LevelInfo(bi.Level);

                        levels[bi.Level] = li;

                        // embed an idenfier into the block
                        bi.AddIdString(this, li.IdString);
                    }
                }

                //Modules
                foreach (var module in bi.Attributes)
                {
                    ModuleInfo mi = null;
                    if (modules.TryGetValue(module, out mi))
                    {
                        mi.NumberOfMatchingBlocks++;
                    }
                    else
                    {
                        mi = new ModuleInfo(module);

                        modules[module] = mi;

                        // embed an idenfier into the block
                        bi.AddIdString(this, mi.IdString);
                    }
                }
                

                // Threads
                if (!string.IsNullOrEmpty(bi.ThreadId))
                {
                    ThreadInfo ti = null;
                    if (threadId2ThreadInfo.TryGetValue(bi.ThreadId, out ti))
                    {
                        // The first non-empty name seen for the thread is kept, and later names do
                        // not overwrite it.
                        if (string.IsNullOrEmpty(ti.ThreadName) && !string.IsNullOrEmpty(bi.ThreadName))
                        {
                            // update missing information
                            ti.ThreadName = bi.ThreadName;
                        }

                        ti.NumberOfMatchingBlocks++;
                    }
                    else
                    {
                        ti = new ThreadInfo(bi.ThreadId, bi.ThreadName);

                        // The parser is only asked when the first block of a thread has no name.
                        // It may still be empty afterwards and be filled in by a later block.
                        if (string.IsNullOrEmpty(ti.ThreadName))
                        {
                            // let the specialized parser see whether it can pick a nice thread name
                            this.Parser.TryToDetermineThreadName(ti, bi);
                        }

                        // The entry is stored after the parser hook, so the hook sees a ThreadInfo
                        // that is not yet registered.
                        threadId2ThreadInfo[bi.ThreadId] = ti;

                        // embed an idenfier into the block
                        bi.AddIdString(this, ti.IdString);
                    }
                }
            }
            

            // percentage distribution
            double blocksPerPercent = BlockInfos.Count / 100.0;

            // ... threads
            ThreadInfos = threadId2ThreadInfo.Values.ToList();
            // Dictionary order is not a defined sort order, so callers sort with the comparers.
            foreach (var ti in ThreadInfos)
            {
                ti.Percent = ti.NumberOfMatchingBlocks / blocksPerPercent;
            }
            
            // ... modules
            ModuleInfos = modules.Values.ToList();
            foreach (var mi in ModuleInfos)
            {
                mi.Percent = mi.NumberOfMatchingBlocks / blocksPerPercent;
            }
            
            // ... levels
            LevelInfos = levels.Values.ToList();
            foreach (var li in LevelInfos)
            {
                li.Percent = li.NumberOfMatchingBlocks / blocksPerPercent;
            }
        }



        private SpecializedParser DetermineSpecializedParser(string pathname)
        {
            // determine the specilized "express parser" that should handle the event bookmarks
            if (Path.GetExtension(pathname).ToLower() == ".nbg")
            {
                return new ARGO_NetBridge_Parser(this);
            }
            else if (Path.GetFileName(pathname).ToLower().Contains("ng1_")
                    || Path.GetFileName(pathname).ToLower().Contains("ab1_"))
            {
                return new NG1_Server_Parser(this);

            }
            else
            {
                return new VelneRex_Parser(this);
            }
        }


        /// <summary>
        /// read lines
        /// </summary>
        private static List<string> ReadLines(string pathname)
        {
            // FileShare.ReadWrite lets the file be opened while another process still has it open
            // for writing. The result is a snapshot, and its last line may be incomplete.
            using (var fs = new FileStream(
                                        pathname,                      // full pathname
                                        FileMode.Open,                 // open the file
                                        FileAccess.Read,               // for reading it
                                        FileShare.ReadWrite            // ... in 'shared mode', i.e. while the SogNG may currently be writing to the log file ...
                                    ))
            using (StreamReader sr = new StreamReader(fs))
            {
                List<string> lines = new List<string>();

                // ReadLine drops the line terminators, so every entry in Lines holds the text of
                // one line only.
                while (!sr.EndOfStream)
                {
                    lines.Add(sr.ReadLine());
                }

                return lines;
            }
        }



    }
}
