/*
 * Parses a business-function trace log in two passes. The first pass stores every line with a
 * padded line number. The second walks the file block by block: each input block becomes a call
 * node under the call that is currently open, and each output block fills that call's results and
 * steps back to its parent. SQL statements are collected along the way with their file line
 * numbers, and RepairLogFile separately regroups timestamped lines by thread into a new file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace JDELogAnalyzer.Model.Import
{
    class LogFileParser
    {
        /// <summary>
        /// Group 1 captures the function name, and that name is later used to find the return-value
        /// line of an output block.
        /// </summary>
        private static readonly Regex PatternStartDump = new Regex("Start dumping data structure for business function (\\w+)");

        private static readonly Regex PatternEndDump = new Regex("End dumping data structure for business function (\\w+)");

        /// <summary>
        /// For example, 'IN-&gt;[  3] &lt;Item&gt;: szName &lt;type&gt;: STRING &lt;Value&gt;:
        /// [abc]' gives index 3, item szName, type STRING and value abc. The value group is greedy,
        /// so it runs to the last ']' on the line.
        /// </summary>
        private static readonly Regex PatternInArgument = new Regex("IN->\\[\\s*(\\d+)\\]\\s+<Item>: (\\w+)\\s+<type>: (\\w+)\\s+<Value>: \\[(.*)\\]");

        private static readonly Regex PatternOutArgument = new Regex("OUT->\\[\\s*(\\d+)\\]\\s+<Item>: (\\w+)\\s+<type>: (\\w+)\\s+<Value>: \\[(.*)\\]");

        /// <summary>
        /// The pattern is case-insensitive and unanchored, so the match starts at the keyword and
        /// runs to the end of the line. For example, 'x SELECT * FROM T' keeps 'SELECT * FROM T'.
        /// </summary>
        private static readonly Regex PatternSqlQuery = new Regex("(select.*from|insert\\s+into|update.*set|delete\\s+from).*", RegexOptions.IgnoreCase);

        private const string FormatReturnValue = "Return value is (\\d+) for {0}";

        public delegate void ProgressUpdate(int linesRead, int percentProgress);

        public event ProgressUpdate OnProgressUpdate;

        public LogFileDataModel ParseLogFile(string path)
        {
            StreamReader streamReader = new StreamReader(path);

            OnProgressUpdate?.Invoke(0, 0);

            int lineCount = 0;
            List<string> lines = new List<string>();
            // Each line is stored as its 1-based number padded to 12 characters, then a tab, then
            // the text.
            while (streamReader.ReadLine() is string line)
            {
                lineCount++;
                string formattedLineNumber = lineCount.ToString().PadRight(12);
                lines.Add(formattedLineNumber + "\t" + line);
            }

            LogFileDataModel logFileDataModel = new LogFileDataModel { Lines = lines };

            // return to start of file.
            streamReader.BaseStream.Position = 0;

            // Holds the call whose output block has not arrived yet. Input blocks nest under it
            // and an output block closes it; null means a new input block becomes a top-level
            // node.
            BsfnDataModel current = null;

            int linesRead = 0;
            int previousLinesRead = 0;
            // Starting below zero makes the first block always report progress.
            int percentProgress = -1;
            try
            {
                // Returns null at end of input or on a block it cannot use, and either case ends
                // the loop without setting FatalError.
                while (ReadDataStructure(streamReader, linesRead, logFileDataModel.SqlQueries) is DataStructure item)
                {
                    linesRead += item.LinesRead;
                    // For example, 150 of 2000 lines gives 7 percent, which is reported only if it
                    // rises above the last reported value.
                    int newPercentProgress = (int) (linesRead * 100m / lineCount);
                    if (newPercentProgress > percentProgress)
                    {
                        percentProgress = newPercentProgress;
                        OnProgressUpdate?.Invoke(linesRead, percentProgress);
                    }

                    logFileDataModel.SqlQueries.AddRange(item.Queries);

                    switch (item.Direction)
                    {
                        // A block with no argument lines has no direction, but it still opens a
                        // call node the same way an input block does.
                        case null:
                        case "IN":
                            BsfnDataModel dataModel = new BsfnDataModel(item.Name, current, item.LineNumber);
                            foreach (DataStructure.DataItem dataItem in item.DataItems)
                            {
                                // The output value starts empty and is filled when the matching
                                // output block arrives. A repeated index replaces the earlier
                                // parameter.
                                dataModel.Parameters[dataItem.Index] = new BsfnParameterDataModel(dataItem.Type, dataItem.Item, dataItem.Value, "");
                            }

                            if (current == null)
                            {
                                logFileDataModel.BsfnDataModels.Add(dataModel);
                            }
                            else
                            {
                                current.AddChild(dataModel);
                            }

                            current = dataModel;

                            if (item.Direction == null)
                            {
                                Console.WriteLine(
                                    "Data structure has no parameters near line {0}: '{1}'", linesRead, item.Name);
                            }
                            break;
                        case "OUT":

                            // A name mismatch is only logged, and the output is still applied to
                            // the open call. If no call is open, current is null, so this line
                            // throws and the catch below records it.
                            if (!item.Name.Equals(current.Name))
                            {
                                Console.WriteLine("Output structure name '{0}' does not match current function name '{1}'",
                                    item.Name, current.Name);
                            }
                            foreach (DataStructure.DataItem dataItem in item.DataItems)
                            {
                                // If an output index has no input parameter, this line throws and
                                // parsing ends through the catch.
                                current.Parameters[dataItem.Index].OutputValue = dataItem.Value;
                            }

                            current.ReturnValue = item.ReturnValue;
                            current = current.Parent;
                            break;
                    }

                    previousLinesRead = linesRead;
                }
            }
            catch (Exception e)
            {
                // When the switch throws, linesRead already includes the failing block, so the
                // range covers it. When reading the block throws, linesRead was not advanced and
                // the range runs to the end of the file. The partial tree and queries are still
                // returned.
                logFileDataModel.FatalError = string.Format("An error occurred while reading the file, between lines {0} and {1}\n\nError message: {2}", previousLinesRead + 1, linesRead > previousLinesRead ? linesRead : lineCount, e.Message);
            }

            streamReader.Close();

            return logFileDataModel;
        }

        private static DataStructure ReadDataStructure(StreamReader streamReader, int startLineNumber, List<SqlQueryDataModel> trailingQueries)
        {
            DataStructure dataStructure = null;
            List<SqlQueryDataModel> queries = new List<SqlQueryDataModel>();

            int lineCount = 0;
            while (streamReader.ReadLine() is string line)
            {
                Console.WriteLine("parsing line: " + line);

                lineCount++;

                // The checks run in a fixed order, so a line matching a block or argument pattern
                // is never collected as a query.
                Match match = PatternStartDump.Match(line);
                if (match.Success)
                {
                    // A second start line before an end replaces the block being built and drops
                    // its items, but the queries gathered so far are kept.
                    dataStructure = new DataStructure(match.Groups[1].Value, startLineNumber + lineCount);
                    continue;
                }

                match = PatternEndDump.Match(line);
                if (match.Success)
                {
                    if (dataStructure == null)
                    {
                        Console.WriteLine("Unexpected end of data structure: no start of data structure found.");
                        // This null, like the other early nulls, ends parsing in ParseLogFile and
                        // drops the queries gathered in this call.
                        return null;
                    }

                    // An output block ends only at 'Return value is N for <name>'. The lines
                    // before that are counted but are not checked for SQL.
                    if ("OUT".Equals(dataStructure.Direction))
                    {
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            lineCount++;

                            Regex patternReturnValue = new Regex(string.Format(FormatReturnValue, dataStructure.Name));
                            match = patternReturnValue.Match(line);
                            if (match.Success)
                            {
                                dataStructure.ReturnValue = Convert.ToInt32(match.Groups[1].Value);
                                dataStructure.Queries = queries;
                                dataStructure.LinesRead = lineCount;
                                return dataStructure;
                            }
                        }

                        Console.WriteLine("Return value not found for data structure: " + dataStructure.Name);
                        return null;
                    }

                    dataStructure.Queries = queries;
                    dataStructure.LinesRead = lineCount;
                    return dataStructure;
                }

                match = PatternInArgument.Match(line);
                if (match.Success)
                {
                    if (dataStructure == null)
                    {
                        Console.WriteLine("Unexpected input parameter: no start of data structure found.");
                        return null;
                    }

                    // The first argument line fixes the direction, and later lines of the other
                    // kind are still added as items.
                    if (dataStructure.Direction == null)
                    {
                        dataStructure.Direction = "IN";
                    }

                    // int.Parse throws on an index beyond int range, as Convert.ToInt32 does for a
                    // return value, and ParseLogFile's catch records either.
                    int index = int.Parse(match.Groups[1].Value);
                    string item = match.Groups[2].Value;
                    string type = match.Groups[3].Value;
                    string value = match.Groups[4].Value;

                    dataStructure.DataItems.Add(new DataStructure.DataItem(index, item, type, value));
                    continue;
                }

                match = PatternOutArgument.Match(line);
                if (match.Success)
                {
                    if (dataStructure == null)
                    {
                        Console.WriteLine("Unexpected output parameter: no start of data structure found.");
                        return null;
                    }

                    if (dataStructure.Direction == null)
                    {
                        dataStructure.Direction = "OUT";
                    }

                    int index = int.Parse(match.Groups[1].Value);
                    string item = match.Groups[2].Value;
                    string type = match.Groups[3].Value;
                    string value = match.Groups[4].Value;

                    dataStructure.DataItems.Add(new DataStructure.DataItem(index, item, type, value));
                    continue;
                }

                match = PatternSqlQuery.Match(line);
                if (match.Success)
                {
                    queries.Add(new SqlQueryDataModel(match.Groups[0].Value, startLineNumber + lineCount));
                }
            }

            Console.WriteLine("End of input.");
            // Queries after the last complete block belong to no block, so they go straight to
            // the result.
            trailingQueries.AddRange(queries);
            return null;
        }

        /// <summary>
        /// Writes '&lt;name&gt;_repaired&lt;ext&gt;' beside the input. All lines of the thread with
        /// the earliest first entry come first, and each thread's lines keep their file order.
        /// Lines that are blank, untimestamped or unparsable are left out.
        /// </summary>
        public void RepairLogFile(string inputPath)
        {
            OnProgressUpdate?.Invoke(0, 0);
            StreamReader streamReader = new StreamReader(inputPath);

            int lineCount = 0;

            // Count total lines
            while (streamReader.ReadLine() is string)
            {
                lineCount++;
            }

            // return to start of file.
            streamReader.BaseStream.Position = 0;

            Dictionary<string, DateTime> threadFirstTimestamp = new Dictionary<string, DateTime>();
            Dictionary<string, List<string>> linesByThread = new Dictionary<string, List<string>>();
            // For example, 'Mar  5 10:15:30.123456 - 1234/5678 text' captures the timestamp 'Mar
            // 5 10:15:30.123456' and the pair 1234/5678.
            Regex patternTimestamp = new Regex(@"^([A-Za-z]{3}\s+\d{1,2}\s+\d{2}:\d{2}:\d{2}\.\d{6})\s+[-]?\s*(\d+/\d+)\s+");

            string currentThreadId = "";

            int linesRead = 0;
            int currentPercent = 0;

            while (streamReader.ReadLine() is string line)
            {
                linesRead++;
                int newPercent = (int) (linesRead * 100m / lineCount);
                if (newPercent > currentPercent)
                {
                    currentPercent = newPercent;
                    OnProgressUpdate?.Invoke(linesRead, newPercent);
                }

                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                Match match = patternTimestamp.Match(line);
                if (!match.Success)
                {
                    continue;
                }

                string timestampStr = match.Groups[1].Value;
                // Only the part after the slash keys the group, so 1234/5678 and 9999/5678 land in
                // the same thread.
                string threadId = match.Groups[2].Value.Split('/')[1];
                if (threadId != currentThreadId)
                {
                    Console.WriteLine("New thread ID: " + threadId);
                }
                currentThreadId = threadId;

                // The format has no year, so the parsed date takes the current year.
                // AllowInnerWhite accepts the double space before a one-digit day.
                if (!DateTime.TryParseExact(
                        timestampStr,
                        "MMM d HH:mm:ss.ffffff",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AllowInnerWhite,
                        out DateTime timestamp))
                {
                    continue;
                }

                // The thread's first timestamped line fixes its sort key, and later lines do not
                // change it.
                if (!linesByThread.ContainsKey(threadId))
                {
                    linesByThread[threadId] = new List<string>();
                    threadFirstTimestamp[threadId] = timestamp;
                }

                linesByThread[threadId].Add(line);
            }

            streamReader.Close();

            // Sort threads by the timestamp of their first entry
            List<string> mergedLines = linesByThread
                .OrderBy(kvp => threadFirstTimestamp[kvp.Key])
                .SelectMany(kvp => kvp.Value)
                .ToList();

            // Open the output file and write the merged sorted lines
            string directory = Path.GetDirectoryName(inputPath);
            string filenameWithoutExtension = Path.GetFileNameWithoutExtension(inputPath);
            string extension = Path.GetExtension(inputPath);
            string outputFileName = filenameWithoutExtension + "_repaired" + extension;

            using (StreamWriter outputFile = new StreamWriter(Path.Combine(directory, outputFileName)))
            {
                foreach (string mergedLine in mergedLines)
                {
                    outputFile.WriteLine(mergedLine);
                }
            }
        }
    }
}
