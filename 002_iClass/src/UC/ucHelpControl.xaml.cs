/*
 * Shows a help panel with three tabs (FAQ, videos, contact): one grid is visible at a time and its
 * header border is highlighted. Tabs change by click handlers or by Left and Right arrow keys from
 * the HookManager keyboard hook. All of these go through SelectTab, which records the tab in
 * _currentTab for later arrow moves. The video list is built in code and exposed through the
 * control itself as DataContext, and links open through the shell.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for UCHelpControl.xaml
    /// </summary>
    public partial class UCHelpControl : UserControl
    {
        /// <summary>
        /// Declared order matches the Left and Right navigation order.
        /// </summary>
        public enum Tab
        {
            Faq,
            Video,
            Contact
        }

        /// <summary>
        /// Written only by SelectTab and read by the arrow-key navigation to find the neighbouring
        /// tab.
        /// </summary>
        private Tab _currentTab;
        public ObservableCollection<VideoItem> VideoItems { get; set; }
        public UCHelpControl()
        {
           
            InitializeComponent();
            // The FAQ tab is selected first, so the control opens with one grid showing and
            // _currentTab set.
            SelectTab(Tab.Faq);
            LoadVideoItems();
            // This runs after LoadVideoItems, so bindings to VideoItems find the filled collection
            // when they first evaluate.
            this.DataContext = this; // For data binding
            // Keys come from the HookManager hook rather than this control's WPF key events, so
            // handling does not depend on the control having focus.
            Gma.UserActivityMonitor.HookManager.KeyDown += HookManager_KeyDown;
        }
        private void HookManager_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Right and Left do anything, and all other keys are ignored.
            if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                SwitchToNextTab();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                SwitchToPreviousTab();

            }
        }
        /// <summary>
        /// Moves one step toward Contact and stops there without wrapping.
        /// </summary>
        private void SwitchToNextTab()
        {
            switch (_currentTab)
            {
                case Tab.Faq:
                    SelectTab(Tab.Video);
                    break;
                case Tab.Video:
                    SelectTab(Tab.Contact);
                    break;
                case Tab.Contact:
                    // Already on the last tab
                    break;
            }
        }
        /// <summary>
        /// Moves one step toward Faq and stops there without wrapping.
        /// </summary>
        private void SwitchToPreviousTab()
        {
            switch (_currentTab)
            {
                case Tab.Faq:
                    // Already on the first tab
                    break;
                case Tab.Video:
                    SelectTab(Tab.Faq);
                    break;
                case Tab.Contact:
                    SelectTab(Tab.Video);
                    break;
            }
        }
        public void LoadVideoItems()
        {
            // Each call replaces VideoItems with a new collection of the same three fixed entries.
            VideoItems = new ObservableCollection<VideoItem>
            {
            new VideoItem
            {
                Title = "How to Setup and Install I-Class Edge Software",
                Description = "This video provides a step-by-step guide on setting up and installing I-Class Edge Classroom Teaching Software.",
                Thumbnail = @"./../Assets/Thumbnails/Master I-Class Thumbnails_1_Installation.png",
                VideoUrl = "https://www.youtube.com/watch?v=AxCNGTHWxLk"
            },
              new VideoItem
            {
                Title = "I-Class Edge Classroom Teaching Software શું છે? કોને અને કેવી રીતે ઉપયોગી છે?",
                Description = "આ વીડિઓ માં I-Class Edge Software કેવી રીતે વાપરવું અને તેનો ઉપયોગ ક્યાં અને કેવી રીતે જાણી શકાશે.",
                Thumbnail = @"./../Assets/Thumbnails/Master I-Class Thumbnails_1 (Gujarati) New.png",
                VideoUrl = "https://www.youtube.com/watch?v=1RrM1XDs_To"
            },
              new VideoItem
            {
                Title = "What is I-Class Edge Classroom Teaching Software? How and to whom can it be useful?",
                Description = "In this video, we will demonstrate how to use I-Class Edge Classroom Teaching Software.",
                Thumbnail = @"./../Assets/Thumbnails/Master I-Class Thumbnails_1 (English) copy.png",
                VideoUrl = "https://www.youtube.com/watch?v=89vCOrMpTRM"
            }
        };
        }
        public class VideoItem
        {
            public string Title { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// Relative image path, kept as a plain string.
            /// </summary>
            public string Thumbnail { get; set; }
            public string VideoUrl { get; set; }
        }
        // Function to hide all tabs
        public void HideAllTabs()
        {
            // Collapses every grid and resets every border to white, leaving _currentTab
            // unchanged.
            FaqGrid.Visibility = Visibility.Collapsed;
            VideoGrid.Visibility = Visibility.Collapsed;
            ContactGrid.Visibility = Visibility.Collapsed;

            FaqBorder.BorderBrush = Brushes.White;
            VideoBorder.BorderBrush = Brushes.White;
            SupportBorder.BorderBrush = Brushes.White;

        }
        public void SelectTab(Tab tab)
        {
            // The tab is recorded before the visuals change. For example, SelectTab(Tab.Video)
            // leaves only VideoGrid visible and only VideoBorder highlighted.
            _currentTab = tab;
            HideAllTabs();

            switch (tab)
            {
                case Tab.Faq:
                    FaqGrid.Visibility = Visibility.Visible;
                    // A new brush is parsed from the hex colour on each selection.
                    FaqBorder.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#9747FF"));
                    break;
                case Tab.Video:
                    VideoGrid.Visibility = Visibility.Visible;
                    VideoBorder.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#9747FF"));
                    break;
                case Tab.Contact:
                    ContactGrid.Visibility = Visibility.Visible;
                    SupportBorder.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#9747FF"));
                    break;
            }
        }

        private void FaqClick(object sender, RoutedEventArgs e)
        {
            SelectTab(Tab.Faq);
        }

        /// <summary>
        /// helpClick opens the Video tab and supportClick opens the Contact tab.
        /// </summary>
        private void helpClick(object sender, RoutedEventArgs e)
        {
            SelectTab(Tab.Video);
        }

        private void supportClick(object sender, RoutedEventArgs e)
        {
            SelectTab(Tab.Contact);
        }

        private void whatsappHelpClick(object sender, RoutedEventArgs e)
        {
            // Opens a fixed chat link with a preset message through the same shell launch as the
            // videos.
            OpenUrl("https://wa.me/15550100000?text=Hello");
        }
        private void GoToYoutubeTutorial(object sender, RoutedEventArgs e)
        {

            // Acts only when the sender is an Image whose Tag holds a string URL, and otherwise
            // does nothing.
            if (sender is Image thumbnail && thumbnail.Tag is string urlPath)
            {
                OpenUrl(urlPath);
            }

        }
        private void OpenUrl(string url)
        {
            try
            {
                // UseShellExecute lets the operating system open the URL with its default handler
                // instead of treating it as an executable path.
                Process.Start(new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                // Launch failures are shown to the user with the exception message and are not
                // rethrown.
                MessageBox.Show("Unable to open link: " + ex.Message);
            }
        }

    }
}
