/*
 * Tallies one module name taken from a block's Attributes, the same way LevelInfo tallies levels.
 * ParseInfoLists counts the matching blocks and sets Percent, and the shared comparer instances
 * sort ascending by name or percent.
 */
using System;
using System.Collections.Generic;

namespace ptrace
{
    public class ModuleInfo : TraceInfoItem
    {
        public int NumberOfMatchingBlocks;
        public double Percent;
        public readonly string Module;
        public ModuleInfo(string module)
        {
            this.Module = module;
            this.NumberOfMatchingBlocks = 1;
            this.Percent = 0.0;
        }

        public static ModuleInfo.CompareByName CompareByNameInstance = new ModuleInfo.CompareByName();

        public class CompareByName : Comparer<ModuleInfo>
        {
            // the object that is used to sort the list
            public override int Compare(ModuleInfo x, ModuleInfo y)
            {
                return x.Module.CompareTo(y.Module);
            }
        }

        public static ModuleInfo.CompareByFrequency CompareByFrequencyInstance = new ModuleInfo.CompareByFrequency();

        public class CompareByFrequency : Comparer<ModuleInfo>
        {
            // the object that is used to sort the list
            public override int Compare(ModuleInfo x, ModuleInfo y)
            {
                // Modules with equal counts compare as 0, so List.Sort may leave them in any
                // order.
                return x.Percent.CompareTo(y.Percent);
            }
        }
    }
}
