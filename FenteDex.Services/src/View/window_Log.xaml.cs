using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Services.View
{
    /// <summary>
    /// The log files of the services and apps (one folder per day), newest first; picking a file
    /// shows its entries.
    /// </summary>
    public partial class window_Log : Window
    {
        public window_Log()
        {
            InitializeComponent();
            listFiles.ItemsSource = Utility_Events.GetPathsLogs(true)
                .SelectMany(a => a.Dir.GetFiles())
                .OrderByDescending(a => a.LastWriteTime)
                .Select(a => a.FullName)
                .ToList();
        }

        private void ListFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listFiles.SelectedItem is string file)
                gridLog.ItemsSource = Utility_Events.GetContentFile(file)?.lista;
        }
    }
}
