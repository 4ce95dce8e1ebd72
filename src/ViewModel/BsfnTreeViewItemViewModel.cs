/*
 * Wraps one call for the tree view. The one-argument constructor builds the whole subtree by
 * recursing into the call's children, while filtering passes an already pruned child list.
 */
using System.Collections.Generic;
using System.Linq;
using JDELogAnalyzer.Model;

namespace JDELogAnalyzer.ViewModel
{
    /// <summary>
    /// One call in the tree, with the child items shown under it.
    /// </summary>
    public class BsfnTreeViewItemViewModel
    {
        public BsfnTreeViewItemViewModel(BsfnDataModel bsfnDataModel)
            : this(bsfnDataModel, bsfnDataModel.Children.Select(child => new BsfnTreeViewItemViewModel(child)).ToList())
        {
        }

        /// <summary>
        /// Uses the children as given, so a filtered list may hide some of the call's own children.
        /// </summary>
        public BsfnTreeViewItemViewModel(BsfnDataModel bsfnDataModel, List<BsfnTreeViewItemViewModel> children)
        {
            BsfnDataModel = bsfnDataModel;
            Children = children;
        }

        public BsfnDataModel BsfnDataModel { get; }

        public List<BsfnTreeViewItemViewModel> Children { get; }
    }
}
