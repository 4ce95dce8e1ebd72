/*
 * Writes the parameters as a delimited table, a header row followed by one row per parameter in
 * ascending index order, separated by the delimiter given to the constructor. The Input and Output
 * columns appear in both the header and the rows only when their flags are set, so column counts
 * stay aligned. Values are CSV-quoted only when the delimiter is a comma.
 */
using System;
using System.Text;

namespace JDELogAnalyzer.Model.Export
{
    class DelimitedTextExporter : BsfnExporter
    {
        private readonly char delimiter;

        public DelimitedTextExporter(BsfnDataModel bsfnDataModel, char delimiter) : base(bsfnDataModel)
        {
            this.delimiter = delimiter;
        }

        public override string Text
        {
            get
            {
                var sb = new StringBuilder();

                // Add header

                sb.Append("Index");
                sb.Append(delimiter).Append("Item");
                sb.Append(delimiter).Append("Type");
                if (IncludeInput)
                {
                    sb.Append(delimiter).Append("Input");
                }
                if (IncludeOutput)
                {
                    sb.Append(delimiter).Append("Output");
                }
                sb.Append(Environment.NewLine);

                // Add rows

                foreach (var entry in BsfnDataModel.Parameters)
                {
                    var index = entry.Key;
                    var row = entry.Value;

                    sb.Append(index);
                    sb.Append(delimiter).Append(row.Item);
                    sb.Append(delimiter).Append(row.Type);
                    if (IncludeInput)
                    {
                        // With any delimiter other than a comma, such as a tab, the value is
                        // written as it stands.
                        sb.Append(delimiter).Append(delimiter == ',' ? CsvEncode(row.InputValue) : row.InputValue);
                    }
                    if (IncludeOutput)
                    {
                        sb.Append(delimiter).Append(delimiter == ',' ? CsvEncode(row.OutputValue) : row.OutputValue);
                    }
                    sb.Append(Environment.NewLine);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// A field that contains a double quote, a comma or a line feed is quoted.
        /// </summary>
        private static readonly char[] CsvChars = { '\"', ',', '\n' };

        /// <summary>
        /// Wraps the value in quotes and doubles its inner quotes only when one of those characters
        /// occurs, so a,"b becomes "a,""b" and plain text passes through unchanged.
        /// </summary>
        private static string CsvEncode(string input)
        {
            return input.IndexOfAny(CsvChars) == -1 ? input : $"\"{input.Replace("\"", "\"\"")}\"";
        }
    }
}
