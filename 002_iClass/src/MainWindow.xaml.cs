/*
 * Runs the main window of a classroom content viewer. Licensed users drill down from medium to
 * standard, subject, chapter and topic. Each level's cards come from a view model, and the deeper
 * content opens in modal viewer windows while this window is hidden. Window_Loaded does the
 * startup work: it restores the saved theme and loads licenses from the local KeyLic table into
 * DKLic. When online, it also starts the update timer, forces registration if no license exists,
 * refreshes the board, standard and subject lists into application settings, and uploads pending
 * analytics. The click handlers set the shared fields DKLic, subjectid, ChapterID and
 * ShowBoardWork on the way down, and the topic and PDF handlers read them later.
 */
using ClassRoomUpdater;
using Green_SWF_Player;
using iClass.Data;
using iClass.Lib;
using iClass.Models;
using iClass.UC;
using iClass.ViewModels;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace iClass
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Raises Upwtimer_Tick on the UI thread. It is created and started only in the online
        /// branch of Window_Loaded, so it stays null when the app starts offline.
        /// </summary>
        System.Windows.Forms.Timer upwtimer;
        /// <summary>
        /// Updater form, created together with the timer in Window_Loaded. The exit handler stops
        /// its monitoring, closes it and sets it back to null. Upwtimer_Tick reads it with no null
        /// check, relying on the timer and this form being created together.
        /// </summary>
        Form1 upw = null;
        private System.Windows.Forms.NotifyIcon notifyIcon;

        /// <summary>
        /// Publication name passed to TopicViewModel. The subject and topic handlers take their
        /// fixed special-case paths only when this holds text.
        /// </summary>
        private string publication = string.Empty;
        /// <summary>
        /// Runs both content queries (GetData) and license queries (GetLICData, RunLICCmd). The
        /// constructor prepares the license database before LoadLicense reads KeyLic.
        /// </summary>
        SQLiteHelper helper;

        /// <summary>
        /// Board, standard and subject lists fetched from the server in Window_Loaded and mirrored
        /// into application settings. LoadLicense reads the settings copies, not these fields.
        /// </summary>
        List<BoardMaster> BoardList;
        List<StandardMaster> StandardList;
        List<SubjectMaster> SubjectList;
        /// <summary>
        /// Set when a subject card is clicked and read by the subject-level PDF handlers: planner,
        /// board paper, answer key and paper style.
        /// </summary>
        int subjectid;
        /// <summary>
        /// Set when a chapter card is clicked and passed to PDFViewer by the chapter-level PDF
        /// handlers.
        /// </summary>
        int ChapterID;
        /// <summary>
        /// Passed as the update flag to ChapterViewModel and TopicViewModel when chapters and
        /// topics are built.
        /// </summary>
        bool checkchapterupdate = false, checktopicupdate = false;

        /// <summary>
        /// One entry per KeyLic row after LoadLicense runs. Null means no license is loaded, and
        /// Window_Loaded then opens registration. Standard and subject cards are unlocked by
        /// matching their StandardId against each entry's SubjectIds.
        /// </summary>
        List<DemoKeyLic> DKLic;
        /// <summary>
        /// Standard of the last clicked standard card; it builds the subject cards and is matched
        /// against the licenses.
        /// </summary>
        private int standardid;

        /// <summary>
        /// Board-work visibility captured from the last clicked subject card and handed to
        /// TopicViewModel when a chapter opens.
        /// </summary>
        Visibility ShowBoardWork;

        /// <summary>
        /// Collects usage records from construction until EndLogging. Window_Loaded and the timer
        /// upload the stored records for the first license's institute.
        /// </summary>
        AnalyticRecord analyticRecord = new AnalyticRecord();

        public MainWindow()
        {
            InitializeComponent();
            // Shows the product version from the assembly metadata.
            this.lblVersion.Content =
                          System.Windows.Forms.Application.ProductVersion;

            // Seeds the license server base URL when the setting is empty. Every request below is
            // built by appending a query to Properties.Settings.Default.URL, so it must end with a
            // slash. Window_Loaded repeats the same check.
            if (string.IsNullOrEmpty(Properties.Settings.Default.URL))
            {
                Properties.Settings.Default.URL = "http://license.example/";
                Properties.Settings.Default.Save();
            }

            string folder = System.AppDomain.CurrentDomain.BaseDirectory;
            // Adjusts the access rules of the install folder, the same base directory that the
            // icon and sample media files are read from.
            FileSecurityHelper.AddEveryoneAccessIfNotExists(folder);

            // Home panel loaded by default.
            homeStackPanel.Visibility = Visibility.Visible;

            helper = new SQLiteHelper();
            // Must run before Window_Loaded calls LoadLicense, which selects from the KeyLic
            // table.
            helper.PrepareLICDB();
            // The handler only recolours the status label and rewrites the status tip; it does not
            // retry startup work.
            NetworkStatus.AvailabilityChanged += NetworkStatus_AvailabilityChanged;

            // Starts the app-usage record with zero ids. Both the exit handler and Window_Closing
            // end it.
            analyticRecord.BeginLogging(RecordType.AppUssage, 0, 0, 0);
        }

        /// <summary>
        /// NetworkStatus Changed Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NetworkStatus_AvailabilityChanged(object sender, NetworkStatusChangedArgs e)
        {
            // Dispatcher.Invoke runs the body synchronously on the UI thread, so the label and tip
            // can be updated whichever thread raises the event.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Green text with Tag "Online" when the network is reported available; red text
                // with Tag "Offline" otherwise. Window_Loaded sets the same online values.
                if (e.IsAvailable)
                {
                    lblStatus.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
                    statusTip.Tag = "Online";
                    statusTip.Content = "Internet is available.";
                }
                else
                {
                    lblStatus.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                    statusTip.Tag = "Offline";
                    statusTip.Content = "Connect to internet to get updates.";
                }
            }));
        }

        private void SetupTrayIcon()
        {
            // Loads App-logoN.ico from the base directory; the Icon constructor throws if that
            // file is absent.
            notifyIcon = new System.Windows.Forms.NotifyIcon
            {
                Icon = new System.Drawing.Icon(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "App-logoN.ico")),
                Visible = true,
                Text = "iClass"
            };

            // Double-click and the single context-menu entry both route to ShowUpdateWindow.
            notifyIcon.DoubleClick += NotifyIcon_DoubleClick;
            System.Windows.Forms.ContextMenuStrip contextMenu = new System.Windows.Forms.ContextMenuStrip();
            contextMenu.Items.Add("Check for Updates", null, CheckForUpdates_Click);
            notifyIcon.ContextMenuStrip = contextMenu;
        }

        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            ShowUpdateWindow();
        }

        private void CheckForUpdates_Click(object sender, EventArgs e)
        {
            ShowUpdateWindow();
        }
        private void Exit_Click(object sender, EventArgs e)
        {
            // Hides the icon before shutting down so the notification area drops it instead of
            // keeping a dead icon until the pointer passes over it.
            notifyIcon.Visible = false;
            Application.Current.Shutdown();
        }

        private void ShowUpdateWindow()
        {
        }

        private static System.Drawing.Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // Decodes the byte array into a GDI+ image by reading it through a memory stream.
            using (MemoryStream ms = new MemoryStream(byteArrayIn))
            {
                System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms);
                return returnImage;
            }
        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a single-quoted SQL literal:
            // it's becomes it''s. Null stays null, and string.Format then writes it as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Default Window Sizing.
        private void GridMenu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the header and content to the right of the side menu. For example, a menu
            // width of 200 gives both a left margin of 255, with tops of 45 and 170. With a window
            // width of 1400, the home panel becomes 1400 - 400 = 1000 wide.
            GridTop.Margin = new Thickness(GridMenu.Width + 55, 45, 50, 0);
            GridMain.Margin = new Thickness(GridMenu.Width + 55, 170, 50, 0);
            homeStackPanel.Width = Width - (GridMenu.Width + 200);
        }

        private void ButtonOpenMenu_Click(object sender, RoutedEventArgs e)
        {
            // Only swaps which of the two menu buttons is visible; the menu animation is started
            // by a storyboard elsewhere.
            ButtonCloseMenu.Visibility = Visibility.Visible;
            ButtonOpenMenu.Visibility = Visibility.Collapsed;
        }
        private void ButtonCloseMenu_Click(object sender, RoutedEventArgs e)
        {
            ButtonCloseMenu.Visibility = Visibility.Collapsed;
            ButtonOpenMenu.Visibility = Visibility.Visible;
        }

        private void ListViewMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion Default Window Sizing.

        #region Theme Switcher

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // The sender is cast to an Image, and its Name picks the theme: l1, l2, d1 or d2. Any
            // other name leaves the background unchanged.
            Image btn = (Image)sender;
            ImageBrush imageBrush1 = new ImageBrush();
            switch (btn.Name)
            {
                case "l1":
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/LightPattern1.png"));
                    // The pattern brush covers the inner grid, while the window's solid colour
                    // shows wherever the grid does not paint.
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 255, 253, 212));
                    break;
                case "l2":
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/LightPattern2.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 212, 221, 255));
                    break;
                case "d1":
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/DarkPattern1.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 54, 27, 4));
                    break;
                case "d2":
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/DarkPattern2.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 26, 23, 64));
                    break;
            }
        }

        #endregion Theme Switcher

        #region Course and standards.

        private void OpenCourseMenuGujarati(object sender, MouseButtonEventArgs e)
        {
            // Tag "2" binds the Gujarati-medium standards through the parameterless
            // StandardViewModel.
            BindCourse("2");
        }
        private void OpenCourseMenuEnglish(object sender, MouseButtonEventArgs e)
        {
            // Tag "25" binds the English-medium standards through StandardViewModel(25).
            BindCourse("25");
        }

        /// <summary>
        /// Builds the standard cards for a medium, unlocks those covered by a license, and shows
        /// them. lblMedium.Tag keeps the tag so lblMedium_MouseUp can later restore the same
        /// medium's resource images.
        /// </summary>
        private void BindCourse(string courseTag)
        {
            StandardViewModel standardCards = null;
            if (courseTag == "2")
            {
                standardCards = new StandardViewModel();
                lblMedium.Text = "Gujarati Medium";
                lblMedium.Tag = courseTag;

                chapresimg1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                   "pack://application:,,,/Assets/Subjects/i notebook 1.png"));
                chapresimg2.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                   "pack://application:,,,/Assets/Subjects/imentor-guj.png"));
                // Stores RecordType values as ints in the resource grids' Tags. The PDF handlers
                // convert their sender Grid's Tag into the PDFViewer file type.
                chapresgrid1.Tag = (int)RecordType.INotebook;
                chapresgrid2.Tag = (int)RecordType.IMentor;
            }
            else if (courseTag == "25")
            {
                standardCards = new StandardViewModel(25);
                lblMedium.Text = "English Medium";
                lblMedium.Tag = courseTag;
                chapresimg1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                   "pack://application:,,,/Assets/Subjects/I-MENTOR-QR.png"));
                chapresimg2.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                   "pack://application:,,,/Assets/Subjects/I-Class-Buddy.png"));
                chapresgrid1.Tag = (int)RecordType.IMentorQ;
                chapresgrid2.Tag = (int)RecordType.IClassBuddy;
            }
            // Any tag other than "2" or "25" leaves standardCards null, so nothing on screen
            // changes.
            if (standardCards != null)
            {
                // A standard is unlocked when any license lists any subject for its StandardId.
                // For example, a license with entries for standards 5 and 7 unlocks cards 5 and 7
                // and leaves card 6 locked.
                foreach (var item in standardCards.Standards)
                {
                    // With no license loaded the outer loop stops at the first standard, so every
                    // card keeps its default lock.
                    if (DKLic == null)
                        break;
                    foreach (var ds in DKLic)
                    {
                        if (ds.SubjectIds == null)
                            continue;
                        foreach (var std in ds.SubjectIds)
                        {
                            if (std.StandardId == item.StandardID)
                            {
                                item.LockType = Visibility.Collapsed;
                                item.IsLicensed = true;
                            }
                        }
                    }
                }

                // Clears every panel and breadcrumb first, then shows only the medium crumb and
                // the standard cards.
                HideAllPanels();
                medArrow.Visibility = Visibility.Visible;
                lblMedium.Visibility = Visibility.Visible;
                StandardItems.ItemsSource = standardCards.Standards;
                StandardViewer.Visibility = Visibility.Visible;
            }
        }

        private void StandardCards_CardClick(object sender, RoutedEventArgs e)
        {
            // Compares the runtime type name so the handler acts only when a standard card raised
            // the event.
            if (sender.GetType().Name == "ucStandard")
            {
                ucStandard standardItem = (ucStandard)sender;
                // Disabling the card blocks repeat clicks while subjects load. The exception
                // handler swallows failures, so the card is re-enabled either way.
                standardItem.IsEnabled = false;
                try
                {
                    // The card's Tag holds the standard id, which is kept in standardid.
                    standardid = Convert.ToInt32(standardItem.Tag);
                    SubjectViewModel subjectCards = new SubjectViewModel(standardid);
                    if (DKLic != null)
                    {
                        if (DKLic.Count > 0)
                        {
                            for (int i = 0; i < DKLic.Count; i++)
                            {
                                DemoKeyLic license = DKLic[i];
                                if (license.SubjectIds != null)
                                {
                                    // Licensing is decided per standard, not per subject. If a
                                    // license lists standard 5 with only subject 12, clicking
                                    // standard 5 still marks every subject card of that standard
                                    // as licensed.
                                    List<StandardRel> MatchRecords = license.SubjectIds.Where(t => t.StandardId == standardid).ToList();
                                    if (MatchRecords != null)
                                    {
                                        if (MatchRecords.Count > 0)
                                        {
                                            foreach (var item in subjectCards.Subjects)
                                            {
                                                item.IsLicensed = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Swaps the standard cards for the subject cards, shows the standard crumb and
                    // scrolls back to the top.
                    SubjectItems.ItemsSource = subjectCards.Subjects;
                    StandardViewer.Visibility = Visibility.Collapsed;
                    SubjectViewer.Visibility = Visibility.Visible;
                    lblStandard.Text = standardItem.StandardName;
                    stdArrow.Visibility = Visibility.Visible;
                    lblStandard.Visibility = Visibility.Visible;
                    homeStackPanel.Visibility = System.Windows.Visibility.Collapsed;
                    SettingStackPanel.Visibility = Visibility.Collapsed;
                    mainScrollViewer.ScrollToHome();
                }
                catch (Exception)
                {
                }
                standardItem.IsEnabled = true;
            }
        }

        private void ucSubject_SubjectClick(object sender, RoutedEventArgs e)
        {
            if (sender.GetType().Name == "ucSubject")
            {
                ucSubject subjectItem = (ucSubject)sender;
                // Captured before the license check, so even an unlicensed click replaces the
                // board-work visibility later passed to TopicViewModel.
                ShowBoardWork = subjectItem.BoardWorkVisibility;
                try
                {
                    subjectid = Convert.ToInt32(subjectItem.Tag);
                    // Subject 221 with a non-empty publication loads chapters through the
                    // ChapterViewModel string constructor and skips the license check.
                    if (subjectid == 221 && !string.IsNullOrEmpty(publication))
                    {
                        ChapterViewModel chapterCards = new ChapterViewModel("Chetana");
                        ChapterItems.ItemsSource = chapterCards.Chapters;
                        StandardViewer.Visibility = Visibility.Collapsed;
                        SubjectViewer.Visibility = Visibility.Collapsed;
                        // Set from the subject, then overridden to Visible below, so this branch
                        // always shows the chapter resources.
                        exChapter.Visibility = subjectItem.SubjectResource;
                        subjExpander.IsExpanded = true;
                        subArrow.Visibility = Visibility.Visible;
                        lblSubject.Text = subjectItem.SubjectName;
                        lblSubject.Visibility = Visibility.Visible;
                        exChapter.Visibility = Visibility.Visible;
                        ChapterViewer.Visibility = Visibility.Visible;
                        homeStackPanel.Visibility = System.Windows.Visibility.Collapsed;
                        SettingStackPanel.Visibility = Visibility.Collapsed;
                        mainScrollViewer.ScrollToHome();
                    }
                    else
                    {
                        // Only licensed subjects open their chapters. The card is disabled during
                        // the load and re-enabled after the try block in every path.
                        if (subjectItem.Licensed)
                        {
                            subjectItem.IsEnabled = false;
                            // Uses the id-based ChapterViewModel with no publication, Hidden for
                            // its visibility argument and the chapter update flag.
                            ChapterViewModel chapterCards = new ChapterViewModel(subjectid, null, Visibility.Hidden, checkchapterupdate);
                            ChapterItems.ItemsSource = chapterCards.Chapters;
                            StandardViewer.Visibility = Visibility.Collapsed;
                            SubjectViewer.Visibility = Visibility.Collapsed;
                            subjExpander.IsExpanded = true;
                            subArrow.Visibility = Visibility.Visible;
                            lblSubject.Text = subjectItem.SubjectName;
                            lblSubject.Visibility = Visibility.Visible;
                            // The chapter resource expander follows the subject card's
                            // SubjectResource visibility.
                            exChapter.Visibility = subjectItem.SubjectResource;
                            ChapterViewer.Visibility = Visibility.Visible;
                            homeStackPanel.Visibility = System.Windows.Visibility.Collapsed;
                            SettingStackPanel.Visibility = Visibility.Collapsed;
                            mainScrollViewer.ScrollToHome();
                        }
                        else
                        {
                            // Unlicensed subjects get a modal notice, and navigation stays on the
                            // subject cards.
                            ucMessageBox uc = new ucMessageBox(this, "License Information", "You need to avail license to access this content.",
                                "To get the license or to know how to avail this license contact our customer support at 555-0100");
                            uc.ShowDialog();
                        }
                    }
                }
                catch (Exception)
                {
                }
                subjectItem.IsEnabled = true;
            }
        }

        private void ucChapter_ChapterClick(object sender, RoutedEventArgs e)
        {
            if (sender.GetType().Name == "ucChapter")
            {
                ucChapter chapterItem = (ucChapter)sender;
                chapterItem.IsEnabled = false;
                try
                {
                    int chapterid = Convert.ToInt32(chapterItem.Tag);
                    // Stored for the chapter-level PDF handlers, which open resources by chapter
                    // rather than by subject.
                    ChapterID = chapterid;
                    // Combines the chapter id with the publication and the board-work visibility
                    // captured from the subject click.
                    TopicViewModel topicCards = new TopicViewModel(chapterid, publication, ShowBoardWork, checktopicupdate);
                    TopicItems.ItemsSource = topicCards.Topics;
                    StandardViewer.Visibility = Visibility.Collapsed;
                    SubjectViewer.Visibility = Visibility.Collapsed;
                    exTopic.Visibility = Visibility.Visible;
                    // Hides the chapter resource expander and shows the topic expander and topic
                    // cards in its place.
                    exChapter.Visibility = Visibility.Collapsed;
                    ChapterViewer.Visibility = Visibility.Collapsed;
                    homeStackPanel.Visibility = System.Windows.Visibility.Collapsed;
                    exTopic.IsEnabled = true;
                    chapExpander.IsExpanded = true;
                    chapArrow.Visibility = Visibility.Visible;
                    lblChapter.Text = chapterItem.ChapterName;
                    lblChapter.Visibility = Visibility.Visible;
                    TopicViewer.Visibility = Visibility.Visible;
                    SettingStackPanel.Visibility = Visibility.Collapsed;
                    mainScrollViewer.ScrollToHome();
                }
                catch
                {
                }
                chapterItem.IsEnabled = true;
            }

        }

        private void lblMedium_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Breadcrumb back to the standard cards. lblMedium.Tag must already hold "2" or "25"
            // from BindCourse; a null Tag would make ToString throw.
            HideAllPanels();
            medArrow.Visibility = Visibility.Visible;
            StandardViewer.Visibility = Visibility.Visible;
            // Restores the medium's resource images and grid Tags, because they must match the
            // medium whose standards are being shown again.
            if (lblMedium.Tag.ToString() == "2")
            {
                lblMedium.Text = "Gujarati Medium";
                chapresimg1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                   "pack://application:,,,/Assets/Subjects/i notebook 1.png"));
                chapresimg2.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                    "pack://application:,,,/Assets/Subjects/imentor-guj.png"));
                chapresgrid1.Tag = (int)RecordType.INotebook;
                chapresgrid2.Tag = (int)RecordType.IMentor;
            }
            else if (lblMedium.Tag.ToString() == "25")
            {
                lblMedium.Text = "English Medium";
                chapresimg1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                    "pack://application:,,,/Assets/Subjects/I-MENTOR-QR.png"));
                chapresimg2.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(
                    "pack://application:,,,/Assets/Subjects/I-Class-Buddy.png"));
                chapresgrid1.Tag = (int)RecordType.IMentorQ;
                chapresgrid2.Tag = (int)RecordType.IClassBuddy;
            }
        }

        private void lblStandard_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Breadcrumb back to the subject cards. The medium and standard crumbs are re-shown
            // because HideAllPanels collapsed them.
            HideAllPanels();
            medArrow.Visibility = Visibility.Visible;
            lblMedium.Visibility = Visibility.Visible;
            stdArrow.Visibility = Visibility.Visible;
            lblStandard.Visibility = Visibility.Visible;
            SubjectViewer.Visibility = Visibility.Visible;
        }
        #endregion Course and standards.

        #region Topic Level Selections

        private void ucTopic_TopicClick(object sender, RoutedEventArgs e)
        {

        }

        private void ucTopic_VideoClick(object sender, RoutedEventArgs e)
        {
            // The card's Tag is unboxed straight to int, so it must hold a boxed Int32; any other
            // type throws InvalidCastException.
            ucTopic topicItem = (ucTopic)sender;
            topicItem.IsEnabled = false;
            int topicid = (int)topicItem.Tag;
            // Topic 9999 with a non-empty publication plays a bundled video file from the install
            // folder instead of querying the database.
            if (!string.IsNullOrEmpty(publication) && topicid == 9999)
            {
                Player sWPlayer = new Player();
                sWPlayer.LoadFile(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "01_GBEM_05_MATH_06_DECIMALS.mp4"), "");
                // The main window stays hidden while the modal player runs and is shown again
                // after the branches.
                this.Visibility = Visibility.Hidden;
                sWPlayer.ShowDialog();
            }
            else
            {
                // Looks for a file type 4 media row for the topic; one matching row is enough to
                // open the media player with the topic id.
                var dtVideo = helper.GetData(string.Format("Select MFChapterID, MFTopicID, MFPath from mediafilemaster where MFTopicId ={0} and FileType=4",
                topicid));
                if (dtVideo.Rows.Count > 0)
                {
                    MediaPlayerWindow win = new MediaPlayerWindow(topicid);
                    this.Visibility = Visibility.Hidden;
                    try
                    {
                        win.ShowDialog();
                    }
                    catch (Exception) { this.Visibility = Visibility.Visible; }
                }
                else
                {
                    // No video row for the topic gives the standard content-unavailable notice.
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                        "Content not available as of now.",
                        "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time."
                        );
                    uc.ShowDialog();
                }
            }
            this.Visibility = Visibility.Visible;
            topicItem.IsEnabled = true;
        }

        private void ucTopic_QAClick(object sender, RoutedEventArgs e)
        {
            ucTopic topicItem = (ucTopic)sender;
            topicItem.IsEnabled = false;
            int topicid = (int)topicItem.Tag;

            if (topicid > 0)
            {
                // Reads the first column, MFPath, of every category 208 row for the topic as a
                // list of strings.
                List<string> images = helper.GetData(string.Format("Select MFPath from mediafilemaster where MFTopicId ={0} and FileCategory=208",
                    topicid)).AsEnumerable().Select(row => row.Field<string>(0)).ToList();

                // An empty list opens no viewer and shows no message; the card is simply
                // re-enabled.
                if (images != null)
                {
                    if (images.Count > 0)
                    {
                        // loadImage runs before ShowDialog so the viewer opens with its images
                        // ready.
                        ImageViewerWindow win = new ImageViewerWindow(images);
                        win.loadImage();
                        this.Visibility = Visibility.Hidden;
                        try
                        {
                            win.ShowDialog();
                        }
                        catch (Exception)
                        {
                        }
                        this.Visibility = Visibility.Visible;
                    }
                }
            }
            topicItem.IsEnabled = true;
        }

        private void ucTopic_SWFClick(object sender, RoutedEventArgs e)
        {
            ucTopic topicItem = (ucTopic)sender;
            topicItem.IsEnabled = false;
            int topicid = (int)topicItem.Tag;
            // Topic 9999 with a non-empty publication opens a bundled SWF file in the player
            // instead of the database-backed viewer.
            if (!string.IsNullOrEmpty(publication) && topicid == 9999)
            {
                Player sWPlayer = new Player(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                "01_GBEM_05_MATH_06_DECIMALS.swf"), false);
                this.Visibility = Visibility.Hidden;
                sWPlayer.ShowDialog();
                this.Visibility = Visibility.Visible;
            }
            else
            {
                // Rebuilds each category 208 media row as a mediacontent item, in MFSequence
                // order, for the image viewer.
                List<mediacontent> mediacontent = new List<mediacontent>();
                if (topicid > 0)
                {
                    DataTable dtSwf =
                    helper.GetData(string.Format("Select MFID, MFChapterID, MFTopicID, MFPath, FileLength, CreatedON " +
                    "from mediafilemaster where MFTopicId ={0} and FileCategory=208 Order By MFSequence",
                    topicid));

                    foreach (DataRow row in dtSwf.Rows)
                    {
                        mediacontent boardWorkPage = new mediacontent();
                        boardWorkPage.MFId = Convert.ToInt32(row["MFID"]);
                        boardWorkPage.chapterid = Convert.ToInt32(row["MFChapterId"]);
                        boardWorkPage.topicid = Convert.ToInt32(row["MFTopicId"]);
                        boardWorkPage.MFPath = Convert.ToString(row["MFPath"]);
                        boardWorkPage.FileLength = Convert.ToInt32(row["FileLength"]);
                        // A null CreatedOn converts to an empty string, so CreatedOn is parsed
                        // only when the column holds a value.
                        if (Convert.ToString(row["CreatedOn"]) != string.Empty)
                        {
                            boardWorkPage.CreatedOn = Convert.ToDateTime(row["CreatedOn"]);
                        }
                        mediacontent.Add(boardWorkPage);
                    }
                    if (mediacontent != null)
                    {
                        if (mediacontent.Count > 0)
                        {
                            // Shows the wait cursor only while ImageViewerWindow is constructed,
                            // then restores the normal cursor before the dialog opens.
                            Mouse.OverrideCursor = Cursors.Wait;
                            ImageViewerWindow win = new ImageViewerWindow(mediacontent, topicid);
                            Mouse.OverrideCursor = null;
                            this.Cursor = Cursors.Arrow;
                            this.Visibility = Visibility.Hidden;
                            try
                            {
                                win.ShowDialog();
                                win = null;
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                // Clears any cursor override left by the viewer, even when
                                // ShowDialog throws.
                                Mouse.OverrideCursor = null;
                            }
                            this.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // Rows were found for a positive topic id but none were added, so the
                            // content-unavailable notice is shown.
                            ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                            uc.ShowDialog();
                        }
                    }
                    else
                    {
                        ucMessageBox uc = new ucMessageBox(this, "Content Info",
                            "Content not available as of now.",
                            "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                        uc.ShowDialog();
                    }
                }
            }
            topicItem.IsEnabled = true;
        }
        #endregion Topic Level Selections

        #region Other Menu Selections
        private void StackPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Exit action: stops update monitoring and closes the updater form before ending the
            // usage record and closing this window. Window_Closing then runs as well.
            if (upw != null)
            {
                upw.StopMonitoring();
                upw.Close();
                upw = null;
            }
            analyticRecord.EndLogging();
            this.Close();
        }
        #endregion Other Menu Selections

        #region Chapter Level Selections

        private void imgPlanner_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // Disables the trigger image while the viewer runs, so repeated clicks cannot open a
            // second PDF window.
            imgPlanner.IsEnabled = false;
            Grid pdficon = ((Grid)sender);
            // Subject-level PDF: the sender Grid's Tag gives the file type, and the subject id is
            // passed with chapter 0. The same values are also set as properties after
            // construction.
            PDFViewer frm = new PDFViewer(subjectid, 0, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.SubjectID = subjectid;
            try
            {
                // isData tells whether PDFViewer found content for the request. Only then is the
                // main window hidden and the viewer shown modally.
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    // The unused viewer was already constructed, so it is closed and dropped after
                    // the notice.
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            // Runs after both branches and after any swallowed exception, so the main window
            // always comes back.
            this.Visibility = Visibility.Visible;
            imgPlanner.IsEnabled = true;
        }

        private void imgboardpaper_MouseUp(object sender, MouseButtonEventArgs e)
        {

            imgboardpaper.IsEnabled = false;
            Grid pdficon = ((Grid)sender);
            // Same flow as the planner handler, but for board papers: subject id, chapter 0, and
            // the file type from the Grid's Tag.
            PDFViewer frm = new PDFViewer(subjectid, 0, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.SubjectID = subjectid;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
            imgboardpaper.IsEnabled = true;
        }

        private void imgINoteBook_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgINoteBook.IsEnabled = false;
            Grid pdficon = ((Grid)sender);
            // Chapter-level PDF: passes subject 0 with the ChapterID set by the last chapter
            // click, so a chapter must have been opened first.
            PDFViewer frm = new PDFViewer(0, ChapterID, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.ChapterID = ChapterID;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
            imgINoteBook.IsEnabled = true;
        }
        private void imgImentor_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgImentor.IsEnabled = false;
            Grid pdficon = ((Grid)sender);
            // Same chapter-level flow as the notebook handler; only the trigger image that is
            // disabled and re-enabled differs.
            PDFViewer frm = new PDFViewer(0, ChapterID, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.ChapterID = ChapterID;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
            imgImentor.IsEnabled = true;
        }
        private void imgQPaper_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgQPaper.IsEnabled = false;
            Grid pdficon = ((Grid)sender);
            // Chapter-level question paper, with the file type read from the sender Grid's Tag.
            PDFViewer frm = new PDFViewer(0, ChapterID, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.ChapterID = ChapterID;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
            imgQPaper.IsEnabled = true;
        }
        private void imgMAnswers_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgMAnswers.IsEnabled = false;
            Grid pdficon = ((Grid)sender);
            // Chapter-level answers, following the same show-or-notify flow as the other PDF
            // handlers.
            PDFViewer frm = new PDFViewer(0, ChapterID, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.ChapterID = ChapterID;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
            imgMAnswers.IsEnabled = true;
        }
        #endregion Chapter Level Selections 

        #region Main Level Selections

        private void home_mouseup(object sender, MouseButtonEventArgs e)
        {
            // Returns to the home panel and also hides the medium crumb, which HideAllPanels
            // leaves alone.
            HideAllPanels();
            medArrow.Visibility = Visibility.Collapsed;
            lblMedium.Visibility = Visibility.Collapsed;
            homeStackPanel.Visibility = Visibility.Visible;
        }

        private void lblSubject_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Breadcrumb back to the chapter cards. Every crumb above the subject is re-shown
            // along with the chapter expander and cards.
            HideAllPanels();
            medArrow.Visibility = Visibility.Visible;
            lblMedium.Visibility = Visibility.Visible;
            stdArrow.Visibility = Visibility.Visible;
            lblStandard.Visibility = Visibility.Visible;
            subArrow.Visibility = Visibility.Visible;
            lblSubject.Visibility = Visibility.Visible;
            exChapter.Visibility = Visibility.Visible;
            ChapterViewer.Visibility = Visibility.Visible;
        }

        private void lblChapter_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Breadcrumb back to the topic cards. The full medium, standard, subject and chapter
            // trail is restored.
            HideAllPanels();
            medArrow.Visibility = Visibility.Visible;
            lblMedium.Visibility = Visibility.Visible;
            stdArrow.Visibility = Visibility.Visible;
            lblStandard.Visibility = Visibility.Visible;
            subArrow.Visibility = Visibility.Visible;
            lblSubject.Visibility = Visibility.Visible;
            chapArrow.Visibility = Visibility.Visible;
            lblChapter.Visibility = Visibility.Visible;
            exTopic.Visibility = Visibility.Visible;
            TopicViewer.Visibility = Visibility.Visible;
        }

        #endregion Main Level Selections 

        #region Updater Checker
        /// <summary>
        /// Runs every timer interval on the UI thread. It first checks the updater, then uploads
        /// analytics when online and licensed.
        /// </summary>
        private void Upwtimer_Tick(object sender, EventArgs e)
        {
            #region Check for updates.
            if (upw.IsUpdateAvailable)
            {
                // Stops further ticks before the modal updater opens. ShowDialog blocks this
                // handler until the updater closes, and nothing here re-enables the timer.
                upwtimer.Enabled = false;
                upw.ShowDialog();
            }
            #endregion Check for updates.
            if (NetworkStatus.IsAvailable)
            {
                #region Clear Analytics Data
                // An available network is confirmed with a real connectivity check before any
                // upload is attempted.
                if (NetworkStatus.CheckForInternetConnection())
                {
                    if (DKLic.Count > 0)
                    {
                        // Skips the upload while a previous send is still running, so ticks do not
                        // start overlapping uploads.
                        if (!analyticRecord.IsBusy)
                        {
                            var lstResult = analyticRecord.GetLogRecordsFromDb(false);
                            if (lstResult.Count > 0)
                            {
                                // Sends the stored records under the first license's InstituteId.
                                // The call is not awaited, so the tick returns immediately.
                                analyticRecord.SendToServerAsync(DKLic[0].InstituteId, lstResult);
                            }
                        }
                    }
                }
                #endregion Clear Analytics Data
            }
        }

        #endregion Updater Checker

        #region Load Methods and Logic.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Closes every other open application window once the main window has loaded.
            foreach (Window window in Application.Current.Windows)
            {
                if (window != this)
                    window.Close();
            }

            // Puts the menu buttons in the open state and starts the OpenMenu animation so the
            // side menu is open at startup.
            ButtonOpenMenu_Click(ButtonOpenMenu, e);

            Storyboard s = (Storyboard)FindResource("OpenMenu");
            s.Begin();

            // The saved theme is restored only when the name, the background image and the colour
            // are all present; otherwise the XAML defaults stay.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.ThemeName)
                && !string.IsNullOrEmpty(Properties.Settings.Default.backgroundImage)
                && !string.IsNullOrEmpty(Properties.Settings.Default.BackgroundColor))
            {
                ucSettingScreen.ChooseTheme(Properties.Settings.Default.ThemeName);
                ucSettingScreen.ApplyThemeFromParent(this, Properties.Settings.Default.backgroundImage,
                    (Color)ColorConverter.ConvertFromString(Properties.Settings.Default.BackgroundColor));
            }

            // Loads licenses before the online checks below, which test DKLic for null.
            LoadLicense();
            
            if (NetworkStatus.IsAvailable)
            {
                // When a network is reported but the connectivity check fails, neither branch
                // runs: no updater, no license prompt and no connection window.
                if (NetworkStatus.CheckForInternetConnection())
                {
                    lblStatus.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
                    statusTip.Tag = "Online";
                    statusTip.Content = "Internet is available.";
                    #region Updater
                    // Starts the updater monitor and a repeating timer that polls it, together
                    // with the analytics upload.
                    upw = new Form1();
                    upwtimer = new System.Windows.Forms.Timer();
                    upwtimer.Interval = 300000; // 5 minutes
                    upwtimer.Tick += new EventHandler(this.Upwtimer_Tick);
                    upwtimer.Enabled = true;
                    upw.initMonitoring(true);
                    #endregion Updater
                    
                    #region License Check.
                    if (DKLic == null)
                    {
                        // With no license loaded, registration opens modally and the licenses are
                        // reloaded afterwards.
                        RegistrationWindow registration = new RegistrationWindow(this);
                        registration.ShowDialog();
                        LoadLicense();
                    }

                    // Still no license after registration shuts the application down.
                    if (DKLic == null)
                        Application.Current.Shutdown();
                    #endregion License Check.

                    #region Term and Conditions
                    var tncAccepted = Properties.Settings.Default.tncAccepted;
                    // The terms window opens only until the tncAccepted setting becomes true.
                    if (!tncAccepted)
                    {
                        ucTNC winTNC = new ucTNC(this);
                        winTNC.ShowDialog();
                    }
                    #endregion Term and Conditions

                    if (string.IsNullOrEmpty(Properties.Settings.Default.URL))
                    {
                        Properties.Settings.Default.URL = "http://license.example/";
                        Properties.Settings.Default.Save();
                    }

                    #region Board Standard Subject Lists.
                    try
                    {
                        BoardList = Properties.Settings.Default.BoardList;
                        // Boards are fetched only when no cached list exists; standards and
                        // subjects are fetched again on every online start.
                        if (BoardList == null)
                        {
                            Task<string> tResultBoardList = GetBMSList("0");
                            // If GetBMSList fails it returns null, and deserializing null throws.
                            // The catch below then skips that list and every later list, so their
                            // settings keep the previous values.
                            BoardList = JsonConvert.DeserializeObject<List<BoardMaster>>(tResultBoardList.Result);
                            Properties.Settings.Default.BoardList = BoardList;
                            Properties.Settings.Default.Save();
                        }

                        StandardList = Properties.Settings.Default.StandardList;
                        Task<string> tResultStandardList = GetBMSList("1");
                        StandardList = JsonConvert.DeserializeObject<List<StandardMaster>>(tResultStandardList.Result);
                        Properties.Settings.Default.StandardList = StandardList;
                        Properties.Settings.Default.Save();

                        SubjectList = Properties.Settings.Default.SubjectList;
                        Task<string> tResultSubjectList = GetBMSList("2");
                        SubjectList = JsonConvert.DeserializeObject<List<SubjectMaster>>(tResultSubjectList.Result);
                        Properties.Settings.Default.SubjectList = SubjectList;
                        Properties.Settings.Default.Save();
                    }
                    catch (Exception) { }
                    #endregion Board Standard Subject Lists.
                    
                    #region Load Analytics Data

                    // Uploads any stored analytics once at startup without waiting for the first
                    // timer tick.
                    if (DKLic != null && DKLic.Count > 0)
                    {
                        var lstResult = analyticRecord.GetLogRecordsFromDb(false);
                        analyticRecord.SendToServerAsync(DKLic[0].InstituteId, lstResult);
                    }
                    #endregion Load Analytics Data

                }
            }
            else
            {
                // Offline start: the connection window offers retries, and no license or updater
                // work is done.
                ShowConnectionWindow();
            }
        }

        private void ShowConnectionWindow()
        {
            ucConnection registration = new ucConnection(this);
            // A retry that still finds no connection opens a new connection window from inside the
            // handler.
            registration.RetryConnection += ConnectionWindow_RetryConnection;
            registration.ShowDialog();
        }

        private void ConnectionWindow_RetryConnection(object sender, EventArgs e)
        {
            if (!NetworkStatus.IsAvailable || !NetworkStatus.CheckForInternetConnection())
            {
                ShowConnectionWindow();
            }
        }

        /// <summary>
        /// Builds DKLic from the KeyLic rows. Online, each order is refreshed from the server
        /// through getlicense; offline, the stored columns are used. Both paths yield "code#id"
        /// subject strings, which are parsed into StandardRel entries. The result is saved to
        /// settings and the settings screen's packages are reloaded. Because the method is async
        /// void, callers cannot await it. Any exception is written to the event log.
        /// </summary>
        private async void LoadLicense()
        {
            try
            {
                var dtLic = helper.GetLICData("Select * From KeyLic");
                if (dtLic.Rows.Count > 0)
                {
                    // The settings screen gets the same raw table that the licenses are built
                    // from.
                    ucSettingScreen.dtLic = dtLic;
                    DKLic = new List<DemoKeyLic>();
                    AES4ALL AES4 = new AES4ALL();
                    foreach (DataRow row in dtLic.Rows)
                    {
                        DemoKeyLic keylic = new DemoKeyLic();
                        List<StandardRel> standards = new List<StandardRel>();

                        keylic.OrderId = Convert.ToString(row["OrderId"]);
                        #region Site Key Validation
                        keylic.SysKey = Convert.ToString(row["SiteKey"]);
                        // An empty SiteKey is filled with this machine's system key and written
                        // back to the row for its OrderId.
                        if (keylic.SysKey == string.Empty)
                        {
                            keylic.SysKey = iClass.Key.License.GetSystemKey();
                            helper.RunLICCmd(string.Format("Update KeyLIC set SiteKey = '{1}' where OrderId = '{0}'",
                                SqlText(keylic.OrderId), SqlText(keylic.SysKey)));
                        }
                        else if (keylic.SysKey != iClass.Key.License.GetSystemKey())
                        {
                        }
                        #endregion Site Key Validation

                        string[] SubjectIds = null;
                        if (NetworkStatus.IsAvailable && NetworkStatus.CheckForInternetConnection())
                        {
                            // Replaces keylic with the server's version of the license. getlicense
                            // also rewrites the KeyLIC row.
                            keylic = await getlicense(Convert.ToString(row["OrderId"]));
                            // Flattens the server's subjects into the stored format. For example,
                            // entries with codes A-7 (subject 12) and A-8 (subject 0) become
                            // "A-7#12,A-8#0".
                            var subjects = keylic.SubjectIds != null ?
                            string.Join(",",
                            keylic.SubjectIds.Select(t =>
                            t.StandardCode + "#" + Convert.ToString(t.SubjectId)).ToList()) : "";
                            SubjectIds = subjects.Split(new string[] { "," },
                                StringSplitOptions.RemoveEmptyEntries);

                            tbInstituteName.Text = Convert.ToString(row["InstituteName"]);
                        }
                        else
                        {
                            // Offline, every license field comes from the stored row. SubjectIds
                            // is the comma-separated text written by getlicense.
                            keylic.InstituteName = Convert.ToString(row["InstituteName"]);
                            keylic.InstituteId = Convert.ToInt32(row["InstituteId"]);
                            keylic.LicDate = Convert.ToDateTime(row["CreatedDate"]);
                            keylic.ExpiryDate = Convert.ToDateTime(row["ExpiryDate"]);
                            keylic.OrderId = Convert.ToString(row["OrderId"]);
                            keylic.LicDescription = Convert.ToString(row["LicDescription"]);
                            SubjectIds = Convert.ToString(row["SubjectIds"]).Split(new string[] { "," },
                                StringSplitOptions.RemoveEmptyEntries);

                            tbInstituteName.Text = Convert.ToString(row["InstituteName"]);
                        }
                        if (SubjectIds != null)
                        {
                            // Each value splits on "#" into a standard code and a subject id. A
                            // value without "#" leaves no second part, so indexing it throws, and
                            // the remaining rows are skipped.
                            foreach (string subjectvalue in SubjectIds)
                            {
                                var stdsub = subjectvalue.Split(new string[] {
                                "#"},
                                StringSplitOptions.RemoveEmptyEntries);


                                // The standard id is the text after the first "-": "A-7" gives
                                // "7". A code with no "-" is used whole, so "9" gives "9".
                                var stdid = stdsub[0].Substring(stdsub[0].IndexOf("-") + 1, stdsub[0].Length - (stdsub[0].IndexOf("-") + 1));
                                // Either id above 0 gives one entry. "A-7#12" gives standard 7
                                // with subject 12, and "A-8#0" gives standard 8 with subject 0.
                                if (Convert.ToInt32(stdsub[1]) > 0 || Convert.ToInt32(stdid) > 0)
                                {
                                    StandardRel subjectRels = new StandardRel(Convert.ToInt32(stdid), Convert.ToInt32(stdsub[1]), stdsub[0]);
                                    standards.Add(subjectRels);
                                }
                                else
                                {
                                    // Both ids 0, as in "A-0#0", expands to every subject whose
                                    // StandardId joins a standard with the code "A-0". Each entry
                                    // keeps standard id 0, using the lists saved in settings by an
                                    // earlier online start.
                                    var allsubjects = Properties.Settings.Default.StandardList.Join(
                                    Properties.Settings.Default.SubjectList,
                                    std => std.StandardId, sub => sub.StandardId,
                                    (std, sub) => new { std, sub }).Where(a => a.std.StandardCode == stdsub[0])
                                    .Select(a => new StandarddSubject()
                                    {
                                        BoardId = a.std.BoardId,
                                        StandardId = a.std.StandardId,
                                        StandardCode = a.std.StandardCode,
                                        StandardName = a.std.StandardName,
                                        SubjectId = a.sub.SubjectId,
                                        SubjectName = a.sub.SubjectName,
                                    }).ToList();

                                    foreach (var subjectitem in allsubjects)
                                    {
                                        StandardRel subjectRels = new StandardRel(Convert.ToInt32(stdid),
                                            subjectitem.SubjectId, stdsub[0]);
                                        standards.Add(subjectRels);
                                    }
                                }
                            }
                            keylic.SubjectIds = standards;
                        }
                        DKLic.Add(keylic);
                    }

                    // Persisting DKLic lets getlicense fall back to the saved list when the
                    // in-memory one is null or empty.
                    Properties.Settings.Default.DKLic = DKLic;
                    Properties.Settings.Default.Save();
                    ucSettingScreen.loadPackages();
                }
            }
            catch (Exception ex)
            {
                string evsource = "IClass-Edge";
                string evlogName = "ApplicationLog";
                // The event source is created on first failure, then the full exception text is
                // logged as an error.
                if (!EventLog.SourceExists(evsource))
                {
                    EventLog.CreateEventSource(evsource,evlogName);
                }

                EventLog.WriteEntry(evsource, ex.ToString(), EventLogEntryType.Error);
            }
        }

        public void UpdatePackages()
        {
            ucSettingScreen.loadPackages();
        }

        /// <summary>
        /// Posts the system details as JSON with request type 101 and writes the reply to the
        /// console. It always returns 1.
        /// </summary>
        private async Task<int> GetSysInfo(SystemDetails data)
        {
            string url = Properties.Settings.Default.URL + "web.ashx?reqt=" + "101";
            using (HttpClient client = new HttpClient())
            {
                string json = JsonConvert.SerializeObject(data);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var result = await client.PostAsync(url, content);
                string responseContent = await result.Content.ReadAsStringAsync();

                Console.WriteLine(responseContent);
            }
            return 1;
        }

        /// <summary>
        /// Fetches one license by order key and this machine's system key. For a Found result with
        /// subjects, it replaces the local KeyLIC row and posts the system details. The
        /// deserialized license is returned whatever its code.
        /// </summary>
        internal async Task<DemoKeyLic> getlicense(string orderId)
        {
            HttpClient client = new HttpClient();

            string BaseAddress = string.Format(Properties.Settings.Default.URL + "web.ashx?reqt=11&ordkey={0}&sitekey={1}&appid=3&Isjson=true", orderId, iClass.Key.License.GetSystemKey());
            var result = client.GetAsync(BaseAddress).Result;
            string response = await result.Content.ReadAsStringAsync();
            DemoKeyLic keylic = JsonConvert.DeserializeObject<DemoKeyLic>(response);
            switch (keylic.licCode)
            {
                case DemoKeyLic.LicCode.Found:
                    // When DKLic is null or empty it is first taken from the copy saved in
                    // settings, and a new list is made if that is also null.
                    if (DKLic == null)
                    {
                        DKLic = Properties.Settings.Default.DKLic;
                    }
                    else if (DKLic.Count == 0)
                    {
                        DKLic = Properties.Settings.Default.DKLic;
                    }

                    if (DKLic == null)
                    {
                        DKLic = new List<DemoKeyLic>();
                    }

                    if (keylic.SubjectIds != null)
                    {
                        keylic.SysKey = iClass.Key.License.GetSystemKey();
                        SQLiteHelper helper = new SQLiteHelper();
                        // Stores subjects in the same "code#id" comma format that LoadLicense
                        // parses from the SubjectIds column.
                        var subjects = string.Join(",",
                            keylic.SubjectIds.Select(t =>
                            t.StandardCode + "#" + Convert.ToString(t.SubjectId)).ToList());

                        // Deletes the order's row before inserting, so each order keeps one row.
                        // Dates use the yyyy-MM-dd HH:mm:ss text that LoadLicense reads back with
                        // Convert.ToDateTime.
                        helper.RunLICCmd(string.Format("Delete from KeyLIC where OrderID = '{0}'", SqlText(keylic.OrderId)));
                        helper.RunLICCmd(
                        string.Format("Insert or Replace into KeyLIC(InstituteId,InstituteName,OrderId,ExpiryDate,CreatedDate,SubjectIds,LicDescription, SiteKey) Values({0},'{1}','{2}','{3}','{4}','{5}','{6}','{7}')"
                        , Convert.ToString(keylic.InstituteId), SqlText(keylic.InstituteName), SqlText(keylic.OrderId),
                        Convert.ToString(keylic.ExpiryDate.ToString("yyyy-MM-dd HH:mm:ss")),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(subjects), SqlText(keylic.LicDescription), SqlText(keylic.SysKey)));

                        // Fills the order, site key and institute into the gathered system details
                        // when they are available, then sends them.
                        SystemDetails SysData = iClass.Lib.SystemInfo.GetSystemDetails();
                        if (SysData != null)
                        {
                            SysData.OrderId = orderId;
                            SysData.SiteKey = iClass.Key.License.GetSystemKey();
                            SysData.ClientId = keylic.InstituteId;
                        }

                        await GetSysInfo(SysData);
                    }
                    break;
                case DemoKeyLic.LicCode.Expired:
                    break;
                case DemoKeyLic.LicCode.NotFound:
                    break;
            }
            return keylic;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            ComboBox cb = (ComboBox)sender;

            // Expects a selection; SelectedIndex -1 would make the indexer throw. Indices 0 to 3
            // map to the same four themes as the image buttons.
            ComboBoxItem cbi = (ComboBoxItem)cb.Items[cb.SelectedIndex];

            cb.SelectedItem = cbi;
            ImageBrush imageBrush1 = new ImageBrush();
            switch (cb.SelectedIndex)
            {
                case 0:
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/LightPattern1.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 255, 253, 212));
                    break;
                case 1:
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/LightPattern2.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 212, 221, 255));
                    break;
                case 2:
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/DarkPattern1.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 54, 27, 4));
                    break;
                case 3:
                    imageBrush1.ImageSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Assets/Theme/DarkPattern2.png"));
                    grid0.Background = imageBrush1;
                    this.Background = new SolidColorBrush(Color.FromArgb(255, 26, 23, 64));
                    break;
            }
        }

        public void SetTheme(ImageBrush backgroundBrush, SolidColorBrush backgroundColor)
        {
            // The caller supplies the brushes. The saved ThemeName only chooses black
            // institute-name text for the light themes and white for the dark themes; other names
            // leave it unchanged.
            grid0.Background = backgroundBrush;
            this.Background = backgroundColor;
            switch (Properties.Settings.Default.ThemeName)
            {
                case "Light1":
                    tbInstituteName.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                    break;
                case "Light2":
                    tbInstituteName.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                    break;
                case "Dark1":
                    tbInstituteName.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                    break;
                case "Dark2":
                    tbInstituteName.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                    break;
            }
        }

        #endregion Load Methods and Logic.

        #region Boards List 

        /// <summary>
        /// Returns the raw JSON for a list request. Window_Loaded uses "0", "1" and "2" for boards,
        /// standards and subjects. Any failure returns null.
        /// </summary>
        private async Task<string> GetBMSList(string key)
        {
            try
            {
                HttpClient client = new HttpClient();

                string BaseAddress =
                string.Format(Properties.Settings.Default.URL
                + "web.ashx?reqt={0}", key);
                var result = client.GetAsync(BaseAddress).Result;
                string response = await result.Content.ReadAsStringAsync();
                return response;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion Boards List 
        private void Image_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens an empty PDF viewer through the parameterless constructor.
            PDFViewer pd = new PDFViewer();
            pd.ShowDialog();
        }

        private void imgboardpaperanswerkey_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid pdficon = ((Grid)sender);
            // Subject-level answer key. Unlike the other subject handlers, it does not disable its
            // trigger while the viewer is open.
            PDFViewer frm = new PDFViewer(subjectid, 0, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.SubjectID = subjectid;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
        }

        private void imgPaperStyle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid pdficon = ((Grid)sender);
            // Subject-level paper style, with the same show-or-notify flow and no trigger
            // disabling.
            PDFViewer frm = new PDFViewer(subjectid, 0, Convert.ToInt32(pdficon.Tag));
            frm.FileType = Convert.ToInt32(pdficon.Tag);
            frm.SubjectID = subjectid;
            try
            {
                if (frm.isData)
                {
                    this.Visibility = Visibility.Hidden;
                    frm.ShowDialog();
                }
                else
                {
                    ucMessageBox uc = new ucMessageBox(this, "Content Info",
                                "Content not available as of now.",
                                "We are not bound to provide content for all standards, subjects, and chapters. We will only provide content for the chapters prepared by us at any given time.");
                    uc.ShowDialog();
                    frm.Close();
                    frm = null;
                }
            }
            catch (Exception)
            {
            }
            this.Visibility = Visibility.Visible;
        }

        private void StackPanel_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        public void AddLicense_Click(object sender = null, MouseButtonEventArgs e = null)
        {
            // The optional parameters let code call this directly to re-register. The licenses are
            // reloaded after the registration window closes.
            RegistrationWindow registration = new RegistrationWindow(this);
            registration.ShowDialog();
            LoadLicense();
        }

        private void lstFAQ_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The help, settings, notification and last-activity handlers each clear every panel
            // and then show only their own.
            HideAllPanels();
            helpStackPanel.Visibility = Visibility.Visible;
        }

        private void Settings_Click(object sender, MouseButtonEventArgs e)
        {
            HideAllPanels();
            SettingStackPanel.Visibility = Visibility.Visible;
        }

        private void OpenCourseMenu(object sender, MouseButtonEventArgs e)
        {
            // Opens the side menu with the OpenMenu animation and swaps the menu buttons to match.
            ButtonOpenMenu.Visibility = Visibility.Collapsed;
            ButtonCloseMenu.Visibility = Visibility.Visible;
            Storyboard s = (Storyboard)FindResource("OpenMenu");
            s.Begin();
        }

        private void NotificationPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            HideAllPanels();
            NotificationStackPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Collapses every content panel and every breadcrumb except the medium label and its
        /// arrow, which callers show or hide themselves, and then scrolls to the top.
        /// </summary>
        public void HideAllPanels()
        {
            LastActivityStackPanel.Visibility = Visibility.Collapsed;
            NotificationStackPanel.Visibility = Visibility.Collapsed;
            helpStackPanel.Visibility = Visibility.Collapsed;
            StandardViewer.Visibility = Visibility.Collapsed;
            SubjectViewer.Visibility = Visibility.Collapsed;
            exChapter.Visibility = Visibility.Collapsed;
            ChapterViewer.Visibility = Visibility.Collapsed;
            exTopic.Visibility = Visibility.Collapsed;
            TopicViewer.Visibility = Visibility.Collapsed;
            lblStandard.Visibility = Visibility.Collapsed;
            lblSubject.Visibility = Visibility.Collapsed;
            lblChapter.Visibility = Visibility.Collapsed;
            homeStackPanel.Visibility = Visibility.Collapsed;

            stdArrow.Visibility = Visibility.Collapsed;
            subArrow.Visibility = Visibility.Collapsed;
            chapArrow.Visibility = Visibility.Collapsed;
            SettingStackPanel.Visibility = Visibility.Collapsed;

            // Scrolling to the top means whichever panel the caller shows next starts at its
            // beginning.
            mainScrollViewer.ScrollToHome();
        }

        private void LastActivity_MouseUp(object sender, MouseButtonEventArgs e)
        {
            HideAllPanels();
            LastActivityStackPanel.Visibility = Visibility.Visible;
        }

        private void ItemHome_MouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closes the usage record however the window is closed; the exit menu has already
            // ended it once before closing.
            analyticRecord.EndLogging();
        }
    }
}
