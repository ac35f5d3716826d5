using System;
using System.Collections.Generic;
using System.Linq;

namespace ptrace
{
    /// <summary>
    /// this class keeps information on one single block in a given trace file
    /// </summary>
    public class TraceFileBlockInfo
    {
        /// <summary>
        /// the thread id that has produced this log entry or empty
        /// </summary>
        public readonly string ThreadId;

        /// <summary>
        /// the name of the thread that has produced this log entry or empty
        /// </summary>
        public readonly string ThreadName;

        /// <summary>
        /// the timestamp of log entry or DateTime.Now, whichever is available
        /// </summary>
        public readonly DateTime Timestamp;

        /// <summary>
        /// the log-level or empty (e.g. " INFO ", " DEBUG " or " ERROR ")
        /// </summary>
        public string Level;

        /// <summary>
        /// the index of the first line in the trace file the block is composed of
        /// </summary>
        public readonly int IndexOfFirstLineInBlock;
        /// <summary>
        /// the index of the last line in the trace file the block is composed of
        /// </summary>
        public int IndexOfLastLineInBlock;

        /// <summary>
        /// the number of characters of the first line (the 'header' row) that contains the information in this class
        /// </summary>
        public int IndexOfFirstHeaderChar;

        /// <summary>
        /// the set of tags that are associated with this block (typically none) 
        /// </summary>
        public readonly HashSet<string> Tags = new HashSet<string>();

        /// <summary>
        /// a set of module names that are affected by this blog, typically a set of one string
        /// (but there may be some few log-entries that concern more than one module)
        /// </summary>
        public readonly HashSet<string> Attributes = new HashSet<string>();

        /// <summary>
        /// the constructor, used by the parser subclasses
        /// </summary>
        public TraceFileBlockInfo(int indexOfFirstLineInBlock, DateTime timestamp, string level = "", string threadId = "", string threadName = "", string moduleName = "")
        {
            // Defaults are "" rather than null, so lookups and IsNullOrEmpty checks on these
            // fields work for blocks without level, thread or module.
            this.ThreadId = threadId;
            this.ThreadName = threadName;
            this.Level = level;
            // An empty module name adds nothing, so such a block counts toward no module.
            if (!string.IsNullOrEmpty(moduleName))
                this.Attributes.Add(moduleName);
            this.Timestamp = timestamp;
            this.IndexOfFirstHeaderChar = 0;
            this.IndexOfFirstLineInBlock = indexOfFirstLineInBlock;
            // A new block covers only its header line until the parser extends
            // IndexOfLastLineInBlock.
            this.IndexOfLastLineInBlock = indexOfFirstLineInBlock;
        }

        /// <summary>
        /// Rewrites the header line in TraceFile.Lines in place, so later reads of the line (text,
        /// filters, previews) include the ID string. Example: "... x]" becomes "... x
        /// @&lt;3&gt;@]".
        /// </summary>
        public void AddIdString(TraceFile traceFile, string idString)
        {
            string firstLine = traceFile.Lines[this.IndexOfFirstLineInBlock];

            // Requires the header line to end with "]". Trace.Assert only reports a failure, and
            // the rewrite below then still drops the last character.
            System.Diagnostics.Trace.Assert(firstLine.EndsWith("]"));

            // insert it before last "]"
            firstLine = firstLine.Substring(0, firstLine.Length - 1) + " " + idString + "]";

            // update
            traceFile.Lines[this.IndexOfFirstLineInBlock] = firstLine;
        }

        /// <summary>
        /// whether the block is invisible due to the thread/modules/level filter
        /// </summary>
        public bool IsInvisibleInFilter(
                                            HashSet<string> modules,
                                            HashSet<string> levels,
                                            HashSet<string> threads
                                        )
        {
            // if there is any module that matches the filter, the block shall be invisible!
            foreach (var m in this.Attributes)
            {
                // Any single module of the block found in the set is enough to hide the block.
                if (modules.Contains(m))
                {
                    return true;
                }
            }

            // additional check levels
            if (levels.Contains(this.Level))
            {
                return true;
            }

            // additional check threads
            return threads.Contains(this.ThreadId);
        }



    }
}
