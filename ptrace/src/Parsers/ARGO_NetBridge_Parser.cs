using System;

namespace ptrace.Parsers
{
    /// <summary>
    /// parser for ".nbg" trace files.
    /// 
    /// a header line (the first line of a block) has at least 20 characters and at least four space separated tokens;
    /// the first token is an 8-digit number and the third token is a numeric thread id.
    /// </summary>
    public class ARGO_NetBridge_Parser : SpecializedParser
    {
        /// <summary>
        /// date index
        /// </summary>
        public const string DATE_INDEX = "Date";

        /// <summary>
        /// timne index
        /// </summary>
        public const string TIME_INDEX = "Time";

        /// <summary>
        /// thread index
        /// </summary>
        public const string THREAD_INDEX = "Thread";

        
        /// <summary>
        /// Header lines are recognised only by the rules in DecodeHeaderLine. All other lines are
        /// continuation lines of the preceding block.
        /// </summary>
        public ARGO_NetBridge_Parser(TraceFile traceFile) : base(traceFile)
        {
        }





        /// <summary>
        /// aggregates all the blocks in the log file by examining the lines ...
        /// 
        /// Instead of the very complicated SyslogParserSepcification implementation, we now directly parse the log-file here
        /// which is way simpler (and a lot more efficient).
        /// </summary>
        public override void ParseLines()
        {
            // . . . . . . . . . . . . . . . . . .
            // parse the log-file blocks
            int indexOfCurrentLine = 0;
            // Lines before the first header belong to no block, because only header lines create
            // blocks.
            TraceFileBlockInfo previousBlock = null;

            foreach (var line in TraceFile.Lines)
            {
                TraceFileBlockInfo newBlock = DecodeHeaderLine(line, indexOfCurrentLine);

                if (newBlock != null)
                {
                    if (previousBlock != null)
                    {
                        // updates the current block before the new one is created ...
                        previousBlock.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
                    }

                    TraceFile.BlockInfos.Add(newBlock);
                    previousBlock = newBlock;
                }

                indexOfCurrentLine++;
            }

            // the last block reaches up to the end of the file
            if (previousBlock != null)
            {
                // indexOfCurrentLine equals Lines.Count here, so the last block ends on the last
                // line of the file.
                previousBlock.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
            }
        }



        private static bool LooksLikeThreadId(string token)
        {
            // PID
            int l;
            // Any value int.TryParse accepts counts, including signed values.
            return int.TryParse(token, out l);
        }


        private static bool LooksLikeTimestamp(string token)
        {
            // Exactly 8 characters and parseable as an int. A leading sign is also accepted by
            // TryParse.
            if (token.Length != 8)
                return false;

            // DeltTime (0-2^32)
            int l;
            return int.TryParse(token, out l);
        }


        private TraceFileBlockInfo DecodeHeaderLine(string line, int indexOfCurrentLine)
        {
            // Cheap length check before splitting; lines shorter than 20 characters are never
            // headers.
            if (line.Length < 20)
                return null;

            // Split on single spaces, so consecutive spaces produce empty tokens and shift the
            // token positions.
            string[] tokens = line.Split(' ');

            if (tokens.Length < 4)
                return null;

            if (!LooksLikeTimestamp(tokens[0]) || !LooksLikeThreadId(tokens[2]))
                return null;

            // Level, thread and module are left empty, so these blocks add nothing to the thread,
            // level or module statistics.
            return new TraceFileBlockInfo(
                                            /* block index */ indexOfCurrentLine,
                                            /* timestamp */ DecodeDateTime(tokens[0], tokens[1]),
                                            /* level */ "",
                                            /* thread id */ "",
                                            /* thread name */ "",
                                            /* module name */ ""
                                          )
            {
                IndexOfFirstHeaderChar = line.IndexOf(tokens[3])
            };
        }



        private DateTime DecodeDateTime(string date, string time)
        {
            return DateTime.Now;
        }

    }
}
