/*
 * One logged business-function call, with its parameters by index, its nested calls and its return
 * value. It is linked both ways, so the parser can climb back to the caller when an output block
 * closes.
 */
using JDELogAnalyzer.Annotations;
using System.Collections.Generic;

namespace JDELogAnalyzer.Model
{
    public class BsfnDataModel
    {
        [NotNull]
        public string Name { get; }

        /// <summary>
        /// SortedList keeps parameters in index order, and assigning an index that already exists
        /// replaces that entry.
        /// </summary>
        public SortedList<int, BsfnParameterDataModel> Parameters { get; set; } = new SortedList<int, BsfnParameterDataModel>();

        public List<BsfnDataModel> Children { get; } = new List<BsfnDataModel>();

        public int ReturnValue { get; set; }

        public int LineNumber { get; }

        public BsfnDataModel Parent { get; set; }

        public BsfnDataModel([NotNull] string name, [CanBeNull] BsfnDataModel parent, int lineNumber)
        {
            Name = name;
            Parent = parent;
            LineNumber = lineNumber;
        }

        public void AddChild(BsfnDataModel child)
        {
            Children.Add(child);
        }
    }
}
