using System;
using System.Collections.Generic;

namespace ptrace
{
    /// <summary>
    /// holds all information on a particular thread in a particular log-file
    /// </summary>
    public class ThreadInfo : TraceInfoItem
    {
        /// <summary>
        /// instances of this type are uniquely identified by this thread id
        /// That is ThreadInfo instances are created by ParseInfoLists for each trace file internally.
        /// </summary>
        public readonly string ThreadId;

        /// <summary>
        /// the name of this thread
        /// </summary>
        public string ThreadName;

        /// <summary>
        /// times this thread occurred on the trace file
        /// </summary>
        public int NumberOfMatchingBlocks;

        /// <summary>
        /// percentage of all blocks that belong to this thread
        /// </summary>
        public double Percent;

        /// <summary>
        /// threadName may be empty; ParseInfoLists may fill it in later from a block or the parser.
        /// </summary>
        public ThreadInfo(string threadId, string threadName)
        {
            this.ThreadId = threadId;
            this.ThreadName = threadName;
            // Starts at 1 because an instance is only created when its first block with this id is
            // found.
            this.NumberOfMatchingBlocks = 1;
            this.Percent = 0.0;
        }

        public static CompareByThreadId CompareByThreadIdInstance = new CompareByThreadId();

        // is used to sort the list *within one trace file* by thread id
        public class CompareByThreadId : Comparer<ThreadInfo>
        {
            // the object that is used to sort the list
            public override int Compare(ThreadInfo x, ThreadInfo y)
            {
                // String comparison, so numeric ids sort as text: "10" comes before "9".
                return x.ThreadId.CompareTo(y.ThreadId);
            }
        }

        public static CompareByFrequency CompareByFrequencyInstance = new CompareByFrequency();
        /// <summary>
        /// Ascending by share; reverse for most-frequent-first.
        /// </summary>
        public class CompareByFrequency : Comparer<ThreadInfo>
        {
            // the object that is used to sort the list
            public override int Compare(ThreadInfo x, ThreadInfo y)
            {
                return x.Percent.CompareTo(y.Percent);
            }
        }

        public static ThreadInfo.CompareByThreadName CompareByThreadNameInstance = new ThreadInfo.CompareByThreadName();
        public class CompareByThreadName : Comparer<ThreadInfo>
        {
            // the object that is used to sort the list
            public override int Compare(ThreadInfo x, ThreadInfo y)
            {
                // A null ThreadName on x throws, because string.CompareTo is called on
                // x.ThreadName.
                return x.ThreadName.CompareTo(y.ThreadName);
            }
        }
    }
}
