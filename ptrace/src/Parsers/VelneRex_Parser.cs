/*
 * Splits a trace into blocks at bracketed header lines and labels blocks with smart bookmarks.
 * ParseLines walks TraceFile.Lines, recognises headers through DecodeHeaderLine and records blocks
 * in TraceFile.BlockInfos; for Python tracebacks it folds the headers inside the traceback into
 * the block before it and rewrites those lines once the scan ends. ParseSmartBookmarks then picks
 * one helper per block from the header's level or the line after the header, and each helper reads
 * that line or later block lines and calls AddSmartBookmark. TryToDetermineThreadName derives a
 * thread name from a block's first line.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;

namespace ptrace
{
    namespace Parsers
    {
        /// <summary>
        /// Parses VelneRex server and client traces. The header gives the level, thread and module,
        /// and the line after it selects the kind of bookmark.
        /// </summary>
        public class VelneRex_Parser : SpecializedParser
        {
			#region fields

			public const string DATE_INDEX = "Date";
			public const string TIME_INDEX = "Time";
			public const string THREAD_INDEX = "Thread";
			public const string PROCESS_INDEX = "Process";
			public const string LEVEL_INDEX = "Level";
			public const string MODULE_INDEX = "Module";
			public const string SERVER_CALL_INDEX = "Server-Call";

			#endregion


			#region initialization

			/// <summary>
			/// Constructor.
			/// </summary>
			public VelneRex_Parser(TraceFile traceFile)
				: base(traceFile)
			{
            }

			#endregion

			#region override

			/// <summary>
			/// Levels SERVER_API_END and SERVER_API_BEGIN are checked before any line prefix, so
			/// such a block only gets a SOAP or server method bookmark; the other prefixes are
			/// tested in order and at most one helper runs per block.
			/// </summary>
			public override void ParseSmartBookmarks()
			{
				foreach (TraceFileBlockInfo bi in this.TraceFile.BlockInfos)
				{
					string firstLineInBlock;
					try
					{
						firstLineInBlock = this.TraceFile.Lines[bi.IndexOfFirstLineInBlock + 1];
					}
					catch (ArgumentOutOfRangeException)
					{
						// ParseLines adds blocks in line order, so a header on the file's last
						// line belongs to the final block and stopping here skips no other block.
						return;
					}

					if (bi.Level == "SERVER_API_END")
					{
						if (firstLineInBlock.StartsWith("END DISPATCH SOAP REQUEST"))
						{
							FAG_SOAP_Request(bi, false);
						}
						else
						{
							SB_AddMethodReturn(firstLineInBlock, bi);
						}
					}
					else if (bi.Level == "SERVER_API_BEGIN")
					{
						if (firstLineInBlock.StartsWith("BEGIN DISPATCH SOAP REQUEST"))
						{
							FAG_SOAP_Request(bi, true);
						}
						else
						{
							SB_AddMethodCall(firstLineInBlock, bi);
						}
					}
					else if (firstLineInBlock.StartsWith("NOTIFICATION::SEND()"))
					{
						SB_AddEvent(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("Transaction at the VelneRex Server:"))
					{
						SB_AddTransactionRequest(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith(">> NOTIFICATION_"))
					{
						PAClient_AddEvent(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("END MENUFUNCTION"))
					{
						PAClient_AddMethodReturn(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("BEGIN MENUFUNCTION"))
					{
						PAClient_AddMethodCall(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("END PHLA_"))
					{
						PHLA_AddMethodReturn(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("BEGIN PHLA_"))
					{
						PHLA_AddMethodCall(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("BUTTON CLICKED:"))
					{
						PAClient_AddButtonClicked(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("EXCEPTION CAUGHT") || firstLineInBlock.StartsWith("*** EXCEPTION"))
					{
						SB_AddGenericFailure(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("Traceback"))
					{
						SB_AddTracebackFailure(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.StartsWith("BEGIN PLLAPI_DLL.CALLBACK:"))
					{
						Touch_Event(firstLineInBlock, bi);
					}
					else if (firstLineInBlock.IndexOf("PAKTAPI_IssueRequest END") > 0)
					{
						PAKTAPI_Request(bi, false);
					}
					else if (firstLineInBlock.IndexOf("PAKTAPI_IssueRequest BEGIN") > 0)
					{
						PAKTAPI_Request(bi, true);
					}
					else if (firstLineInBlock.StartsWith("rest_dispatcher called for '"))
					{
						RestDispatchRequest(bi, true, firstLineInBlock);
					}
					else if (firstLineInBlock.StartsWith("decode proper-result:"))
					{
						RestDispatchRequest(bi, false, firstLineInBlock);
					}
				}
			}


			/// <summary>
			/// Labels the event with everything after the second comma, so "BEGIN
			/// PLLAPI_DLL.CALLBACK: 1,2,Tap" gives "Tap". No bookmark is added when a comma is
			/// missing or the second one directly follows the first.
			/// </summary>
			private void Touch_Event(string firstLine, TraceFileBlockInfo blockInfo)
			{
				int i = firstLine.IndexOf(',');
				if (i > 0)
				{
					firstLine = firstLine.Substring(i + 1);

					i = firstLine.IndexOf(',');
					if (i > 0)
					{
						AddSmartBookmark(blockInfo, SmartBookmarkType.Event, firstLine.Substring(i + 1));
					}
				}
			}


			/// <summary>
			/// Walks the block backwards, from its last line down to the line after the header, and
			/// takes the first line longer than 5 characters that doesn't start with a space; if
			/// there is none, the Traceback line itself becomes the label.
			/// </summary>
			private void SB_AddTracebackFailure(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string failureInfo = firstLine;

				for (int i = blockInfo.IndexOfLastLineInBlock; i >= blockInfo.IndexOfFirstLineInBlock + 1; i--)
				{
					string lineResult = this.TraceFile.Lines[i];

					if ((lineResult.Length > 5) && (!lineResult.StartsWith(" ")))
					{
						failureInfo = lineResult;
						break;
					}
				}

				AddSmartBookmark(blockInfo, SmartBookmarkType.GenericFailure, failureInfo);
			}


			private void SB_AddGenericFailure(string firstLine, TraceFileBlockInfo blockInfo)
			{
				AddSmartBookmark(blockInfo, SmartBookmarkType.GenericFailure, firstLine);
			}


			/// <summary>
			/// A begin line yields the text between its first two single quotes, so
			/// "rest_dispatcher called for '/pllapi/Open' ..." gives "/pllapi/Open". The label gets
			/// "&gt; " for begin and "&lt; " for end, and an empty result adds nothing.
			/// </summary>
			private void RestDispatchRequest(TraceFileBlockInfo blockInfo, bool isBegin, string firstLine)
			{
				string requestInfo = "";
				SmartBookmarkType t = SmartBookmarkType.BeginRequest;

				if (isBegin)
				{
					requestInfo = firstLine.Split('\'')[1];
				}
				else
				{
					// An end line is labelled from its last ", /" onwards, starting at the slash,
					// and counts as a failure unless a success test below passes.
					int i = firstLine.LastIndexOf(", /");
					if (i > 0)
					{
						requestInfo = firstLine.Substring(i + 2).Trim();
						t = SmartBookmarkType.EndRequestWithFailure;

						bool foundSomeInfo = false;
						// The text after "'name': " is cut at single quotes: from "'name': 'CARD'"
						// Substring(i + 6) is ": 'CARD'...", whose second part is "CARD".
						if (requestInfo.Equals("/pllapi/GetNextEvent"))
						{
							i = firstLine.IndexOf("'name': ");
							if (i > 0)
							{
								requestInfo = requestInfo + " " + firstLine.Substring(i + 6).Split('\'')[1];
							}
						}

						if (!foundSomeInfo)
						{
							if (firstLine.StartsWith("decode proper-result: OK,"))
							{
								t = SmartBookmarkType.EndRequestSuccessfully;
							}
							else
							{
								// Skipping 11 characters passes "'result': '", so "'result': 'OK'"
								// yields OK; OK and NO_EVENT both count as success.
								i = firstLine.IndexOf("'result':");
								if (i > 0)
								{
									string result = firstLine.Substring(i + 11).Split('\'')[0];
									if ((result.Equals("OK")) || (result.Equals("NO_EVENT")))
									{
										t = SmartBookmarkType.EndRequestSuccessfully;
									}
								}
							}
						}
					}
				}


				if (!string.IsNullOrEmpty(requestInfo))
				{
					AddSmartBookmark(blockInfo, t, (isBegin ? "> " : "< ") + requestInfo);
				}
			}


			/// <summary>
			/// Takes the text between "CallID = " and the next "(" on the block lines after the
			/// header, with the last match winning, so "CallID = Open(7)" gives "Open". End blocks
			/// are always marked successful, and a block without a CallID adds nothing.
			/// </summary>
			private void PAKTAPI_Request(TraceFileBlockInfo blockInfo, bool isBegin)
			{
				string requestInfo = "";
				for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock + 1; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
				{
					string line = this.TraceFile.Lines[indexOfCurrentLine];

					int i = line.IndexOf("CallID = ");
					if (i > 0)
					{
						string t2 = line.Substring(i + 9);
						i = t2.IndexOf("(");
						if (i > 0)
						{
							requestInfo = t2.Substring(0, i);
						}
					}
				}

				if (!string.IsNullOrEmpty(requestInfo))
				{
					AddSmartBookmark(blockInfo, isBegin ? SmartBookmarkType.BeginRequest : SmartBookmarkType.EndRequestSuccessfully, (isBegin ? "BEGIN " : "END ") + requestInfo);
				}
			}


			/// <summary>
			/// A CALL: [' line gives the call name up to the next quote, minus a leading "pllapi."
			/// of 7 characters, so "CALL: ['pllapi.Open', ...]" gives "Open". Begin blocks get
			/// "&gt;&gt; ", end blocks "&lt;&lt; " plus ": " and the error text when one was found.
			/// </summary>
			private void FAG_SOAP_Request(TraceFileBlockInfo blockInfo, bool isBegin)
			{
				string soapCall = "";
				string errorResult = "";

				for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock + 1; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
				{
					string line = this.TraceFile.Lines[indexOfCurrentLine];

					if (line.StartsWith("CALL: ['"))
					{
						string t2 = line.Substring(8);
						int i = t2.IndexOf("'");
						if (i > 0)
						{
							soapCall = t2.Substring(0, i);
							if (soapCall.StartsWith("pllapi."))
							{
								soapCall = soapCall.Substring(7);
							}
						}
					}
					else if (line.StartsWith("RESULT: "))
					{
						// Only a non-list RESULT that parses as an int and is a key of
						// FAG_SOAP_ErrorCodes.ErrorCodes sets the error text; any other result
						// leaves the end marked successful, and a later known code overwrites an
						// earlier one.
						string result = line.Substring(8);
						if (!result.StartsWith("["))
						{
							int errorCode = 0;
							if (int.TryParse(result, out errorCode) && (FAG_SOAP_ErrorCodes.ErrorCodes.ContainsKey(errorCode)))
							{
								errorResult = FAG_SOAP_ErrorCodes.ErrorCodes[errorCode];
							}
						}
					}
				}

				if (!string.IsNullOrEmpty(soapCall))
				{
					if (isBegin)
					{
						AddSmartBookmark(blockInfo, SmartBookmarkType.BeginRequest, ">> " + soapCall);
					}
					else
					{
						if (string.IsNullOrEmpty(errorResult))
						{
							AddSmartBookmark(blockInfo, SmartBookmarkType.EndRequestSuccessfully, "<< " + soapCall);
						}
						else
						{
							AddSmartBookmark(blockInfo, SmartBookmarkType.EndRequestWithFailure, "<< " + soapCall + ": " + errorResult);
						}
					}
				}
			}


			/// <summary>
			/// The name is the text between "[NOTIFICATION_" and the next "]"; if the following
			/// line holds "PMTID_" past index 0, its text up to "]" is appended, so lines with
			/// [NOTIFICATION_CARD] and PMTID_IN] give "CARD IN". The last notification in the block
			/// wins.
			/// </summary>
			private void SB_AddEvent(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string eventName = "";
				List<string> eventParameters = new List<string>();

				for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock + 1; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
				{
					string line = this.TraceFile.Lines[indexOfCurrentLine];

					int k = line.IndexOf("[NOTIFICATION_");
					if (k > 0)
					{
						string t2 = line.Substring(k + 14);
						int j = t2.IndexOf("]");
						if (j > 0)
						{
							eventName = t2.Substring(0, j);

							// A notification on the file's last line has no tag line below it.
							k = (indexOfCurrentLine + 1 < this.TraceFile.Lines.Count) ? this.TraceFile.Lines[indexOfCurrentLine + 1].IndexOf("PMTID_") : -1;
							if (k > 0)
							{
								string t4 = this.TraceFile.Lines[indexOfCurrentLine + 1].Substring(k + 6);
								k = t4.IndexOf(']');
								if (k > 0)
								{
									eventName = eventName + " " + t4.Substring(0, k);
								}
							}
						}
					}

					// Looks for Param0: through Param8: on every line; non-empty values other than
					// "(null)" are kept in order and appended, as in "CARD IN: a, b".
					for (int iParam = 0; iParam < 9; iParam++)
					{
						string paramInd = string.Format("Param{0}:", iParam);
						k = line.IndexOf(paramInd);
						if (k > 0)
						{
							string param = line.Substring(k + paramInd.Length).Trim();
							if ((!string.IsNullOrEmpty(param)) && (param != "(null)"))
							{
								param = param.Replace('�', '€');
								eventParameters.Add(param);
							}
						}
					}
				}

				if (!string.IsNullOrEmpty(eventName))
				{
					if (eventParameters.Count > 0)
					{
						StringBuilder eventNameBuilder = new StringBuilder();
						eventNameBuilder.Append(eventName);
						eventNameBuilder.Append(": ");
						bool isFirst = true;
						foreach (string s in eventParameters)
						{
							if (isFirst)
							{
								isFirst = false;
							}
							else
							{
								eventNameBuilder.Append(", ");
							}

							eventNameBuilder.Append(s);
						}
						eventName = eventNameBuilder.ToString();
					}

					AddSmartBookmark(blockInfo, SmartBookmarkType.Event, eventName);
				}
			}

			/// <summary>
			/// Skips the 16 characters of "&gt;&gt; NOTIFICATION_" and keeps the word up to the
			/// next space, then appends the text between "strDescription=" and the next ";", so
			/// "&gt;&gt; NOTIFICATION_CARD x strDescription=in;" gives "CARD in".
			/// </summary>
			private void PAClient_AddEvent(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string eventName = firstLine.Substring(16).Split(' ')[0];
				int k = firstLine.IndexOf("strDescription=");
				if (k > 0)
				{
					string t2 = firstLine.Substring(k + 15);
					k = t2.IndexOf(";");
					if (k > 0)
					{
						eventName = eventName + " " + t2.Substring(0, k);
					}
				}
				AddSmartBookmark(blockInfo, SmartBookmarkType.Event, eventName);
			}


			/// <summary>
			/// Takes the text inside the first parentheses of a "Type = 0x" line and the amount
			/// after "WithdrawalAmount =" or "DepositAmount ="; later lines overwrite earlier ones
			/// and a deposit overrides a withdrawal on the same line. With "Type = 0x01 (Cash)" and
			/// "DepositAmount = 20.00" the label is "Cash 20.00"; without a type line it starts
			/// with "???".
			/// </summary>
			private void SB_AddTransactionRequest(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string trxType = "???";
				string amount = "";

				for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock + 1; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
				{
					string line = this.TraceFile.Lines[indexOfCurrentLine];
					int k = line.IndexOf("Type = 0x");
					if (k > 0)
					{
						trxType = line.Split('(', ')')[1];
					}
					else
					{
						line = line.Replace('�', '€');
						k = line.IndexOf("WithdrawalAmount =");
						if (k > 0)
						{
							amount = line.Substring(k + 18).Trim();
						}

						k = line.IndexOf("DepositAmount =");
						if (k > 0)
						{
							amount = line.Substring(k + 15).Trim();
						}
					}
				}

				AddSmartBookmark(blockInfo, SmartBookmarkType.TransactionRequest, trxType + " " + amount);
			}

			/// <summary>
			/// The name is the text before the first "("; each block line from the second after the
			/// header adds the value after its first " = ", with 0x00000000 shown as 0 and '(null)'
			/// as NULL, giving for example "Open: 0, NULL".
			/// </summary>
			private void SB_AddMethodCall(string firstLine, TraceFileBlockInfo blockInfo)
			{
				int i = firstLine.IndexOf('(');
				if (i > 0)
				{
					string methodName = firstLine.Substring(0, i);
					List<string> parameters = new List<string>();

					for (int indexOfCurrentLine = blockInfo.IndexOfFirstLineInBlock + 2; indexOfCurrentLine <= blockInfo.IndexOfLastLineInBlock; indexOfCurrentLine++)
					{
						string line = this.TraceFile.Lines[indexOfCurrentLine];

						i = line.IndexOf(" = ");
						if (i > 0)
						{
							string t1 = line.Substring(i + 3).Trim();
							if (t1 == "0x00000000")
							{
								t1 = "0";
							}
							else if (t1 == "'(null)'")
							{
								t1 = "NULL";
							}
							parameters.Add(t1);
						}

					}

					if (parameters.Count > 0)
					{
						StringBuilder methodNameBuilder = new StringBuilder();
						methodNameBuilder.Append(methodName);
						methodNameBuilder.Append(": ");
						bool isFirst = true;
						foreach (string s in parameters)
						{
							if (isFirst)
							{
								isFirst = false;
							}
							else
							{
								methodNameBuilder.Append(", ");
							}

							methodNameBuilder.Append(s);
						}
						methodName = methodNameBuilder.ToString();
					}

					AddSmartBookmark(blockInfo, SmartBookmarkType.MethodCall, methodName);

				}
			}


			/// <summary>
			/// Any return other than S_OK counts as failed, with the VELNEREX_ code appended when
			/// present, as in "Open: VELNEREX_X".
			/// </summary>
			private void SB_AddMethodReturn(string firstLine, TraceFileBlockInfo blockInfo)
			{
				int i = firstLine.IndexOf('(');
				if (i > 0)
				{
					string methodName = firstLine.Substring(0, i);
					if (firstLine.Contains("returns S_OK"))
					{
						AddSmartBookmark(blockInfo, SmartBookmarkType.SuccessfullMethodReturn, methodName);
						return;
					}

					i = firstLine.IndexOf("returns VELNEREX_");
					if (i > 0)
					{
						// Skipping 8 characters (the length of "returns ") leaves "VELNEREX_..." as
						// the failure code.
						methodName = methodName + ": " + firstLine.Substring(i + 8).Trim();
					}
					AddSmartBookmark(blockInfo, SmartBookmarkType.FailedMethodReturn, methodName);
				}
			}


			/// <summary>
			/// Skipping 11 characters drops "BEGIN PHLA_", so "BEGIN PHLA_Open(1)" gives "Open(1)".
			/// </summary>
			private void PHLA_AddMethodCall(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string methodName = firstLine.Substring(11);
				AddSmartBookmark(blockInfo, SmartBookmarkType.MethodCall, methodName);
			}


			/// <summary>
			/// Skipping 9 characters drops "END PHLA_"; a ") with P" past index 0 marks the return
			/// as failed.
			/// </summary>
			private void PHLA_AddMethodReturn(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string methodName = firstLine.Substring(9).Trim();
				AddSmartBookmark(blockInfo, (methodName.IndexOf(") with P") > 0) ? SmartBookmarkType.FailedMethodReturn : SmartBookmarkType.SuccessfullMethodReturn, methodName);
			}


			/// <summary>
			/// Skips 19 characters: the 18 of "BEGIN MENUFUNCTION" and the one after them.
			/// </summary>
			private void PAClient_AddMethodCall(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string methodName = firstLine.Substring(19);
				AddSmartBookmark(blockInfo, SmartBookmarkType.MethodCall, methodName);
			}


			private void PAClient_AddButtonClicked(string firstLine, TraceFileBlockInfo blockInfo)
			{
				AddSmartBookmark(blockInfo, SmartBookmarkType.ButtonClicked, firstLine);
			}


			/// <summary>
			/// Skips the 16 characters of "END MENUFUNCTION" and one more, trims the rest and
			/// always marks a successful return.
			/// </summary>
			private void PAClient_AddMethodReturn(string firstLine, TraceFileBlockInfo blockInfo)
			{
				string methodName = firstLine.Substring(17).Trim();
				AddSmartBookmark(blockInfo, SmartBookmarkType.SuccessfullMethodReturn, methodName);
			}




			public override void ParseLines()
			{
				int indexOfCurrentLine = 0;
				TraceFileBlockInfo previousBlockInfo = null;
				Dictionary<int, string> replaceLine = new Dictionary<int, string>();
				bool isInTraceback = false;

				foreach (string currentLine in this.TraceFile.Lines)
				{
					TraceFileBlockInfo blockInfoToAdd = DecodeHeaderLine(currentLine, indexOfCurrentLine);
					if (blockInfoToAdd != null)
					{
						if ((previousBlockInfo == null) && (indexOfCurrentLine > 0))
						{
							previousBlockInfo = new TraceFileBlockInfo(0, blockInfoToAdd.Timestamp, "", "", "", "");
							previousBlockInfo.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
							this.TraceFile.BlockInfos.Add(previousBlockInfo);
						}

						if(previousBlockInfo != null)
						{
							previousBlockInfo.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
						}

						// A header inside a traceback becomes "  ---" and stays out of BlockInfos;
						// previousBlockInfo stays on the traceback's block, whose end moves
						// forward again at the next accepted header or at the end of the file.
						if (isInTraceback)
						{
							replaceLine[indexOfCurrentLine] = "  ---";
						}
						else
						{
							this.TraceFile.BlockInfos.Add(blockInfoToAdd);
							previousBlockInfo = blockInfoToAdd;
						}
					}
					else if (currentLine.StartsWith("Traceback (most recent call last):"))
					{
						// Only the first Traceback line of a block marks it ERROR. A block exists
						// here, so it began on an earlier line and index - 1 is valid; if that
						// line holds " PYTHON ", the word is swapped for ERROR, turning "[...
						// PYTHON mod]" into "[... ERROR mod]", and traceback mode starts.
						if ((previousBlockInfo != null) && (previousBlockInfo.Level != "ERROR"))
						{
							previousBlockInfo.Level = "ERROR";

							string firstLineInBlock = this.TraceFile.Lines[indexOfCurrentLine - 1];
							int i = firstLineInBlock.IndexOf(" PYTHON ");
							if (i > 0)
							{
								string t1 = firstLineInBlock.Substring(0, i);
								string t2 = firstLineInBlock.Substring(i + 8);
								replaceLine[indexOfCurrentLine - 1] = t1 + " ERROR " + t2;
								isInTraceback = true;
							}

						}
					}
					else if (isInTraceback && !currentLine.StartsWith("  ") && !string.IsNullOrEmpty(currentLine))
					{
						isInTraceback = false;
					}

					indexOfCurrentLine++;
				}

				// the last block reaches up to the end of the file
				if (previousBlockInfo != null)
				{
					previousBlockInfo.IndexOfLastLineInBlock = indexOfCurrentLine - 1;
				}

				// Rewrites are applied only after the foreach over TraceFile.Lines has finished.
				foreach (int i in replaceLine.Keys)
				{
					this.TraceFile.Lines[i] = replaceLine[i];
				}
			}


			/// <summary>
			/// Checks only the shape: ten characters with dots at positions 2 and 5.
			/// </summary>
			private static bool LooksLikeDateStamp(string token)
			{
				return ((token.Length == 10) && (token[2] == '.') && (token[5] == '.'));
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


			public override void TryToDetermineThreadName(ThreadInfo ti, TraceFileBlockInfo bi)
			{
				// A header on the file's last line has no first line, so it gives no name.
				string firstLine = (bi.IndexOfFirstLineInBlock + 1 < this.TraceFile.Lines.Count) ? this.TraceFile.Lines[bi.IndexOfFirstLineInBlock + 1] : "";
				// "IThreadProc(<Worker>)" gives "Worker" by skipping 13 characters and cutting at
				// ">)"; any other non-empty first line becomes the trimmed name, and an empty one
				// leaves the name as it was.
				if (firstLine.StartsWith("IThreadProc(<"))
				{
					firstLine = firstLine.Substring(13);
					int k = firstLine.IndexOf(">)");
					if (k > 0)
					{
						firstLine = firstLine.Substring(0, k);
					}
					ti.ThreadName = firstLine;
				}
				else if (!string.IsNullOrEmpty(firstLine))
				{
					ti.ThreadName = firstLine.Trim();
				}
			}


			#endregion


			#region methods

			/// <summary>
			/// Header tokens are date, time, thread id, process id, level and module; the cheap
			/// shape checks run before the date is parsed, and any failure returns null.
			/// </summary>
			private TraceFileBlockInfo DecodeHeaderLine(string line, int indexOfCurrentLine)
			{
				if ((!line.StartsWith("[")) || (!line.EndsWith("]")) || (line.Equals("[]")))
				{
					return null;
				}

				string[] tokens = line.Substring(1, line.Length - 2).Split(' ');
				if (tokens.Length < 6)
				{
					return null;
				}

				if (!LooksLikeDateStamp(tokens[0]))
				{
					return null;
				}

				if (!LooksLikeThreadId(tokens[2]))
				{
					return null;
				}

				if (!LooksLikeProcessId(tokens[3]))
				{
					return null;
				}

				DateTime t = DateTime.MinValue;
				if (!DecodeDateTime(tokens[0], tokens[1], ref t))
				{
					return null;
				}

				// For the <PCDMServer module the name comes from the line itself, from after "<"
				// up to the first space after the next colon, so "<PCDMServer Main:Loop run]"
				// gives "PCDMServer Main:Loop". Cutting at "<PCDMServer" first keeps the time's
				// colons out of the search; with no space after the colon the token stays as it
				// is.
				if (tokens[5] == "<PCDMServer")
				{
					int k = line.IndexOf("<PCDMServer");
					Trace.Assert(k > 0);

					line = line.Substring(k + 1);

					k = line.IndexOf(":");
					if (k > 0)
					{
						int k2 = line.IndexOf(" ", k);
						if (k2 > 0)
						{
							tokens[5] = line.Substring(0, k2);
						}
					}
				}

				return new TraceFileBlockInfo(
					indexOfCurrentLine,
					t,
					tokens[4], //level
					tokens[2], //threadid
					"", //threadname
					tokens[5]); //module
			}


			/// <summary>
			/// Reads day.month.year, passed reversed to the DateTime constructor, and a time split
			/// on ':', '.' and ',' into hour, minute, second and millisecond; any parse or range
			/// failure returns false.
			/// </summary>
			private static bool DecodeDateTime(string date, string time, ref DateTime result)
			{
				try
				{
					string[] dateTokens = date.Split('.');
					if (dateTokens.Length == 3)
					{
						string[] timeTokens = time.Split(':', '.', ',');
						if (timeTokens.Length == 4)
						{
							result = new DateTime
							(
								int.Parse(dateTokens[2]),
								int.Parse(dateTokens[1]),
								int.Parse(dateTokens[0]),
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

			#endregion





        }
    }
}
