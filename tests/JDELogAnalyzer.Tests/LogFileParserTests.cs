/*
 * Parses small logs written through TestLog and checks what LogFileParser produces: the call tree
 * with parameters and return values, the SQL statements with their line numbers, fatal error
 * messages with their line ranges, and the repair that regroups lines by thread. Each test writes
 * its own file in its own directory.
 */
using System.IO;
using System.Linq;
using JDELogAnalyzer.Model;
using JDELogAnalyzer.Model.Import;

namespace JDELogAnalyzer.Tests
{
    public class LogFileParserTests
    {
        [Fact]
        public void ParsesNestedCallsWithValuesReturnValuesAndLineNumbers()
        {
            // NestedCalls has 19 lines, and every line number checked below is a 1-based position
            // in that array.
            LogFileDataModel logFile = TestLog.Parse(TestLog.NestedCalls);

            Assert.Null(logFile.FatalError);
            Assert.Equal(19, logFile.Lines.Count);
            BsfnDataModel outer = Assert.Single(logFile.BsfnDataModels);
            Assert.Equal("Outer", outer.Name);
            Assert.Equal(0, outer.ReturnValue);
            Assert.Equal(new[] { 1, 2 }, outer.Parameters.Keys);
            Assert.Equal("Smith", outer.Parameters[1].InputValue);
            Assert.Equal("5", outer.Parameters[2].InputValue);
            Assert.Equal("7", outer.Parameters[2].OutputValue);
            Assert.Equal("MATH_NUMERIC", outer.Parameters[2].Type);

            BsfnDataModel inner = Assert.Single(outer.Children);
            Assert.Same(outer, inner.Parent);
            Assert.Equal(1, inner.ReturnValue);
            Assert.Equal("Y", inner.Parameters[1].InputValue);
            Assert.Equal("N", inner.Parameters[1].OutputValue);

            // Go to line reads Lines[LineNumber - 1].
            Assert.Equal("2           \t" + TestLog.Start("Outer"), logFile.Lines[outer.LineNumber - 1]);
            // Stored lines carry a padded line-number prefix and a tab before the log text, so
            // only the end of the line is compared here.
            Assert.EndsWith(TestLog.Start("Inner"), logFile.Lines[inner.LineNumber - 1]);
            // Inner's first Start line is the 7th element of NestedCalls.
            Assert.Equal(7, inner.LineNumber);

            Assert.Equal(new[] { 1, 6, 19 }, logFile.SqlQueries.Select(query => query.LineNumber));
            Assert.Equal(new[]
            {
                "SELECT * FROM F0101 WHERE ABAN8 = 1",
                "UPDATE F4211 SET SDLNTY = 'S'",
                "delete from F0911 where GLDOC = 3"
            }, logFile.SqlQueries.Select(query => query.Text));
            // Each query's text must be the tail of its own stored line, which ties Text and
            // LineNumber together.
            Assert.All(logFile.SqlQueries, query => Assert.EndsWith(query.Text, logFile.Lines[query.LineNumber - 1]));
        }

        [Fact]
        public void KeepsALogHoldingOnlySql()
        {
            LogFileDataModel logFile = TestLog.Parse("no statement here", "select ABAN8 from F0101", "insert into F0101 values (1)");

            Assert.Null(logFile.FatalError);
            Assert.Empty(logFile.BsfnDataModels);
            Assert.Equal(new[] { 2, 3 }, logFile.SqlQueries.Select(query => query.LineNumber));
        }

        [Fact]
        public void ReportsAnOutIndexMissingFromItsInBlockWithItsLineRange()
        {
            LogFileDataModel logFile = TestLog.Parse(
                TestLog.Start("A"), TestLog.In(1, "cFlag", "CHAR", "Y"), TestLog.End("A"),
                TestLog.Start("A"), TestLog.Out(1, "cFlag", "CHAR", "N"), TestLog.End("A"), TestLog.Return(0, "A"),
                TestLog.Start("B"), TestLog.In(1, "cFlag", "CHAR", "Y"), TestLog.End("B"),
                TestLog.Start("B"), TestLog.Out(2, "cMode", "CHAR", "N"), TestLog.End("B"), TestLog.Return(0, "B"));

            Assert.StartsWith("An error occurred while reading the file, between lines 11 and 14", logFile.FatalError);
            // Data read before the error is kept: both calls exist, and A's output was filled in.
            Assert.Equal(new[] { "A", "B" }, logFile.BsfnDataModels.Select(call => call.Name));
            Assert.Equal("N", logFile.BsfnDataModels[0].Parameters[1].OutputValue);
        }

        [Fact]
        public void AnOutBlockWithNoOpenCallIsAFatalError()
        {
            // The only block holds OUT lines with no open call for them; the reported range 1 to 4
            // runs from its Start line to its return line.
            LogFileDataModel logFile = TestLog.Parse(
                TestLog.Start("A"), TestLog.Out(1, "cFlag", "CHAR", "N"), TestLog.End("A"), TestLog.Return(0, "A"));

            Assert.StartsWith("An error occurred while reading the file, between lines 1 and 4", logFile.FatalError);
        }

        [Fact]
        public void StopsAtAnOutBlockWithoutItsReturnValue()
        {
            // With no Return line, the OUT block is not applied: there is no error and the output
            // stays empty.
            LogFileDataModel logFile = TestLog.Parse(
                TestLog.Start("A"), TestLog.In(1, "cFlag", "CHAR", "Y"), TestLog.End("A"),
                TestLog.Start("A"), TestLog.Out(1, "cFlag", "CHAR", "N"), TestLog.End("A"));

            Assert.Null(logFile.FatalError);
            BsfnDataModel call = Assert.Single(logFile.BsfnDataModels);
            Assert.Equal("", call.Parameters[1].OutputValue);
        }

        [Fact]
        public void AnEmptyFileGivesNoCallsAndNoQueries()
        {
            LogFileDataModel logFile = TestLog.Parse();

            Assert.Null(logFile.FatalError);
            Assert.Empty(logFile.Lines);
            Assert.Empty(logFile.BsfnDataModels);
            Assert.Empty(logFile.SqlQueries);
        }

        [Fact]
        public void RepairGroupsThreadsInOrderOfTheirFirstTimestamp()
        {
            // Lines are grouped by the 100/nn field and groups are ordered by their first
            // timestamp, with each group's lines in order. A one-digit day such as Jan 9 sorts
            // before Jan 15 whether padded or not. The line without a timestamp and the empty line
            // do not appear in the output.
            string path = TestLog.Write(
                "Jan 15 10:00:00.000002 - 100/22 B one",
                "Jan 15 10:00:00.000001 - 100/11 A one",
                "a line without a timestamp",
                "",
                "Jan 15 10:00:00.000003 - 100/22 B two",
                "Jan 15 10:00:00.000004 - 100/11 A two",
                "Jan  9 10:00:00.000005 - 100/33 C one",
                "Jan 9 10:00:00.000006 - 100/33 C two");

            new LogFileParser().RepairLogFile(path);

            // The repaired copy is written as debug_repaired.log in the same directory as the
            // input.
            string repaired = Path.Combine(Path.GetDirectoryName(path), "debug_repaired.log");
            Assert.Equal(new[]
            {
                "Jan  9 10:00:00.000005 - 100/33 C one",
                "Jan 9 10:00:00.000006 - 100/33 C two",
                "Jan 15 10:00:00.000001 - 100/11 A one",
                "Jan 15 10:00:00.000004 - 100/11 A two",
                "Jan 15 10:00:00.000002 - 100/22 B one",
                "Jan 15 10:00:00.000003 - 100/22 B two"
            }, File.ReadAllLines(repaired));
        }
    }
}
