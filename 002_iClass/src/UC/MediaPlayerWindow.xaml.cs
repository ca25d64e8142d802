/*
 * Hosts one media player control, loads media into it by path or by topic id, and closes the
 * window when the player reports that its media has closed.
 */
using System.Windows;
using System.Windows.Controls;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for MediaPlayerWindow.xaml
    /// </summary>
    public partial class MediaPlayerWindow : Window
    {
        public MediaPlayerWindow()
        {
            this.InitializeComponent();
        }
        public MediaPlayerWindow(string MediaPath)
        {
            this.InitializeComponent();            
            MediaPlayer1.LoadMedia(MediaPath);
        }
        public MediaPlayerWindow(int TopicId)
        {
            this.InitializeComponent();
            MediaPlayer1.LoadMedia(TopicId);
        }

        /// <summary>
        /// Closing first unloads the media and cancels any download, then drops the reference to
        /// the control.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MediaPlayer1.UnloadMedia();
            MediaPlayer1.CancelDownload();
            MediaPlayer1 = null;

        }

        private void MediaPlayer1_MediaClosed(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
