namespace JDELogAnalyzer.Model
{
    /// <summary>
    /// One SQL statement found in the log, with the 1-based number of the line it was read from.
    /// </summary>
    public class SqlQueryDataModel
    {
        public SqlQueryDataModel(string text, int lineNumber)
        {
            Text = text;
            LineNumber = lineNumber;
        }

        public string Text { get; }

        public int LineNumber { get; }
    }
}
