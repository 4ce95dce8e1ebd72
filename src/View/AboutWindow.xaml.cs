using System;
using System.Diagnostics;
using System.Net.Http;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;

namespace JDELogAnalyzer.View
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            // Binding to the window itself lets the XAML read the properties below directly.
            DataContext = this;
        }

        public string Product => AppInfo.Product;
        public string Version => $"Version {AppInfo.Version}";
        /// <summary>
        /// The year range ends at the current clock year, so the text changes without a rebuild.
        /// </summary>
        public string Copyright => $"Copyright {AppInfo.Copyright}-{DateTime.Now.Year} {AppInfo.Company}";
        public Uri CompanyURI => new Uri(JDELogAnalyzer.Resources.CompanyURL);
        public Uri AppURL => new Uri(JDELogAnalyzer.Resources.AppURL);
        public Uri ContactURL => new Uri(JDELogAnalyzer.Resources.ContactURL);

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape || e.Key == Key.Return)
                Close();
        }

        private void Hyperlink_OnClick(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking it handled stops further processing of the navigation request.
            e.Handled = true;
        }

        private void Window_OnClosed(object sender, EventArgs e)
        {
            Owner?.Activate();
        }

        private void CheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            // This is the assembly version, not the file ProductVersion shown by the Version
            // property.
            var version = typeof(AboutWindow).Assembly.GetName().Version;
            using var client = new HttpClient();
            HttpResponseMessage response;
            try
            {
                // Waits synchronously for the response. A failed request surfaces from .Result as
                // an AggregateException, which the filter below catches.
                response = client.GetAsync(JDELogAnalyzer.Resources.CurrentVersionURL).Result;
                if (!response.IsSuccessStatusCode)
                {
                    new MessageWindow("Error", "Unable to connect to server.") {Owner = this}.ShowDialog();
                    return;
                }
            }
            catch (Exception err) when (err is HttpRequestException || err is AggregateException)
            {
                new MessageWindow("Error", "Unable to connect to the server.") {Owner = this}.ShowDialog();
                return;
            }

            var currentVersion = new Version(response.Content.ReadAsStringAsync().Result);
            if (version.CompareTo(currentVersion) < 0)
            {
                var message = $"A new version ({currentVersion}) is available. Would you like to download it now?";
                var result = new MessageWindow("Update Check", message)
                {
                    Owner = this,
                    IsCancelEnabled = true,
                    CancelButtonText = "No",
                    OkButtonText = "Yes"
                }.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true opens the download
                // page.
                if (result != null && result.Value)
                    Process.Start(new ProcessStartInfo(JDELogAnalyzer.Resources.AppURL));
            }
            else
            {
                new MessageWindow("Update Check", "No updates are available.") {Owner = this}.ShowDialog();
            }
        }
    }
}
