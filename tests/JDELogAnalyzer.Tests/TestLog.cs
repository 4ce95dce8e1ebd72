/*
 * Builds log text for the tests. Write puts the lines into debug.log inside a new random temp
 * directory, and Parse runs LogFileParser on that file. The small formatters produce the Start,
 * End, IN, OUT and Return lines of a call block. NestedCalls is a fixed log shared by the parser
 * and view model tests.
 */
using System.IO;
using JDELogAnalyzer.Model;
using JDELogAnalyzer.Model.Import;

namespace JDELogAnalyzer.Tests
{
    /// <summary>
    /// Writes log text to a file of its own and parses it as MainWindow does.
    /// </summary>
    internal static class TestLog
    {
        public static string Write(params string[] lines)
        {
            // A fresh directory per call lets every test use the same file name debug.log without
            // collisions, and lets the repair test find debug_repaired.log beside it.
            string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, "debug.log");
            File.WriteAllLines(path, lines);
            return path;
        }

        public static LogFileDataModel Parse(params string[] lines)
        {
            return new LogFileParser().ParseLogFile(Write(lines));
        }

        public static string Start(string name) => "Start dumping data structure for business function " + name;

        public static string End(string name) => "End dumping data structure for business function " + name;

        /// <summary>
        /// The index is right-aligned in three characters, so index 1 is written as [  1].
        /// </summary>
        public static string In(int index, string item, string type, string value) =>
            $"IN->[{index,3}] <Item>: {item}  <type>: {type}  <Value>: [{value}]";

        /// <summary>
        /// Same layout as In, with OUT in place of IN.
        /// </summary>
        public static string Out(int index, string item, string type, string value) =>
            $"OUT->[{index,3}] <Item>: {item}  <type>: {type}  <Value>: [{value}]";

        public static string Return(int value, string name) => $"Return value is {value} for {name}";

        /// <summary>
        /// Outer (line 2) calls Inner (line 7), with SQL statements before, between and after the
        /// blocks, on lines 1, 6 and 19.
        /// </summary>
        public static readonly string[] NestedCalls =
        {
            "Jan 15 10:00:00.000001 - 100/1 SELECT * FROM F0101 WHERE ABAN8 = 1",
            Start("Outer"),
            In(1, "szName", "STRING", "Smith"),
            In(2, "mnAmount", "MATH_NUMERIC", "5"),
            End("Outer"),
            "UPDATE F4211 SET SDLNTY = 'S'",
            Start("Inner"),
            In(1, "cFlag", "CHAR", "Y"),
            End("Inner"),
            Start("Inner"),
            Out(1, "cFlag", "CHAR", "N"),
            End("Inner"),
            Return(1, "Inner"),
            Start("Outer"),
            Out(1, "szName", "STRING", "Smith"),
            Out(2, "mnAmount", "MATH_NUMERIC", "7"),
            End("Outer"),
            Return(0, "Outer"),
            "delete from F0911 where GLDOC = 3"
        };
    }
}
