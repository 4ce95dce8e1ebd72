using System.Windows;
using JDELogAnalyzer.Model;
using JDELogAnalyzer.Model.Export;

namespace JDELogAnalyzer.View
{
    /// <summary>
    /// Shows one call in the chosen export format. The text is built again whenever the format or
    /// one of the check boxes changes.
    /// </summary>
    public partial class ExportWindow : Window
    {
        private readonly BsfnDataModel bsfnDataModel;

        public ExportWindow(BsfnDataModel bsfnDataModel)
        {
            this.bsfnDataModel = bsfnDataModel;
            InitializeComponent();
            Title = "Export - " + bsfnDataModel.Name;
            // Selecting the first format raises SelectionChanged, which fills the text box.
            FormatComboBox.SelectedIndex = 0;
        }

        private void Options_OnChanged(object sender, RoutedEventArgs e)
        {
            BsfnExporter exporter;
            switch (FormatComboBox.SelectedIndex)
            {
                case 1:
                    exporter = new DelimitedTextExporter(bsfnDataModel, ',');
                    break;
                case 2:
                    exporter = new DelimitedTextExporter(bsfnDataModel, '\t');
                    break;
                case 3:
                    exporter = new BssvCallExporter(bsfnDataModel);
                    break;
                case 4:
                    exporter = new RFgenTransactionCallExporter(bsfnDataModel);
                    break;
                default:
                    exporter = new PlainTextExporter(bsfnDataModel);
                    break;
            }

            exporter.IncludeInput = IncludeInputCheckBox.IsChecked == true;
            exporter.ExcludeEmptyInput = ExcludeEmptyInputCheckBox.IsChecked == true;
            exporter.IncludeOutput = IncludeOutputCheckBox.IsChecked == true;
            ExportTextBox.Text = exporter.Text;
        }
    }
}
