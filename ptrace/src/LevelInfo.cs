/*
 * Tallies one log level found in a trace file. ParseInfoLists creates an instance at the level's
 * first block, raises NumberOfMatchingBlocks for each later block with that level, and then fills
 * Percent. The shared nested comparers sort a list of these ascending by name, percent or count.
 */
using System;
using System.Collections.Generic;

namespace ptrace
{
    public class LevelInfo : TraceInfoItem
    {
        public int NumberOfMatchingBlocks;
        /// <summary>
        /// ParseInfoLists sets this to the count divided by one percent of all blocks; for example,
        /// 5 of 200 blocks gives 5 / 2.0 = 2.5.
        /// </summary>
        public double Percent;
        public readonly string Level;
        public LevelInfo(string level)
        {
            this.Level = level;
            // Starts at 1 because an instance is only created when its first matching block is
            // seen.
            this.NumberOfMatchingBlocks = 1;
            this.Percent = 0.0;
        }

        public static LevelInfo.CompareByName CompareByNameInstance = new LevelInfo.CompareByName();

        public class CompareByName : Comparer<LevelInfo>
        {
            // the object that is used to sort the list
            public override int Compare(LevelInfo x, LevelInfo y)
            {
                return x.Level.CompareTo(y.Level);
            }
        }

        public static LevelInfo.CompareByFrequency CompareByFrequencyInstance = new LevelInfo.CompareByFrequency();
        public class CompareByFrequency : Comparer<LevelInfo>
        {
            // the object that is used to sort the list
            public override int Compare(LevelInfo x, LevelInfo y)
            {
                return x.Percent.CompareTo(y.Percent);
            }
        }

        public static LevelInfo.CompareByCount CompareByCountInstance = new LevelInfo.CompareByCount();
        public class CompareByCount: Comparer<LevelInfo>
        {
            // the object that is used to sort the list
            public override int Compare(LevelInfo x, LevelInfo y)
            {
                return x.NumberOfMatchingBlocks.CompareTo(y.NumberOfMatchingBlocks);
            }
        }
    }
}
