/*
 * Splits a trace into blocks that each start at a bracketed header line, then labels blocks with
 * smart bookmarks. ParseLines walks TraceFile.Lines, passes each line to DecodeHeaderLine and adds
 * each decoded TraceFileBlockInfo, with its line range, to TraceFile.BlockInfos.
 * ParseSmartBookmarks then reads those blocks, tests the line right after each header against
 * fixed prefixes and hands it to one SB_ helper, which builds a label and calls AddSmartBookmark.
 * The bookmark pass only sees blocks already in BlockInfos, so ParseLines has to run before it.
 */
using System;

namespace ptrace
{
    namespace Parsers
    {
        public class NG1_Server_Parser : SpecializedParser
        {
			#region fields

			public const string DATE_INDEX = "Date";
			public const string TIME_INDEX = "Time";
			public const string LEVEL_INDEX = "Level";
			public const string MODULE_INDEX = "Module";
			public const string THREAD_INDEX = "Thread";
			public const string PROCESS_INDEX = "Process";
			public const string THREAD_NAME_INDEX = "ThreadName";

			#endregion


			#region initialization

			/// <summary>
			/// Constructor.
			/// </summary>
			public NG1_Server_Parser(TraceFile traceFile)
				: base(traceFile)
            {
            }

			#endregion



			#region override

			/// <summary>
			/// The line after the header decides the bookmark type. A header on the very last line
			/// of the file has no line after it, so that block gets no bookmark.
			/// </summary>
			public override void ParseSmartBookmarks()
			{
				// The prefixes are tested in order and at most one helper runs per block; a line
				// matching none of them gets no bookmark.
				foreach (TraceFileBlockInfo bi in this.TraceFile.BlockInfos)
				{
					string firstLineInBlock;
					try
					{
						firstLineInBlock = this.TraceFile.Lines[bi.IndexOfFirstLineInBlock + 1];
					}
					catch (ArgumentOutOfRangeException)
					{
						// a header on the last line has no following line
						continue;
					}

					if (firstLineInBlock.StartsWith("END DISPATCH /"))
					{
						SB_AddMethodReturn(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("- BEGIN DISPATCH /"))
					{
						SB_AddMethodCall(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("------> sync_write "))
					{
						SB_AddEvent(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("EXCEPTION CAUGHT"))
					{
						SB_AddGenericFailure(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("SANITY CHECK OF DATABASE MODEL FAILED"))
					{
						SB_AddGenericFailure(firstLineInBlock, bi);
					}
				}
			}


			private void SB_AddGenericFailure(string firstLine, TraceFileBlockInfo blockInfo)
			{
				AddSmartBookmark(blockInfo, SmartBookmarkType.GenericFailure, firstLine);
			}


			/// <summary>
			/// Uses the third space-separated word, so "------&gt; sync_write foo bar" gives "foo".
			/// If the try block throws, the fallback takes the first block line holding 'name': '
			/// past index 0 and uses the text between that 9-character marker and the next quote;
			/// if no line matches, no bookmark is added.
			/// </summary>
			private void SB_AddEvent(string firstLine, TraceFileBlockInfo blockInfo)
			{
				try
				{
					string[] tokens = firstLine.Split(' ');
					AddSmartBookmark(blockInfo, SmartBookmarkType.Event, tokens[2]);
				}
				catch (Exception)
				{
					for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
					{
						string line = this.TraceFile.Lines[indexOfCurrentLine];
						int k = line.IndexOf("'name': '");
						if (k > 0)
						{
							string t1 = line.Substring(k + 9);
							k = t1.IndexOf("'");
							if (k > 0)
							{
								string t2 = t1.Substring(0, k);
								AddSmartBookmark(blockInfo, SmartBookmarkType.Event, t2);
								break;
							}
						}
					}
				}
			}


			/// <summary>
			/// The name runs from index 17, the '/' after "- BEGIN DISPATCH ", to the first colon:
			/// in "- BEGIN DISPATCH /Get: x" the colon is at 21, so Substring(17, 4) gives "/Get".
			/// A first colon at or before index 17 adds no bookmark.
			/// </summary>
			private void SB_AddMethodCall(string firstLine, TraceFileBlockInfo blockInfo)
			{
				int i = firstLine.IndexOf(':');
				if (i > 17)
				{
					string methodName = firstLine.Substring(17, i - 17);
					AddSmartBookmark(blockInfo, SmartBookmarkType.MethodCall, methodName);
				}
			}


			/// <summary>
			/// Slices the name from index 13, the '/' after "END DISPATCH ", the same way. The type
			/// stays FailedMethodReturn unless a block line holds 'result':'OK', which also ends
			/// the scan.
			/// </summary>
			private void SB_AddMethodReturn(string firstLine, TraceFileBlockInfo blockInfo)
			{
				int i = firstLine.IndexOf(':');
				if (i > 13)
				{
					string methodName = firstLine.Substring(13, i - 13);
					SmartBookmarkType t = SmartBookmarkType.FailedMethodReturn;

					for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock + 1; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
					{
						// Spaces are dropped so that 'result': 'OK' and 'result':'OK' both match.
						string line = this.TraceFile.Lines[indexOfCurrentLine].Replace(" ", "");

						if (line.Contains("'result':'OK'"))
						{
							t = SmartBookmarkType.SuccessfullMethodReturn;
							break;
						}

						// After skipping the 10 characters of 'result':' the text up to the next
						// quote, such as ERROR_X, is appended, giving "/Get: ERROR_X"; every such
						// line before an OK appends once more.
						i = line.IndexOf("'result':'ERROR_");
						if (i > 0)
						{
							line = line.Substring(i + 10);
							i = line.IndexOf("'");
							if (i > 0)
							{
								line = line.Substring(0, i);
							}
							methodName = methodName + ": " + line;
						}
					}
					AddSmartBookmark(blockInfo, t, methodName);
				}
			}


			/// <summary>
			/// A block spans from its header line up to the line before the next header. The last
			/// block reaches up to the end of the file.
			/// </summary>
			public override void ParseLines()
			{
				int indexOfCurrentLine = 0;
				TraceFileBlockInfo previousBlockInfo = null;

				foreach (string currentLine in this.TraceFile.Lines)
				{
					TraceFileBlockInfo blockInfoToAdd = DecodeHeaderLine(currentLine, indexOfCurrentLine);
					if (blockInfoToAdd != null)
					{
						if (previousBlockInfo == null)
						{
							if (indexOfCurrentLine > 0)
							{
								previousBlockInfo = new TraceFileBlockInfo(0, blockInfoToAdd.Timestamp, "", "", "", "");
								previousBlockInfo.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
								this.TraceFile.BlockInfos.Add(previousBlockInfo);
							}
						}
						else
						{
							previousBlockInfo.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
						}

						this.TraceFile.BlockInfos.Add(blockInfoToAdd);
						previousBlockInfo = blockInfoToAdd;
					}

					indexOfCurrentLine++;
				}

				// the last block reaches up to the end of the file
				if (previousBlockInfo != null)
				{
					previousBlockInfo.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
				}
			}


			/// <summary>
			/// Reads year-month-day and hour:minute:second,millisecond, so "12:30:05,250" yields
			/// 12, 30, 5 and 250. Wrong token counts, non-numbers or out-of-range parts, on which
			/// the DateTime constructor throws, return false and leave result as it was.
			/// </summary>
			private static bool DecodeDateTime(string date, string time, ref DateTime result)
			{
				try
				{
					string[] dateTokens = date.Split('-');
					if (dateTokens.Length == 3)
					{
						string[] timeTokens = time.Split(':', ',');
						if (timeTokens.Length == 4)
						{
							result = new DateTime
							(
								int.Parse(dateTokens[0]),
								int.Parse(dateTokens[1]),
								int.Parse(dateTokens[2]),
								int.Parse(timeTokens[0]),
								int.Parse(timeTokens[1]),
								int.Parse(timeTokens[2]),
								int.Parse(timeTokens[3])
							);

							return true;
						}
					}
				}
				catch (Exception)
				{ }

				return false;
			}


			private static bool LooksLikeThreadId(string token)
			{
				int i = 0;
				return int.TryParse(token, out i);
			}


			private static bool LooksLikeProcessId(string token)
			{
				int i = 0;
				return int.TryParse(token, out i);
			}

			#endregion


			#region methods

			/// <summary>
			/// A header is a whole bracketed line split on single spaces, so doubled spaces add
			/// empty tokens and shift the count. Five tokens take thread id and name from tokens[3]
			/// and the module from tokens[4] up to its first colon; more than six take them from
			/// tokens[5], tokens[6] and tokens[3]; exactly six give "???" for both thread fields
			/// and module tokens[3].
			/// </summary>
			private TraceFileBlockInfo DecodeHeaderLine(string line, int indexOfCurrentLine)
			{
				if ((line.StartsWith("[")) && (line.EndsWith("]")) && (!line.Equals("[]")))
				{
					string[] tokens = line.Substring(1, line.Length - 2).Split(' ');
					if (tokens.Length >= 5)
					{
						if (tokens.Length == 5)
						{
							DateTime t = DateTime.MinValue;
							if (DecodeDateTime(tokens[0], tokens[1], ref t))
							{
								return new TraceFileBlockInfo(
									indexOfCurrentLine, t, 
									tokens[2], // level
									tokens[3], 
									tokens[3], 
									tokens[4].Split(':')[0]);
							}
						}
						else if (tokens.Length > 6)
						{
							DateTime t = DateTime.MinValue;
							if (DecodeDateTime(tokens[0], tokens[1], ref t))
							{
								return new TraceFileBlockInfo(
									indexOfCurrentLine, t,
									tokens[2], // level
									tokens[5],
									tokens[6],
									tokens[3]);
							}
						}
						else if (tokens.Length >= 4)
						{
							DateTime t = DateTime.MinValue;
							if (DecodeDateTime(tokens[0], tokens[1], ref t))
							{
								return new TraceFileBlockInfo(
									indexOfCurrentLine, t, 
									tokens[2], // level
									"???", "???", tokens[3]);
							}
						}
					}
				}

				// Non-headers, including bracketed lines whose date or time fails to decode, give
				// null.
				return null;
			}

			#endregion
        }
    }
}
