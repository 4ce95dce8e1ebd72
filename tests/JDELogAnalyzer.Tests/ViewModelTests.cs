/*
 * Drives the tree, parameter grid and SQL list view models with a parsed log: Outer calling Inner,
 * then a separate Other call. Shape prints a tree as names with children in brackets, so a whole
 * filtered tree can be compared as one string.
 */
using System.ComponentModel;
using System.Linq;
using JDELogAnalyzer.Model;
using JDELogAnalyzer.ViewModel;

namespace JDELogAnalyzer.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// Outer(szName Smith, mnAmount 5 -> 7) calling Inner(cFlag Y -> N), then Other(cFlag Z).
        /// </summary>
        private static LogFileDataModel ParseLog()
        {
            return TestLog.Parse(TestLog.NestedCalls.Concat(new[]
            {
                TestLog.Start("Other"), TestLog.In(1, "cFlag", "CHAR", "Z"), TestLog.End("Other"),
                TestLog.Start("Other"), TestLog.Out(1, "cFlag", "CHAR", "Z"), TestLog.End("Other"), TestLog.Return(0, "Other")
            }).ToArray());
        }

        private static string Shape(BsfnTreeViewModel tree)
        {
            return string.Join(" ", tree.Items.Select(Shape));
        }

        private static string Shape(BsfnTreeViewItemViewModel item)
        {
            // A leaf prints its name alone, and a parent prints Name(child child).
            return item.Children.Count == 0
                ? item.BsfnDataModel.Name
                : item.BsfnDataModel.Name + "(" + string.Join(" ", item.Children.Select(Shape)) + ")";
        }

        [Fact]
        public void FilterKeepsMatchingCallsWithTheCallsAboveThem()
        {
            BsfnTreeViewModel tree = new BsfnTreeViewModel(ParseLog().BsfnDataModels);
            Assert.Equal("Outer(Inner) Other", Shape(tree));

            // The name filter ignores case, and Outer stays because it sits above the match.
            tree.Filter("INNER", "", "", "");
            Assert.Equal("Outer(Inner)", Shape(tree));

            // cflag with input y and output N matches Inner's parameter, but not Other's cFlag Z.
            tree.Filter("", "cflag", "y", "N");
            Assert.Equal("Outer(Inner)", Shape(tree));

            // Outer's name contains out and its mnAmount output is 7. Inner matches neither, so
            // Outer is shown without children.
            tree.Filter("out", "", "", "7");
            Assert.Equal("Outer", Shape(tree));

            // All three parameter filters must match the same parameter.
            tree.Filter("", "szName", "", "7");
            // szName matches the name filter but its output is Smith, and mnAmount's output is 7
            // but its name differs, so nothing matches.
            Assert.Equal("", Shape(tree));

            // Each Filter starts again from the full list, so Other comes back after the empty
            // result.
            tree.Filter("other", "", "", "");
            Assert.Equal("Other", Shape(tree));
        }

        [Fact]
        public void HighlightMarksRowsWhoseOutputDiffersFromTheirInput()
        {
            BsfnDataModel outer = ParseLog().BsfnDataModels[0];
            ParameterDataGridModel grid = new ParameterDataGridModel(outer.Parameters);
            string? changed = null;
            // Records the first Rows notification, which shows that the setter tells the grid to
            // rebuild its rows.
            grid.PropertyChanged += (sender, e) => changed ??= e.PropertyName == nameof(grid.Rows) ? e.PropertyName : null;

            Assert.Equal(new[] { 1, 2 }, grid.Rows.Select(row => row.Index));
            Assert.DoesNotContain(grid.Rows, row => row.IsHighlighted);

            grid.HighlightDifferences = true;
            Assert.Equal(nameof(grid.Rows), changed);
            // Only mnAmount changed (5 to 7); szName stayed Smith.
            Assert.Equal(new[] { false, true }, grid.Rows.Select(row => row.IsHighlighted));
            Assert.Equal("mnAmount", grid.Rows[1].Parameter.Item);
        }

        [Fact]
        public void SqlQueryItemsGiveTheirTextForCopying()
        {
            SqlQueryListViewModel list = new SqlQueryListViewModel(ParseLog().SqlQueries);

            SqlQueryListViewItemViewModel item = list.SqlQueryListViewItemViewModels[1];
            Assert.Equal("UPDATE F4211 SET SDLNTY = 'S'", item.ToString());
            Assert.Equal(6, item.SqlQuery.LineNumber);
            Assert.Equal(3, list.SqlQueryListViewItemViewModels.Count);
        }
    }
}
