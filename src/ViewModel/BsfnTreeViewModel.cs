using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JDELogAnalyzer.Model;

namespace JDELogAnalyzer.ViewModel
{
    /// <summary>
    /// The top-level calls of the tree. Filter always starts from the full list given to the
    /// constructor and replaces the items in place, so the tree shows the result at once.
    /// </summary>
    public class BsfnTreeViewModel
    {
        private readonly List<BsfnDataModel> bsfnDataModels;

        public BsfnTreeViewModel(List<BsfnDataModel> bsfnDataModels)
        {
            this.bsfnDataModels = bsfnDataModels;
            Items = new ObservableCollection<BsfnTreeViewItemViewModel>(
                bsfnDataModels.Select(bsfnDataModel => new BsfnTreeViewItemViewModel(bsfnDataModel)));
        }

        public ObservableCollection<BsfnTreeViewItemViewModel> Items { get; }

        /// <summary>
        /// Keeps the calls that match, with the calls above them. An empty filter matches anything,
        /// and every comparison ignores case.
        /// </summary>
        public void Filter(string bsfnName, string parameterName, string inputValue, string outputValue)
        {
            Items.Clear();
            foreach (BsfnTreeViewItemViewModel item in Filter(bsfnDataModels, bsfnName, parameterName, inputValue, outputValue))
            {
                Items.Add(item);
            }
        }

        private static List<BsfnTreeViewItemViewModel> Filter(List<BsfnDataModel> bsfnDataModels, string bsfnName,
            string parameterName, string inputValue, string outputValue)
        {
            List<BsfnTreeViewItemViewModel> items = new List<BsfnTreeViewItemViewModel>();
            foreach (BsfnDataModel bsfnDataModel in bsfnDataModels)
            {
                List<BsfnTreeViewItemViewModel> children = Filter(bsfnDataModel.Children, bsfnName, parameterName, inputValue, outputValue);
                if (children.Count > 0 || IsMatch(bsfnDataModel, bsfnName, parameterName, inputValue, outputValue))
                {
                    items.Add(new BsfnTreeViewItemViewModel(bsfnDataModel, children));
                }
            }

            return items;
        }

        private static bool IsMatch(BsfnDataModel bsfnDataModel, string bsfnName, string parameterName, string inputValue,
            string outputValue)
        {
            if (!bsfnDataModel.Name.ContainsIgnoreCase(bsfnName))
            {
                return false;
            }

            // Without a parameter filter the name decides; with one, a single parameter must match
            // all three.
            return new[] { parameterName, inputValue, outputValue }.All(string.IsNullOrEmpty)
                   || bsfnDataModel.Parameters.Values.Any(parameter => parameter.Item.ContainsIgnoreCase(parameterName)
                                                                       && parameter.InputValue.ContainsIgnoreCase(inputValue)
                                                                       && parameter.OutputValue.ContainsIgnoreCase(outputValue));
        }
    }
}
