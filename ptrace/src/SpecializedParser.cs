namespace ptrace
{
    /// <summary>
    /// One parser per TraceFile. The TraceFile constructor calls ParseLines, then
    /// ParseSmartBookmarks, then builds the info lists, which may call TryToDetermineThreadName.
    /// </summary>
    public abstract class SpecializedParser
    {
        public readonly TraceFile TraceFile;
        public abstract void ParseLines();

        /// <summary>
        /// to be overridden in the derived class, that smart smart bookmarks may be parse afterwards
        /// </summary>
        public virtual void ParseSmartBookmarks()
        {
        }

        /// <summary>
        /// to be overridden in the derived class, for ParseInfoLists to use someone to pick a nice thread name
        /// </summary>
        public virtual void TryToDetermineThreadName(ThreadInfo ti, TraceFileBlockInfo bi)
        {
        }

        /// <summary>
        /// The TraceFile is stored here during the TraceFile constructor, so it is still being
        /// built when this runs.
        /// </summary>
        public SpecializedParser(TraceFile traceFile)
        {
            this.TraceFile = traceFile;
        }

        /// <summary>
        /// adds a smart bookmark (called by subclasses parsing the trace file)
        /// </summary>
        protected void AddSmartBookmark(TraceFileBlockInfo traceFileBlockInfo, SmartBookmarkType smartBookmarkType, string text)
        {
            // create the smart bookmark
            var smartBookmark = new SmartBookmark(traceFileBlockInfo, smartBookmarkType, text, TraceFile.GetBlockContent(traceFileBlockInfo));

            // add it to the list
            TraceFile.SmartBookmarks.Add(smartBookmark);

            // embed an identifier into the block
            traceFileBlockInfo.AddIdString(TraceFile, smartBookmark.IdString);
        }
    }
}
