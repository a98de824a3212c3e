/*
 * Code-behind for the download window. Any attempt to close it first asks for confirmation in a
 * localized yes/no box. Once the window has closed, the process exits with code -1. Pressing the
 * left mouse button anywhere on the grid drags the window.
 */
using System;
using System.Windows;
using System.Windows.Input; 

namespace Update.Entry
{
    /// <summary>
    /// DownLoading.xaml 的交互逻辑
    /// </summary>
    public partial class DownLoading :  Window
    {
        public DownLoading()
        {
            InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(DownLoading_Closing);
            this.Closed += new EventHandler(DownLoading_Closed);
            this.Loaded += new RoutedEventHandler(DownLoading_Loaded);
        }

        private void DownLoading_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Answering No cancels the close. Answering Yes lets Closed run, which ends the
            // process even if a download is still going.
            if (MessageBox.Show(Entry.Base.UpdateLanguageManager.Lang.StringLabel_CancelDownload, Entry.Base.UpdateLanguageManager.Lang.StringLabel_Tips, MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        private void DownLoading_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void DownLoading_Closed(object sender, EventArgs e)
        {
            System.Environment.Exit(-1);
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The preview event fires before child controls handle the press, so dragging works
            // from any point on the grid.
            this.DragMove();
        }
    }
}
