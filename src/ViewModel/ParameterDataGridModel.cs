using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace JDELogAnalyzer.ViewModel
{
    /// <summary>
    /// The rows of the parameter grid. Switching HighlightDifferences builds the rows again, so the
    /// grid shows the marks at once.
    /// </summary>
    public class ParameterDataGridModel : INotifyPropertyChanged
    {
        private readonly SortedList<int, BsfnParameterDataModel> parameters;

        private bool highlightDifferences;

        public ParameterDataGridModel(SortedList<int, BsfnParameterDataModel> parameters)
        {
            this.parameters = parameters;
        }

        public List<ParameterDataGridRow> Rows => parameters
            .Select(entry => new ParameterDataGridRow(entry.Key, entry.Value,
                highlightDifferences && entry.Value.OutputValue != entry.Value.InputValue))
            .ToList();

        public bool HighlightDifferences
        {
            get => highlightDifferences;
            set
            {
                highlightDifferences = value;
                OnPropertyChanged(nameof(HighlightDifferences));
                OnPropertyChanged(nameof(Rows));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null!)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One grid row: the parameter's index and data, and whether it is marked as changed.
    /// </summary>
    public class ParameterDataGridRow
    {
        public ParameterDataGridRow(int index, BsfnParameterDataModel parameter, bool isHighlighted)
        {
            Index = index;
            Parameter = parameter;
            IsHighlighted = isHighlighted;
        }

        public int Index { get; }

        public BsfnParameterDataModel Parameter { get; }

        public bool IsHighlighted { get; }
    }
}
