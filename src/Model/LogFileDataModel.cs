/*
 * Holds the result of parsing one log file: the numbered display lines, the SQL queries found, the
 * top-level business-function calls and, if parsing stopped on an exception, its message.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JDELogAnalyzer.Annotations;

namespace JDELogAnalyzer.Model
{
    public class LogFileDataModel : INotifyPropertyChanged
    {
        private List<string> lines = new List<string>();

        [NotNull]
        public List<string> Lines
        {
            get => lines;
            // Replacing the list notifies listeners, but adding to the existing list does not.
            set
            {
                lines = value;
                OnPropertyChanged(nameof(Lines));
            }
        }

        [CanBeNull]
        public List<SqlQueryDataModel> SqlQueries { get; internal set; } = new List<SqlQueryDataModel>();

        [NotNull]
        public List<BsfnDataModel> BsfnDataModels { get; } = new List<BsfnDataModel>();

        /// <summary>
        /// Stays null unless the parse loop caught an exception.
        /// </summary>
        [CanBeNull]
        public string FatalError { get; internal set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
