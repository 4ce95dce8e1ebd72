/*
 * Base for exporters that render one business-function call, held in a BsfnDataModel, as text.
 * Each subclass builds its output in the Text getter from BsfnDataModel.Parameters, a SortedList
 * keyed by parameter index. The three flags set by the caller decide which columns or statements
 * appear. The Max*Length helpers give the column widths that aligned layouts need.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JDELogAnalyzer.Model.Export
{
    abstract class BsfnExporter
    {
        protected readonly BsfnDataModel BsfnDataModel;

        protected BsfnExporter(BsfnDataModel bsfnDataModel)
        {
            this.BsfnDataModel = bsfnDataModel;
        }

        public abstract string Text { get; }

        /// <summary>
        /// The flags are read each time Text is evaluated, so they must be set before Text is read.
        /// </summary>
        public bool IncludeInput { get; set; }
        public bool ExcludeEmptyInput { get; set; }
        public bool IncludeOutput { get; set; }

        /// <summary>
        /// Returns endIndex - startIndex spaces, or an empty string when startIndex is past
        /// endIndex; for example Space(3, 7) gives four spaces and Space(7, 3) gives "".
        /// </summary>
        protected static string Space(int startIndex, int endIndex)
        {
            return (startIndex <= endIndex) ? new string(' ', endIndex - startIndex) : "";
        }

        /// <summary>
        /// Returns the longest Type among the kept rows; rows whose IsInputEmpty is true are
        /// dropped when excludeBlankAndZeroInput is set. The result is 0 when no rows remain, and
        /// with includeHeading it is never less than the heading's width: types STRING and CHAR
        /// give 6, and no rows give 4. The three helpers below work the same way for Item,
        /// InputValue and OutputValue.
        /// </summary>
        protected static int MaxTypeLength(SortedList<int, BsfnParameterDataModel> parameters, bool excludeBlankAndZeroInput, bool includeHeading)
        {
            var lengths = parameters.Where(x => (!excludeBlankAndZeroInput || !x.Value.IsInputEmpty)).Select(x => x.Value.Type.Length);
            var result = lengths.Any() ? lengths.Max() : 0;

            return includeHeading ? Math.Max(result, "Type".Length) : result;
        }
        protected static int MaxItemLength(SortedList<int, BsfnParameterDataModel> parameters, bool excludeBlankAndZeroInput, bool includeHeading)
        {
            var lengths = parameters.Where(x => (!excludeBlankAndZeroInput || !x.Value.IsInputEmpty)).Select(x => x.Value.Item.Length);
            var result = lengths.Any() ? lengths.Max() : 0;

            return includeHeading ? Math.Max(result, "Item".Length) : result;
        }
        protected static int MaxInputLength(SortedList<int, BsfnParameterDataModel> parameters, bool excludeBlankAndZeroInput, bool includeHeading)
        {
            var lengths = parameters.Where(x => (!excludeBlankAndZeroInput || !x.Value.IsInputEmpty)).Select(x => x.Value.InputValue.Length);
            var result = lengths.Any() ? lengths.Max() : 0;

            return includeHeading ? Math.Max(result, "Input".Length) : result;
        }
        protected static int MaxOutputLength(SortedList<int, BsfnParameterDataModel> parameters, bool excludeBlankAndZeroInput, bool includeHeading)
        {
            var lengths = parameters.Where(x => (!excludeBlankAndZeroInput || !x.Value.IsInputEmpty)).Select(x => x.Value.OutputValue.Length);
            var result = lengths.Any() ? lengths.Max() : 0;

            return includeHeading ? Math.Max(result, "Output".Length) : result;
        }
    }
}
