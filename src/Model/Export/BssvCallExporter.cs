/*
 * Generates a Java snippet that fills a BSFNParameters object from the captured input values and
 * calls the business function named by the model through IBSFNService. The call sits in a try
 * block whose two catch blocks turn exceptions into E1Message entries. Commented-out getValue
 * calls for reading the outputs follow. IncludeInput controls the setValue lines,
 * ExcludeEmptyInput skips input rows flagged empty, and IncludeOutput controls the trailing
 * getValue lines; all lines are joined with \r\n.
 */
using System;
using System.Linq;
using System.Text;

namespace JDELogAnalyzer.Model.Export
{
    class BssvCallExporter : BsfnExporter
    {
        public BssvCallExporter(BsfnDataModel bsfnDataModel) : base(bsfnDataModel)
        {
        }

        public override string Text
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append("E1MessageList messages = new E1MessageList();\r\n");
                sb.Append("BSFNParameters bsfnParams = new BSFNParameters();\r\n");

                if (IncludeInput)
                {
                    // Parameters are visited in ascending index order because the collection is a
                    // SortedList.
                    foreach (var entry in BsfnDataModel.Parameters)
                    {
                        var row = entry.Value;

                        if (!ExcludeEmptyInput || !row.IsInputEmpty)
                        {
                            string newVal;
                            switch (row.Type)
                            {
                                // String-like types become quoted Java literals; every other type
                                // is wrapped in a MathNumeric constructor. Backslashes and quotes
                                // in a text value are escaped.
                                case "STRING":
                                case "JDEDATE":
                                case "CHAR":
                                    // Backslashes are doubled before quotes are escaped, so the
                                    // backslash added for a quote is not doubled again; the value
                                    // a"b\ becomes the Java literal "a\"b\\".
                                    newVal = "\"" + row.InputValue.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                                    break;
                                default:
                                    // The captured input text goes inside the constructor call as
                                    // it stands, with no quoting, so it must already read as a
                                    // number for the snippet to compile.
                                    newVal = "new MathNumeric(" + row.InputValue + ")";
                                    break;
                            }

                            sb.Append("\r\nbsfnParams.setValue(\"" + row.Item + "\", " + newVal + ");");
                        }
                    }

                    // The blank line before the try block depends on the parameter count, not on
                    // how many setValue lines were written.
                    if (BsfnDataModel.Parameters.Count > 0)
                    {
                        sb.Append("\r\n");
                    }
                }

                // BsfnDataModel.Name is placed in the Java string literal as it stands. Both catch
                // blocks return the collected messages, so the output reads that follow run only
                // after a successful execute.
                sb.Append("\r\ntry {" +
                          "\r\n    // get bsfnService from context" +
                          "\r\n    IBSFNService bsfnService = context.getBSFNService();" +
                          "\r\n    " +
                          "\r\n    // execute business function" +
                          "\r\n    bsfnService.execute(context, connection, \"" + BsfnDataModel.Name + "\", bsfnParams);" +
                          "\r\n}" +
                          "\r\ncatch (BSFNServiceInvalidArgException invalidArgEx) {" +
                          "\r\n    // Create error message for Invalid Argument exception and return it in ErrorList" +
                          "\r\n    messages.addMessage(new E1Message(context, \"018FIS\", invalidArgEx.getMessage()));" +
                          "\r\n    return messages;" +
                          "\r\n}" +
                          "\r\ncatch (BSFNServiceSystemException systemEx) {" +
                          "\r\n    // Create error message for System exception and return it in ErrorList" +
                          "\r\n    messages.addMessage(new E1Message(context, \"019FIS\", systemEx.getMessage()));" +
                          "\r\n    return messages;" +
                          "\r\n}" +
                          "\r\n    ");

                if (IncludeOutput)
                {
                    foreach (var entry in BsfnDataModel.Parameters)
                    {
                        // Only MATH_NUMERIC parameters get a cast. Each output read is written as
                        // a Java line comment for the user to complete, one per parameter.
                        var cast = "MATH_NUMERIC".Equals(entry.Value.Type) ? "(MathNumeric) " : "";
                        sb.Append("\r\n//" + cast + "bsfnParams.getValue(\"" + entry.Value.Item + "\")");
                    }
                }

                return sb.ToString();
            }
        }
    }
}
