/*
 * Renders the parameters as a fixed-width text table meant for reading. Column widths are computed
 * first from the rows that will be shown; the header and each kept row are then padded to those
 * widths. Rows whose IsInputEmpty is true are dropped when ExcludeEmptyInput is set. Text-like
 * values are quoted according to their type in both the Input and Output columns.
 */
using System;
using System.Text;

namespace JDELogAnalyzer.Model.Export
{
    class PlainTextExporter : BsfnExporter
    {
        public PlainTextExporter(BsfnDataModel bsfnDataModel) : base(bsfnDataModel)
        {
        }

        public override string Text
        {
            get
            {
                // The widths include the heading, so each column is at least as wide as its title;
                // with items szName and mnId the Item column is 6 wide.
                var typeMaxLength = MaxTypeLength(BsfnDataModel.Parameters, ExcludeEmptyInput, true);
                var itemMaxLength = MaxItemLength(BsfnDataModel.Parameters, ExcludeEmptyInput, true);
                // The two spare characters are also added for numeric values, which get no quotes,
                // so their column is simply two spaces wider.
                var inputMaxLength = MaxInputLength(BsfnDataModel.Parameters, ExcludeEmptyInput, true) + 2; // (+ 2 for the quotes)

                var sb = new StringBuilder();

                // Add header
                sb.Append("Index");
                sb.Append(' ').Append("Item".PadRight(itemMaxLength));
                sb.Append(' ').Append("Type".PadRight(typeMaxLength));
                if (IncludeInput)
                {
                    sb.Append(' ').Append("Input".PadRight(inputMaxLength));
                }
                if (IncludeOutput)
                {
                    // Output is the last column, so neither its heading nor its values are padded.
                    sb.Append(' ').Append("Output");
                }
                sb.Append(Environment.NewLine);

                // Add rows
                foreach (var entry in BsfnDataModel.Parameters)
                {
                    var index = entry.Key;
                    var row = entry.Value;

                    if (!ExcludeEmptyInput || !row.IsInputEmpty)
                    {
                        // The index is right-aligned in five characters, the width of the Index
                        // heading, so indexes up to 99999 stay aligned with it.
                        sb.Append(String.Format("{0,5}", index));
                        sb.Append(' ').Append(row.Item.PadRight(itemMaxLength));
                        sb.Append(' ').Append(row.Type.PadRight(typeMaxLength));
                        if (IncludeInput)
                        {
                            string curVal;
                            switch (row.Type)
                            {
                                case "STRING":
                                case "JDEDATE":
                                    curVal = "\"" + row.InputValue + "\"";
                                    break;
                                // CHAR values take single quotes, STRING and JDEDATE take double
                                // quotes, and all other types are shown bare. Embedded quotes are
                                // not escaped.
                                case "CHAR":
                                    curVal = "\'" + row.InputValue + "\'";
                                    break;
                                default:
                                    curVal = row.InputValue;
                                    break;
                            }
                            sb.Append(' ').Append(curVal.PadRight(inputMaxLength));
                        }
                        if (IncludeOutput)
                        {
                            string curVal;
                            // The output column uses the same quoting rules as the input column.
                            switch (row.Type)
                            {
                                case "STRING":
                                case "JDEDATE":
                                    curVal = "\"" + row.OutputValue + "\"";
                                    break;
                                case "CHAR":
                                    curVal = "\'" + row.OutputValue + "\'";
                                    break;
                                default:
                                    curVal = row.OutputValue;
                                    break;
                            }
                            sb.Append(' ').Append(curVal);
                        }
                        sb.Append(Environment.NewLine);
                    }
                }

                return sb.ToString();
            }
        }
    }
}
