namespace ptrace
{
    /// <summary>
    /// this is a base class for thread infos, log-level infos, module infos and smart bookmarks
    /// </summary>
    public class TraceInfoItem
    {
        /// <summary>
        /// the due-to-definition unique identifier string for this object; a basis for identification purposes
        /// </summary>
        public readonly string IdString;

        /// <summary>
        /// sets IdString automatically to a unique and constant value
        /// </summary>
        public TraceInfoItem()
        {
            // Example: the first item created in the process gets "@<1>@". The counter is static,
            // so IDs are unique across all trace files loaded in one run, not per file.
            IdString = string.Format("@<{0}>@",NextUniqueId);
            NextUniqueId++;
        }

        private static int NextUniqueId = 1;
    }
}
