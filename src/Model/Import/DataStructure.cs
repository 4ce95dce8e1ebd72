/*
 * Holds one dumped data-structure block while the parser reads it. It keeps the block's name, its
 * direction, its argument items in log order, the SQL lines seen while reading it and, for output
 * blocks, the return value.
 */
using System.Collections.Generic;

namespace JDELogAnalyzer.Model.Import
{
    class DataStructure
    {
        public List<DataItem> DataItems { get; } = new List<DataItem>();

        public DataStructure(string name, int lineNumber)
        {
            Name = name;
            LineNumber = lineNumber;
        }

        public int LineNumber { get; internal set; }

        public string Name { get; }

        public string Direction { get; set; }

        public int ReturnValue { get; set; }

        public List<SqlQueryDataModel> Queries { get; internal set; }

        /// <summary>
        /// Counts every line consumed for this block, including lines read after its end while
        /// searching for the return value. The parser adds this count to its running total.
        /// </summary>
        public int LinesRead { get; set; }

        public class DataItem
        {
            public DataItem(int index, string item, string type, string value)
            {
                Index = index;
                Item = item;
                Type = type;
                Value = value;
            }

            public int Index { get; }

            public string Item { get; }

            public string Type { get; }

            public string Value { get; }
        }
    }
}
