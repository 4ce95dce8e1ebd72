/*
 * Opens a log file through a dialog, Ctrl+O or drag-and-drop, and parses it on a BackgroundWorker
 * with LogFileParser. When parsing succeeds, it builds a BSFN tree model and an SQL query list
 * from the result, and the window binds to itself so its properties raise PropertyChanged.
 * Selecting a tree item fills the parameter grid. Filters rebuild or filter the tree, or refresh
 * the SQL list view. A repair path chooses a file the same way and runs
 * LogFileParser.RepairLogFile on a worker. ApplicationDataModel is the shared state: go-to-line
 * indexes its Lines, and clearing the filters rebuilds the tree from its BSFN list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JDELogAnalyzer.Annotations;
using JDELogAnalyzer.Model;
using JDELogAnalyzer.Model.Import;
using JDELogAnalyzer.ViewModel;
using Microsoft.Win32;

namespace JDELogAnalyzer.View
{
	public partial class MainWindow : Window, INotifyPropertyChanged
	{
		/// <summary>
		/// Starts as an empty model so bindings have a source before any file loads. It is set to
		/// null when a parse completes and is only replaced when that parse produced BSFN or SQL
		/// output.
		/// </summary>
		private LogFileDataModel dataModel = new LogFileDataModel();
		public LogFileDataModel ApplicationDataModel
		{
			get => dataModel;
			set
			{
				dataModel = value;
				OnPropertyChanged(nameof(ApplicationDataModel));
			}
		}

		/// <summary>
		/// Auto-property with no notification, so code that assigns it must call
		/// OnPropertyChanged(nameof(BsfnTreeViewModel)) itself, as the parse completion and
		/// FilterTreeViewAsync do. Otherwise the tree binding keeps showing the old model.
		/// </summary>
		public BsfnTreeViewModel? BsfnTreeViewModel { get; set; }

		/// <summary>
		/// Set from the tree selection. ShowExportWindow exports this item and does nothing while
		/// it is null.
		/// </summary>
		private BsfnTreeViewItemViewModel? selectedBsfnTreeViewItemViewModel;
		public BsfnTreeViewItemViewModel? SelectedBsfnTreeViewItemViewModel
		{
			get => selectedBsfnTreeViewItemViewModel;
			set
			{
				selectedBsfnTreeViewItemViewModel = value;
				OnPropertyChanged(nameof(SelectedBsfnTreeViewItemViewModel));
			}
		}

		/// <summary>
		/// Rebuilt from the item's parameters each time a tree item is selected, and set to null
		/// when a new load starts. The highlight check box handlers therefore check it for null
		/// before use.
		/// </summary>
		private ParameterDataGridModel? parameterDataGridModel;
		public ParameterDataGridModel? ParameterDataGridModel
		{
			get => parameterDataGridModel;
			set
			{
				parameterDataGridModel = value;
				OnPropertyChanged(nameof(ParameterDataGridModel));
			}
		}

		/// <summary>
		/// Does not notify on set. The SQL list view's ItemsSource is assigned directly in code
		/// after this is built.
		/// </summary>
		public SqlQueryListViewModel? SqlQueryListViewModel { get; set; }

		/// <summary>
		/// FilterTreeViewAsync reads the four BSFN filter strings together. When all are empty, it
		/// rebuilds the full tree instead of filtering.
		/// </summary>
		private string bsfnNameFilter = "";
		public string BsfnNameFilter
		{
			get => bsfnNameFilter;
			set
			{
				bsfnNameFilter = value;
				OnPropertyChanged(nameof(BsfnNameFilter));
			}
		}

		private string parameterNameFilter = "";
		public string ParameterNameFilter
		{
			get => parameterNameFilter;
			set
			{
				parameterNameFilter = value;
				OnPropertyChanged(nameof(ParameterNameFilter));
			}
		}

		private string inputValueFilter = "";
		public string InputValueFilter
		{
			get => inputValueFilter;
			set
			{
				inputValueFilter = value;
				OnPropertyChanged(nameof(InputValueFilter));
			}
		}

		private string outputValueFilter = "";
		public string OutputValueFilter
		{
			get => outputValueFilter;
			set
			{
				outputValueFilter = value;
				OnPropertyChanged(nameof(OutputValueFilter));
			}
		}

		/// <summary>
		/// SqlQueryTextFilter reads this value for each row whenever the SQL list view is
		/// refreshed; an empty value lets every query through.
		/// </summary>
		private string sqlQueryFilter = "";
		public string SqlQueryFilter
		{
			get => sqlQueryFilter;
			set
			{
				sqlQueryFilter = value;
				OnPropertyChanged(nameof(SqlQueryFilter));
			}
		}

		/// <summary>
		/// LoadFile appends the opened file name, so a path ending in trace.log gives the
		/// application title followed by " - trace.log".
		/// </summary>
		private string dynamicTitle = AppInfo.Title;
		public string DynamicTitle
		{
			get => dynamicTitle;
			set
			{
				dynamicTitle = value;
				OnPropertyChanged(nameof(DynamicTitle));
			}
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		public MainWindow()
		{
			InitializeComponent();

			// The progress bar, tabs and status bar stay hidden until LoadFile or RepairFile shows
			// them, while the open and repair buttons remain visible.
			ProgressBar.Visibility = Visibility.Hidden;
			MainTabControl.Visibility = Visibility.Hidden;
			MainStatusBar.Visibility = Visibility.Hidden;

			// The window is its own binding source
			DataContext = this;

			// Keyboard shortcut to open the file dialog (Ctrl + O)
			RoutedCommand openCommand = new RoutedCommand();
			// Each shortcut gets its own RoutedCommand bound on the window. The handlers forward
			// to the same helpers that the toolbar buttons use.
			openCommand.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(openCommand, OpenCommand));

			// Keyboard shortcut to export the selected BSFN data (Ctrl + E)
			RoutedCommand exportCommand = new RoutedCommand();
			exportCommand.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(exportCommand, ExportCommand));

			// Keyboard shortcut to show about page (Ctrl + I)
			RoutedCommand aboutCommand = new RoutedCommand();
			aboutCommand.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(aboutCommand, AboutCommand));
		}

		private void OpenCommand(object sender, ExecutedRoutedEventArgs e)
		{
			// A cancelled dialog gives null, and nothing is loaded or reset.
			string? path = OpenFile();
			if (path == null)
			{
				return;
			}

			LoadFile(path);
		}

		private void ExportCommand(object sender, ExecutedRoutedEventArgs e)
		{
			ShowExportWindow();
		}

		private void AboutCommand(object sender, ExecutedRoutedEventArgs e)
		{
			ShowAboutWindow();
		}

		private void AboutButton_Click(object sender, RoutedEventArgs e)
		{
			ShowAboutWindow();
		}

		private void OpenButton_Click(object sender, RoutedEventArgs e)
		{
			string? path = OpenFile();
			if (path == null)
			{
				return;
			}

			LoadFile(path);
		}

		private void ExportButton_OnClick(object sender, RoutedEventArgs e)
		{
			ShowExportWindow();
		}

		private void RepairButton_Click(object sender, RoutedEventArgs e)
		{
			// Picks the file with the same dialog as opening, but passes it to RepairFile. No data
			// is parsed or displayed afterwards; only a completion message is shown.
			string? path = OpenFile();
			if (path == null)
			{
				return;
			}

			RepairFile(path);
		}

		private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// e.NewValue is cast directly, so every tree item must be a BsfnTreeViewItemViewModel.
			// When the selection becomes null, the parameter grid keeps its previous model.
			SelectedBsfnTreeViewItemViewModel = (BsfnTreeViewItemViewModel)e.NewValue;

			if (selectedBsfnTreeViewItemViewModel == null)
			{
				return;
			}

			// The grid model is new for each selection; its HighlightDifferences flag is not
			// copied from the check box here.
			ParameterDataGridModel = new ParameterDataGridModel(SelectedBsfnTreeViewItemViewModel!.BsfnDataModel.Parameters);

			// Without this, column widths sized for the previous BSFN would carry over to the new
			// one.
			ResetColumnWidths();
		}

		private void HighlightDifferencesCheckBox_OnChecked(object sender, RoutedEventArgs e)
		{
			if (ParameterDataGridModel != null)
			{
				ParameterDataGridModel.HighlightDifferences = true;
			}
		}

		private void HighlightDifferencesCheckBox_OnUnchecked(object sender, RoutedEventArgs e)
		{
			if (ParameterDataGridModel != null)
			{
				ParameterDataGridModel.HighlightDifferences = false;
			}
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null!)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private void ApplyBsfnFiltersButton_OnClick(object sender, RoutedEventArgs e)
		{
			// The returned task is not awaited; FilterTreeViewAsync catches and shows its own
			// errors.
			FilterTreeViewAsync();
		}

		private void BsfnFilterTextBox_OnKeyDown(object sender, KeyEventArgs e)
		{
			// The BSFN filter runs only on Enter, while the SQL filter box also refreshes on every
			// text change.
			if (e.Key != Key.Return)
			{
				return;
			}

			FilterTreeViewAsync();
		}

		private void SqlQueryFilterTextBox_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
			{
				return;
			}

			FilterListViewAsync();
		}

		private void ResetBsfnFiltersButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Clearing all four filters sends FilterTreeViewAsync down its rebuild branch, which
			// restores the unfiltered tree.
			BsfnNameFilter = "";
			ParameterNameFilter = "";
			InputValueFilter = "";
			OutputValueFilter = "";

			FilterTreeViewAsync();
		}

		// Command for showing details in the log file
		public static readonly RoutedUICommand GoToLine = new RoutedUICommand("Go to line #", "GoToLine", typeof(MainWindow), new InputGestureCollection { new KeyGesture(Key.G, ModifierKeys.Control) });

		private void GoToLineCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			Console.WriteLine($"{BsfnTreeView}, {BsfnTreeView?.SelectedItem ?? "no selected item"}");
			// Enabled when either the SQL list or the tree has a selection. The command can
			// therefore be enabled while the sender is the control without a selection, and the
			// executed handler then returns without acting.
			e.CanExecute = (SqlQueryListView != null && SqlQueryListView.SelectedItem != null) || (BsfnTreeView != null && BsfnTreeView.SelectedItem != null);
		}

		private void GoToLineCmdExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			int? lineNumber = null;
			if (sender is ListView listView)
			{
				SqlQueryListViewItemViewModel sqlQueryListViewItemViewModel = listView.SelectedItem as SqlQueryListViewItemViewModel;
				if (sqlQueryListViewItemViewModel == null)
				{
					return;
				}

				lineNumber = sqlQueryListViewItemViewModel.SqlQuery.LineNumber - 1;
			}

			if (sender is TreeView treeView)
			{
				BsfnTreeViewItemViewModel bsfnTreeViewItemViewModel = treeView.SelectedItem as BsfnTreeViewItemViewModel;
				if (bsfnTreeViewItemViewModel == null)
				{
					return;
				}

				lineNumber = bsfnTreeViewItemViewModel.BsfnDataModel.LineNumber - 1;
			}

			if (!lineNumber.HasValue)
			{
				return;
			}

			// Switch to the log file window
			MainTabControl.SelectedIndex = 2;

			// Find the corresponding line number on the log file screen
			string lineToLocate = ApplicationDataModel.Lines[(int)lineNumber];

			// Scroll to it
			LogListView.ScrollIntoView(lineToLocate);
			LogListView.SelectedItem = lineToLocate;
		}

		/// <summary>
		/// Determines whether an SQL query is selected so that the user can press ctrl + C
		/// </summary>
		private void CtrlCCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Only the SQL list is checked, so Ctrl+C is unavailable for tree selections.
			e.CanExecute = SqlQueryListView != null && SqlQueryListView?.SelectedItem != null;
		}

		/// <summary>
		/// Copies the selected item to the clipboard
		/// </summary>
		private void CtrlCCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The sender is cast to ListView, so this binding must sit on a list view. Every
			// selected row is copied, not just the focused one.
			ListView listView = (ListView)sender;
			CopyToClipboard(listView.SelectedItems);
		}

		private void RightClickCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = SqlQueryListView != null && SqlQueryListView?.SelectedItem != null;
		}

		private void RightClickCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			// Menu items other than CopyMenuItem are ignored. The copy always reads
			// SqlQueryListView's selection.
			if (menuItem.Name != "CopyMenuItem")
			{
				return;
			}

			CopyToClipboard(SqlQueryListView.SelectedItems);
		}

		private void SqlQueryFilterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			// Every keystroke starts a refresh through FilterListViewAsync, each with its own 50
			// ms delay.
			FilterListViewAsync();
		}

		private void ActivateButton_OnClick(object sender, RoutedEventArgs e)
		{
			Activate();
		}

		private void MainWindow_Drop(object sender, DragEventArgs e)
		{
			// Other data formats are ignored, and only the first dropped file is loaded.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[]? filenames = e.Data.GetData(DataFormats.FileDrop) as string[];

				if (filenames == null || filenames.Length == 0)
				{
					return;
				}

				LoadFile(filenames[0]);
			}
		}

		#region Helper methods

		/// <summary>
		/// Opens an OpenFileDialog
		/// </summary>
		/// <returns>
		/// The selected filepath or <b>null</b> if no file was selected
		/// </returns>
		private string? OpenFile()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				Title = "Open Log File",
				Filter = "Log files (.log)|*.log|All Files|*.*"
			};

			// ShowDialog returns bool?, so both false (cancel) and null count as no selection.
			return openFileDialog.ShowDialog() == true ? openFileDialog.FileName : null;
		}

		/// <summary>
		/// Open a file in a background worker
		/// </summary>
		/// <param name="path">The path to the log file</param>
		private void LoadFile(string path)
		{
			// Checked before any UI change, so a missing file leaves the current view and title
			// untouched.
			if (!System.IO.File.Exists(path))
			{
				MessageBox.Show("File not found: " + path);
				return;
			}

			DynamicTitle = AppInfo.Title + " - " + System.IO.Path.GetFileName(path);

			MainStatusBar.Visibility = Visibility.Visible;
			ProgressBar.Visibility = Visibility.Visible;
			OpenButton.Visibility = Visibility.Hidden;
			RepairButton.Visibility = Visibility.Hidden;
			MainTabControl.Visibility = Visibility.Hidden;

			// Clears the selection and grid before parsing, so parameters from the previous log
			// are not shown. The old tree and SQL list are cleared later by the completion
			// handler.
			SelectedBsfnTreeViewItemViewModel = null;
			ParameterDataGridModel = null;

			// A new worker is used per load. DoWork runs off the UI thread, and its result reaches
			// the completion handler through e.Result. The open and repair buttons stay hidden
			// until that handler runs.
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += BackgroundWorker_ParseLogFile;
			backgroundWorker.RunWorkerCompleted += BackgroundWorker_ParseLogFileCompleted;
			backgroundWorker.RunWorkerAsync(path);
		}

		/// <summary>
		/// Repair a file in a background worker
		/// </summary>
		/// <param name="path">The path to the log file</param>
		private void RepairFile(string path)
		{
			if (!System.IO.File.Exists(path))
			{
				MessageBox.Show("File not found: " + path);
				return;
			}

			// Shows the same busy state as LoadFile, but leaves the title, selection and loaded
			// data as they are.
			MainStatusBar.Visibility = Visibility.Visible;
			ProgressBar.Visibility = Visibility.Visible;
			OpenButton.Visibility = Visibility.Hidden;
			RepairButton.Visibility = Visibility.Hidden;
			MainTabControl.Visibility = Visibility.Hidden;

			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += BackgroundWorker_RepairLogFile;
			backgroundWorker.RunWorkerCompleted += BackgroundWorker_RepairLogFileCompleted;
			backgroundWorker.RunWorkerAsync(path);
		}

		private void BackgroundWorker_ParseLogFile(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread, so the parser's progress callbacks go through
			// BackgroundWorker_OnProgressUpdate, which switches to the dispatcher. An exception
			// thrown here arrives as e.Error in the completion handler.
			string filepath = (string)e.Argument;
			LogFileParser logParser = new LogFileParser();

			logParser.OnProgressUpdate += BackgroundWorker_OnProgressUpdate;
			e.Result = logParser.ParseLogFile(filepath);
		}

		private void BackgroundWorker_RepairLogFile(object sender, DoWorkEventArgs e)
		{
			string filepath = (string)e.Argument;
			LogFileParser logParser = new LogFileParser();

			logParser.OnProgressUpdate += BackgroundWorker_OnProgressUpdate;
			// Sets no result; the completion handler only checks e.Error.
			logParser.RepairLogFile(filepath);
		}

		private void BackgroundWorker_ParseLogFileCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Clears the previous data and views before any check, so every outcome, including
			// errors, leaves no stale log displayed. The UI controls are restored before the error
			// checks for the same reason.
			ApplicationDataModel = null;
			BsfnTreeViewModel = null;
			SqlQueryListViewModel = null;
			OnPropertyChanged(nameof(BsfnTreeViewModel));
			SqlQueryListView.ItemsSource = null;

			StatusLabel.Text = "Ready";
			ProgressBar.Value = 0;
			ProgressBar.Visibility = Visibility.Hidden;
			MainTabControl.Visibility = Visibility.Visible;
			OpenButton.Visibility = Visibility.Visible;
			RepairButton.Visibility = Visibility.Visible;

			// The parser threw, for example because the file could not be read.
			if (e.Error != null)
			{
				new MessageWindow { Owner = this, Title = "Error", Message = e.Error.Message }.ShowDialog();
				return;
			}

			// Reached only when DoWork threw nothing, so Result holds the parser's
			// LogFileDataModel.
			LogFileDataModel logFile = (LogFileDataModel)e.Result;

			if (logFile.FatalError != null)
			{
				// Handle fatal errors
				new MessageWindow { Owner = this, Title = "Error", Message = logFile.FatalError }.ShowDialog();

				return;
			}

			// Change this if a new result set is added
			if (logFile.BsfnDataModels.Count == 0 && logFile.SqlQueries.Count == 0)
			{
				new MessageWindow { Owner = this, Title = "Error", Message = "The selected file does not contain any JDE BSFN or SQL query output." }.ShowDialog();
				return;
			}

			// Assigned only after all checks pass, so ApplicationDataModel stays null after any
			// failed load.
			ApplicationDataModel = logFile;

			// Create the BSFN model
			BsfnTreeViewModel = new BsfnTreeViewModel(logFile.BsfnDataModels);

			// Create the SQL view
			SqlQueryListViewModel = new SqlQueryListViewModel(logFile.SqlQueries);
			// The filter predicate is attached to the default view of this source.
			// FilterListViewAsync later refreshes that same view, which re-runs SqlQueryTextFilter
			// on every item.
			SqlQueryListView.ItemsSource = SqlQueryListViewModel.SqlQueryListViewItemViewModels;
			CollectionViewSource.GetDefaultView(SqlQueryListView.ItemsSource).Filter = SqlQueryTextFilter;

			OnPropertyChanged(nameof(BsfnTreeViewModel));
			OnPropertyChanged(nameof(SqlQueryListViewModel));
		}

		private void BackgroundWorker_RepairLogFileCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			StatusLabel.Text = "Ready";
			ProgressBar.Value = 0;
			ProgressBar.Visibility = Visibility.Hidden;
			MainTabControl.Visibility = Visibility.Visible;
			OpenButton.Visibility = Visibility.Visible;
			RepairButton.Visibility = Visibility.Visible;

			if (e.Error != null)
			{
				new MessageWindow { Owner = this, Title = "Error", Message = e.Error.Message }.ShowDialog();
				return;
			}

			new MessageWindow { Owner = this, Title = "Finished", Message = "The selected file has been repaired." }.ShowDialog();
		}

		private void BackgroundWorker_OnProgressUpdate(int linesRead, int percentProgress)
		{
			// Called from the worker thread, so all control updates go through Dispatcher.Invoke.
			// A linesRead of 0 marks the phase before lines are counted, shown as an indeterminate
			// bar. For example, (12000, 40) shows "Processed 12,000 lines" (grouped per the
			// current culture) with the bar at 40.
			Dispatcher.Invoke(() =>
			{
				if (linesRead > 0)
				{
					// Loading results
					StatusLabel.Text = $"Processed {linesRead:N0} lines";
					ProgressBar.IsIndeterminate = false;
				}
				else
				{
					// Initial loading
					StatusLabel.Text = "Gathering info...";
					ProgressBar.IsIndeterminate = true;
				}

				ProgressBar.Value = percentProgress;
			});
		}

		private void ShowLoadingStateWithStatusLabel(bool isLoading, string statusLabelText)
		{
			// Called in pairs around filtering: true before, false after. In between, the tree and
			// SQL list are collapsed and their grids disabled.
			StatusLabel.Text = statusLabelText;

			// Can't cancel, prevent them from using the tree
			BsfnTreeView.Visibility = (isLoading ? Visibility.Collapsed : Visibility.Visible);
			TreeViewGrid.IsEnabled = !isLoading;

			// Can't stop searching, prevent them from trying
			ListViewGrid.IsEnabled = !isLoading;

			// Hide the SQL query list while filtering
			SqlQueryListView.Visibility = (isLoading ? Visibility.Collapsed : Visibility.Visible);
		}

		private void ShowAboutWindow()
		{
			// Opens a non-modal window owned by the main window.
			new AboutWindow { Owner = this }.Show();
		}

		private void ShowExportWindow()
		{
			// Export needs a selected BSFN, so both the button and Ctrl+E do nothing without one.
			if (SelectedBsfnTreeViewItemViewModel == null)
			{
				return;
			}

			new ExportWindow(SelectedBsfnTreeViewItemViewModel.BsfnDataModel) { Owner = this }.Show();
		}

		private bool SqlQueryTextFilter(object item)
		{
			// Reads the property on each evaluation, so a view refresh always uses the current
			// SqlQueryFilter text against each query's Text.
			string filter = SqlQueryFilter;
			if (string.IsNullOrEmpty(filter))
			{
				return true;
			}

			SqlQueryListViewItemViewModel? sqlQueryListViewItemViewModel = item as SqlQueryListViewItemViewModel;
			SqlQueryDataModel? sqlQuery = sqlQueryListViewItemViewModel?.SqlQuery;

			return sqlQuery.Text.ContainsIgnoreCase(filter);
		}

		/// <summary>
		/// Filters the tree view
		/// </summary>
		private async Task FilterTreeViewAsync()
		{
			// After a failed load there is no tree to filter.
			if (BsfnTreeViewModel == null)
			{
				return;
			}

			// Before the delay, this disables the tree and shows "Filtering..." so the user sees
			// the busy state while filtering runs.
			ShowLoadingStateWithStatusLabel(true, "Filtering...");

			// Give WPF time to update the UI
			await Task.Delay(50);

			try
			{
				// If all four filters are empty, the tree is rebuilt from the full BSFN list.
				// Otherwise Filter is called on the existing tree model.
				if (new[] { BsfnNameFilter, ParameterNameFilter, InputValueFilter, OutputValueFilter }.All(string.IsNullOrEmpty))
				{
					// The new model needs an explicit notification because the property does not
					// raise one.
					BsfnTreeViewModel = new BsfnTreeViewModel(ApplicationDataModel.BsfnDataModels);
					OnPropertyChanged(nameof(BsfnTreeViewModel));
				}
				else
				{
					BsfnTreeViewModel.Filter(BsfnNameFilter, ParameterNameFilter, InputValueFilter, OutputValueFilter);
				}
			}
			catch (Exception e)
			{
				// Nothing awaits this task, so the error is shown here.
				new MessageWindow { Owner = this, Title = "Error", Message = e.Message }.ShowDialog();
			}

			// Clears the selection whether or not filtering succeeded, because the tree may now
			// show different items.
			SelectedBsfnTreeViewItemViewModel = null;
			ShowLoadingStateWithStatusLabel(false, "Ready");
		}

		private async Task FilterListViewAsync()
		{
			// Unlike tree filtering, there is no model check up front, and the SQL list and tree
			// grid are both disabled during the refresh.
			ShowLoadingStateWithStatusLabel(true, "Filtering...");

			// Give WPF time to update the UI
			await Task.Delay(50);

			try
			{
				// There is no view to refresh while no file is loaded.
				CollectionViewSource.GetDefaultView(SqlQueryListView.ItemsSource)?.Refresh();
			}
			catch (Exception e)
			{
				// Nothing awaits this task, so the error is shown here.
				new MessageWindow { Owner = this, Title = "Error", Message = e.Message }.ShowDialog();
			}

			ShowLoadingStateWithStatusLabel(false, "Ready");
		}

		/// <summary>
		/// Resets the width of each parameter grid column: setting it to zero removes the old width,
		/// setting it back to auto resizes the column to fit the new content.
		/// </summary>
		private void ResetColumnWidths()
		{
			foreach (DataGridColumn column in ParameterDataGrid.Columns)
			{
				// Setting the width to zero first ensures the following Auto assignment is a real
				// change.
				column.Width = 0;
				column.Width = DataGridLength.Auto;
			}
		}

		/// <summary>
		/// Copies the items to the clipboard, one per line
		/// </summary>
		/// <param name="items">The items to copy</param>
		private void CopyToClipboard(IList items)
		{
			// Appends each item's ToString with a newline between items but none after the last.
			// Items "A" and "B" give "A", newline, "B"; an empty selection sets the clipboard to
			// an empty string.
			var copyString = new System.Text.StringBuilder();
			foreach (object item in items)
			{
				if (copyString.Length > 0)
				{
					copyString.Append(Environment.NewLine);
				}

				copyString.Append(item);
			}

			Clipboard.SetText(copyString.ToString());
		}

		#endregion
	}
}
