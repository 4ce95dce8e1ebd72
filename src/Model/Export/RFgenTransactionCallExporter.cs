/*
 * Generates Visual Basic code that declares an EmbeddedProc named after the business function and
 * assigns each captured input to its Param entry. It then calls Execute, leaving a placeholder for
 * error handling, and lists commented-out assignments for reading the outputs. Each parameter name
 * passes through BsfnDataType.StripPrefix, given the parameter's type, before it is used.
 */
using System;
using System.Text;

namespace JDELogAnalyzer.Model.Export
{
    class RFgenTransactionCallExporter : BsfnExporter
    {
        public RFgenTransactionCallExporter(BsfnDataModel bsfnDataModel) : base(bsfnDataModel)
        {
        }

        public override string Text
        {
            get
            {
                // Computed without the heading and over the kept rows only; it is 0 when no rows
                // remain.
                var itemMaxLength = MaxItemLength(BsfnDataModel.Parameters, ExcludeEmptyInput, false);

                // Sets the width the left-hand side is padded to, so the equals signs line up; for
                // a name of 8 characters and a longest item of 10 the width is 29.
                var columnWidth = BsfnDataModel.Name.Length + itemMaxLength + 11;

                var sb = new StringBuilder();
                sb.Append("Dim em" + BsfnDataModel.Name + " As New EmbeddedProc\r\n");
                sb.Append("em" + BsfnDataModel.Name + ".Name = \"" + BsfnDataModel.Name + "\"\r\n");

                if (IncludeInput)
                {
                    foreach (var entry in BsfnDataModel.Parameters)
                    {
                        var row = entry.Value;
                        var type = row.Type;
                        var currentValue = row.InputValue;

                        if (!ExcludeEmptyInput || !row.IsInputEmpty)
                        {
                            var item = BsfnDataType.StripPrefix(row.Type, row.Item);
                            var asItem = ("em" + BsfnDataModel.Name + ".Param(\"" + item + "\")").PadRight(columnWidth);

                            // Text-like values become VB string literals with their inner quotes
                            // doubled, so a"b becomes "a""b"; values of other types are written as
                            // captured.
                            var newVal = (type == "STRING" || type == "JDEDATE" || type == "CHAR") ? "\"" + currentValue.Replace("\"", "\"\"") + "\"" : currentValue;

                            sb.Append("\r\n" + asItem + " = " + newVal.PadRight(itemMaxLength));
                        }
                    }

                    if (BsfnDataModel.Parameters.Count > 0)
                    {
                        sb.Append("\r\n");
                    }
                }

                sb.Append("\r\nIf Not em" + BsfnDataModel.Name + ".Execute Then" +
                          "\r\n  ' TODO Error handling" +
                          "\r\nEnd If\r\n");

                if (IncludeOutput)
                {
                    foreach (var entry in BsfnDataModel.Parameters)
                    {
                        var item = BsfnDataType.StripPrefix(entry.Value.Type, entry.Value.Item);

                        // Each line starts with a VB comment mark, so these output reads are
                        // emitted as comments, one per parameter.
                        sb.Append("\r\n' = em" + BsfnDataModel.Name + ".Param(\"" + item + "\")");
                    }
                }

                return sb.ToString();
            }
        }
    }
}
