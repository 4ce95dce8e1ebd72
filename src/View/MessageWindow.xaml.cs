using System.Windows;

namespace JDELogAnalyzer.View
{
    /// <summary>
    /// A message with an OK button and an optional cancel button. The properties write the named
    /// controls directly, so values set by an object initializer are shown. OK gives true, cancel
    /// false.
    /// </summary>
    public partial class MessageWindow : Window
    {
        public MessageWindow()
        {
            InitializeComponent();
        }

        public MessageWindow(string title, string message) : this()
        {
            Title = title;
            Message = message;
        }

        public string Message
        {
            get => MessageTextBlock.Text;
            set => MessageTextBlock.Text = value;
        }

        public string OkButtonText
        {
            get => (string)OkButton.Content;
            set => OkButton.Content = value;
        }

        public string CancelButtonText
        {
            get => (string)CancelButton.Content;
            set => CancelButton.Content = value;
        }

        public bool IsCancelEnabled
        {
            get => CancelButton.Visibility == Visibility.Visible;
            set => CancelButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
