/*
 * Checks each export format against fixed calls: a test builds a call, sets the three include
 * flags through Export and compares the text that comes back. Most tests use the hand-made
 * three-parameter call from Call; the CSV test parses a log through TestLog instead. The last two
 * tests check BsfnDataType's empty-value and prefix helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JDELogAnalyzer.Model;
using JDELogAnalyzer.Model.Export;

namespace JDELogAnalyzer.Tests
{
    public class ExporterTests
    {
        /// <summary>
        /// The expected texts for the plain and delimited formats are joined with the platform line
        /// break, while the BSSV and RFgen expectations spell out \r\n.
        /// </summary>
        private static readonly string NewLine = Environment.NewLine;

        /// <summary>
        /// GetName(szName "Smith" -> "Jones", mnAmount 0 -> 7, cFlag 'Y' -> 'N').
        /// </summary>
        private static BsfnDataModel Call()
        {
            BsfnDataModel call = new BsfnDataModel("GetName", null, 1);
            // mnAmount's input 0 is the only input here that counts as empty, so the cases that
            // exclude empty inputs drop exactly that parameter where the format honours the flag.
            call.Parameters[1] = new BsfnParameterDataModel("STRING", "szName", "Smith", "Jones");
            call.Parameters[2] = new BsfnParameterDataModel("MATH_NUMERIC", "mnAmount", "0", "7");
            call.Parameters[3] = new BsfnParameterDataModel("CHAR", "cFlag", "Y", "N");
            return call;
        }

        /// <summary>
        /// Sets the three flags the way the export window does, then reads Text once.
        /// </summary>
        private static string Export(BsfnExporter exporter, bool includeInput, bool excludeEmptyInput, bool includeOutput)
        {
            exporter.IncludeInput = includeInput;
            exporter.ExcludeEmptyInput = excludeEmptyInput;
            exporter.IncludeOutput = includeOutput;
            return exporter.Text;
        }

        [Fact]
        public void CsvExportOfAParsedCallWithoutOutBlockHasEmptyOutputs()
        {
            // The call has an IN block but no OUT block and no return line, so its output stays
            // empty and the row ends in a bare trailing comma.
            LogFileDataModel logFile = TestLog.Parse(
                TestLog.Start("A"), TestLog.In(1, "szName", "STRING", "a,\"b\""), TestLog.End("A"));

            string text = Export(new DelimitedTextExporter(logFile.BsfnDataModels[0], ','), true, false, true);

            // The input a,"b" holds a comma and quotes, so the field is wrapped in quotes and each
            // inner quote is doubled.
            Assert.Equal("Index,Item,Type,Input,Output" + NewLine + "1,szName,STRING,\"a,\"\"b\"\"\"," + NewLine, text);
        }

        [Fact]
        public void PlainTextTableSizesColumnsToThePrintedRows()
        {
            // Inputs on, empty inputs excluded and outputs on, so row 2 with input 0 is dropped.
            // Each column is as wide as its widest printed cell: Item takes szName's 6 characters
            // and Input the 7 of "Smith". Strings print in double quotes, chars in single quotes,
            // and the index is right-aligned under its header.
            Assert.Equal(
                "Index Item   Type   Input   Output" + NewLine +
                "    1 szName STRING \"Smith\" \"Jones\"" + NewLine +
                "    3 cFlag  CHAR   'Y'     'N'" + NewLine,
                Export(new PlainTextExporter(Call()), true, true, true));

            // With no value columns, all three rows print, Item widens to mnAmount's 8 characters
            // and Type to MATH_NUMERIC's 12.
            Assert.Equal(
                "Index Item     Type        " + NewLine +
                "    1 szName   STRING      " + NewLine +
                "    2 mnAmount MATH_NUMERIC" + NewLine +
                "    3 cFlag    CHAR        " + NewLine,
                Export(new PlainTextExporter(Call()), false, false, false));
        }

        [Fact]
        public void DelimitedTextLeavesOutUnchosenColumnsAndQuotesOnlyForCommas()
        {
            BsfnDataModel call = Call();
            // The comma stays unquoted in the tab-separated text because quoting applies only when
            // the value holds the delimiter.
            call.Parameters[1].InputValue = "a,b";

            // ExcludeEmptyInput is set here, yet the expected text keeps row 2 with input 0.
            // Values are also printed without quote marks.
            Assert.Equal(
                "Index\tItem\tType\tInput" + NewLine + "1\tszName\tSTRING\ta,b" + NewLine +
                "2\tmnAmount\tMATH_NUMERIC\t0" + NewLine + "3\tcFlag\tCHAR\tY" + NewLine,
                Export(new DelimitedTextExporter(call, '\t'), true, true, false));
            // With input off, Output follows Type directly.
            Assert.Equal(
                "Index,Item,Type,Output" + NewLine + "1,szName,STRING,Jones" + NewLine +
                "2,mnAmount,MATH_NUMERIC,7" + NewLine + "3,cFlag,CHAR,N" + NewLine,
                Export(new DelimitedTextExporter(call, ','), false, false, true));
        }

        [Fact]
        public void BssvCallSetsInputsAndListsOutputs()
        {
            // Only szName and cFlag get setValue lines, because mnAmount's input 0 is excluded as
            // empty. Each output becomes a commented getValue line, and the MATH_NUMERIC one is
            // cast to MathNumeric.
            string text = Export(new BssvCallExporter(Call()), true, true, true);

            Assert.StartsWith("E1MessageList messages = new E1MessageList();\r\nBSFNParameters bsfnParams = new BSFNParameters();\r\n" +
                              "\r\nbsfnParams.setValue(\"szName\", \"Smith\");" +
                              "\r\nbsfnParams.setValue(\"cFlag\", \"Y\");\r\n\r\ntry {", text);
            Assert.Contains("bsfnService.execute(context, connection, \"GetName\", bsfnParams);", text);
            Assert.EndsWith("\r\n//bsfnParams.getValue(\"szName\")" +
                            "\r\n//(MathNumeric) bsfnParams.getValue(\"mnAmount\")" +
                            "\r\n//bsfnParams.getValue(\"cFlag\")", text);

            string withEmpty = Export(new BssvCallExporter(Call()), true, false, false);
            // Without the exclusion, the numeric input is wrapped in new MathNumeric(...), and
            // with output off no getValue line appears.
            Assert.Contains("\r\nbsfnParams.setValue(\"mnAmount\", new MathNumeric(0));", withEmpty);
            Assert.DoesNotContain("getValue", withEmpty);
            // With input off, no setValue line appears at all.
            Assert.DoesNotContain("setValue", Export(new BssvCallExporter(Call()), false, false, true));
        }

        [Fact]
        public void RFgenCallStripsPrefixesAndAlignsAssignments()
        {
            // Parameter names lose their type prefix (szName to Name, mnAmount to Amount, cFlag to
            // Flag), and the object is named em plus the call name.
            string text = Export(new RFgenTransactionCallExporter(Call()), true, true, true);

            Assert.Equal("Dim emGetName As New EmbeddedProc\r\nemGetName.Name = \"GetName\"\r\n" +
                         "\r\nemGetName.Param(\"Name\")  = \"Smith\"" +
                         "\r\nemGetName.Param(\"Flag\")  = \"Y\"   \r\n" +
                         "\r\nIf Not emGetName.Execute Then\r\n  ' TODO Error handling\r\nEnd If\r\n" +
                         "\r\n' = emGetName.Param(\"Name\")" +
                         "\r\n' = emGetName.Param(\"Amount\")" +
                         "\r\n' = emGetName.Param(\"Flag\")", text);

            string withEmpty = Export(new RFgenTransactionCallExporter(Call()), true, false, false);
            Assert.Contains("\r\nemGetName.Param(\"Amount\")  = 0       \r\n", withEmpty);
            // With output off, the text ends right after End If and its line break.
            Assert.EndsWith("End If\r\n", withEmpty);
        }

        [Fact]
        public void IsValueEmptyJudgesTextAndNumbersByType()
        {
            Assert.True(BsfnDataType.IsValueEmpty("STRING", ""));
            // A text type is empty only when its value is null or empty, so a single space in a
            // CHAR still counts as a value.
            Assert.False(BsfnDataType.IsValueEmpty("CHAR", " "));
            // A MATH_NUMERIC value is empty when it is blank or equal to zero, so 0.00 counts but
            // -1 does not.
            Assert.True(BsfnDataType.IsValueEmpty("MATH_NUMERIC", "0.00"));
            Assert.True(BsfnDataType.IsValueEmpty("ID", null));
            Assert.False(BsfnDataType.IsValueEmpty("MATH_NUMERIC", "-1"));
            Assert.True(BsfnDataType.IsValueEmpty("MATH_NUMERIC", ""));
            Assert.False(BsfnDataType.IsValueEmpty("ID", "abc"));

            CultureInfo culture = CultureInfo.CurrentCulture;
            // French culture uses a comma as the decimal separator, so this checks that reading
            // 0.00 does not depend on the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Assert.True(BsfnDataType.IsValueEmpty("MATH_NUMERIC", "0.00"));
            }
            finally
            {
                // Restores the culture so later tests on the same thread are not affected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StripPrefixRemovesOnlyTheTypesOwnPrefix()
        {
            Assert.Equal("Name", BsfnDataType.StripPrefix("STRING", "szName"));
            Assert.Equal("Date", BsfnDataType.StripPrefix("JDEDATE", "jdDate"));
            // Only the given type's own prefix is removed, so CHAR leaves sz in place.
            Assert.Equal("szName", BsfnDataType.StripPrefix("CHAR", "szName"));
            // A type with no prefix entry, such as INTEGER here, is expected to throw.
            Assert.Throws<KeyNotFoundException>(() => BsfnDataType.StripPrefix("INTEGER", "nCount"));
        }
    }
}
