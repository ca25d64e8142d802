/*
 * Plays lesson videos inside a WPF control, either a playlist built from the database for a topic
 * or a single file given by path. LoadMedia(int) collects the media records of the requested topic
 * and the topics after it in the same chapter. LoadCurrentMedia then plays one entry by decrypting
 * a local copy into a temp .mp4, or starts an asynchronous download whose completion handler
 * decrypts and plays it. checkPath finds the local copy, and the fields currentMedia, client,
 * isCancelled and tempFiles are shared by loading, the download callbacks, navigation and closing.
 * Closing cancels any download, raises MediaClosed, deletes the temp files and ends the analytics
 * record.
 */
using iClass.Data;
using iClass.Lib;
using iClass.Models;
using iClass.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Gma.UserActivityMonitor;


namespace iClass.UC
{
    public partial class UCMediaPlayer : UserControl
    {
        SQLiteHelper helper = new SQLiteHelper();
        private string MediaPath;
        /// <summary>
        /// Counts Timer1_Tick ticks since the last mouse move; UserControl_MouseMove resets it to
        /// 0, and the tick after it reaches 5 hides the controls.
        /// </summary>
        int btnvisicnt = 0;
        System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Records whether Play or Pause was issued last, not what MediaElement reports; the
        /// play/pause button and the Space key read it to choose both the action and the icon.
        /// </summary>
        bool isplaying = false;
        AnalyticRecord analyticRecord = new AnalyticRecord();
        /// <summary>
        /// Stays null until LoadMedia(int) runs with a positive id, so MediaElement1_MediaEnded,
        /// btnNext_Click and checkPath test it for null to tell playlist mode from single-file
        /// mode.
        /// </summary>
        private List<mediacontent> mediaList;
        /// <summary>
        /// Index into mediaList of the entry being shown; it also names the decrypted temp file
        /// (index + 1), so index 0 becomes "1.mp4" in the temp folder.
        /// </summary>
        private int currentMedia;
        /// <summary>
        /// Holds only the most recent WebClient; client_DownloadFileCompleted compares its sender
        /// against this field to recognise a download that a later one has replaced.
        /// </summary>
        private WebClient client;
        /// <summary>
        /// Set by CancelDownload before CancelAsync and cleared by startDownload, so the completion
        /// handler can tell a cancelled download from a finished one.
        /// </summary>
        private bool isCancelled = false;
        /// <summary>
        /// Every decrypted output is added here, even when revisiting an entry yields the same path
        /// again; FileInfo.Delete on an already removed file does not throw, so duplicates are
        /// harmless in ClearTempFiles.
        /// </summary>
        private List<string> tempFiles = new List<string>();
        /// <summary>
        /// Raised by the close button and the Escape key, and also when content is missing and
        /// there is no connection to download it.
        /// </summary>
        public event RoutedEventHandler MediaClosed;
        bool mediaPlayerIsPlaying = false;
        /// <summary>
        /// While true, timer_Tick leaves the slider alone so the thumb stays where the user is
        /// dragging it.
        /// </summary>
        private bool userIsDraggingSlider = false;
        /// <summary>
        /// Set just before MediaClosed is raised by the close button; a download finishing
        /// afterwards then loads its file without starting playback.
        /// </summary>
        bool mediaclosing = false;
        public UCMediaPlayer()
        {
            InitializeComponent();

            // Key presses arrive through HookManager's KeyDown event as Windows Forms key codes
            // rather than through WPF focus; the Unloaded handler below removes the subscription.
            HookManager.KeyDown += gkh_KeyDown;

            //Create timer interval 
            timer1 = new System.Windows.Forms.Timer();
            timer1.Enabled = false; // we don't need this timer until a frame is loaded i an interval of 30 secs (idealy)
            // Interval is left at the Forms timer default, so the controls hide on the sixth tick
            // after a mouse move.
            timer1.Tick += new EventHandler(Timer1_Tick);
            // Create a DispatcherTimer
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            // This timer is a local variable; the Unloaded lambda captures it so it can still be
            // stopped.
            timer.Tick += timer_Tick;
            timer.Start();
            // The hook and the timers would keep a closed player alive and reacting to keys.
            Unloaded += (s, e) =>
            {
                HookManager.KeyDown -= gkh_KeyDown;
                timer.Stop();
                timer1.Enabled = false;
            };
        }


        private void timer_Tick(object sender, EventArgs e)
        {
            // NaturalDuration has no TimeSpan until the media is opened, so the slider range is
            // only set once the length is known.
            if (mediaElement1.Source != null && mediaElement1.NaturalDuration.HasTimeSpan && !userIsDraggingSlider)
            {
                sliProgress.Minimum = 0;
                sliProgress.Maximum = mediaElement1.NaturalDuration.TimeSpan.TotalSeconds;
                // Setting Value raises sliProgress_ValueChanged, which refreshes the position and
                // length labels each second.
                sliProgress.Value = mediaElement1.Position.TotalSeconds;
            }
        }

        
        private void Timer1_Tick(object sender, EventArgs e)
        {
            // The count is reset and the timer disabled together, so nothing ticks until the next
            // mouse move.
            if (btnvisicnt >= 5)
            {
                btnvisicnt = 0;
                timer1.Enabled = false;
                button1.Visibility = Visibility.Hidden;
                playerstatus.Visibility = Visibility.Hidden;
            }
            else
            {
                btnvisicnt++;
            }
        }
        private void gkh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keys.Next and Keys.Prior are Page Down and Page Up, so those keys act like Right
            // (play) and Left (pause).
            if ((e.KeyCode == System.Windows.Forms.Keys.Right) || (e.KeyCode == System.Windows.Forms.Keys.Next))
            {
                mediaElement1.Play();
                isplaying = true;
            }
            if ((e.KeyCode == System.Windows.Forms.Keys.Left) || (e.KeyCode == System.Windows.Forms.Keys.Prior))
            {
                mediaElement1.Pause();
                isplaying = false;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                // Space toggles using isplaying and also swaps the button icon, matching
                // btnPlayPause_Click.
                if (isplaying == true)
                {
                    imgPlay.Source = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/play_48px.png"));
                    mediaElement1.Pause();
                    isplaying = false;
                }
                else
                {
                    imgPlay.Source = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/pause_48px.png"));
                    mediaElement1.Play();
                    isplaying = true;
                }
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Escape runs the full close path: cancel download, raise MediaClosed, delete temp
                // files, end logging.
                button_Click(sender, new RoutedEventArgs());
            }
        }

        public void LoadMedia(int TopicID)
        {
            if (TopicID > 0)
            {
                // Logging begins before the playlist is built; button_Click ends it with
                // EndLogging.
                analyticRecord.BeginLogging(RecordType.ELearning, TopicID, 0, 0);
                // Selects the active topics of the same chapter as TopicID whose TopicNumber is
                // numerically at or after it, cast to integer so that numbers 2, 3, 10 sort in
                // that order and not as text ("10" before "2"). The playlist therefore starts at
                // the requested topic and runs to the chapter's end.
                DataTable dtTopics = helper.GetData($"select TopicID from topicmaster where IsActive=1 And ChapterID = (Select chapterid from TopicMaster where TopicID = {TopicID} and IsActive=1) and   TopicNumber >=Cast((Select TopicNumber from topicmaster where topicid = {TopicID}) as Integer) order by Cast(TopicNumber as Integer)");
                mediaList = new List<mediacontent>();
                currentMedia = 0;
                foreach (DataRow r in dtTopics.Rows)
                {
                    // For each topic, only FileType 4 records are taken, in MFSequence order, and
                    // appended to one flat list across all topics.
                    DataTable dtMedia = helper.GetData($@"Select MFID, MFChapterID, MFTopicID, MFPath, FileLength, CreatedON from mediafilemaster where MFTopicId ={Convert.ToString(r["TopicId"])} and FileType=4 Order By MFSequence");

                    foreach (DataRow rm in dtMedia.Rows)
                    {
                        mediacontent md = new mediacontent();
                        md.MFId = Convert.ToInt32(rm["MFID"]);
                        md.chapterid = Convert.ToInt32(rm["MFChapterId"]);
                        md.topicid = Convert.ToInt32(rm["MFTopicId"]);
                        md.MFPath = Convert.ToString(rm["MFPath"]);
                        md.FileLength = Convert.ToInt32(rm["FileLength"]);
                        // When CreatedOn is empty the property keeps DateTime.MinValue, so
                        // checkPath's date comparison can never delete that entry's file.
                        if (Convert.ToString(rm["CreatedOn"]) != string.Empty)
                        {
                            md.CreatedOn = Convert.ToDateTime(rm["CreatedOn"]);
                        }
                        mediaList.Add(md);
                    }

                }
                // Subscribing here enables automatic advance through the list once a playlist
                // exists.
                mediaElement1.MediaEnded += MediaElement1_MediaEnded;
                // An empty playlist plays nothing and shows no message.
                if (mediaList.Count > 0)
                    LoadCurrentMedia(currentMedia);
            }
            else
            {
                //setup media player
                mediaElement1.MediaEnded += MediaElement1_MediaEnded;
                //prepare url of the media
                string _path = AppDomain.CurrentDomain.BaseDirectory + @"STD_08 CHAP_01 ENG MED.mp4";
                // This branch plays a fixed file from the application folder directly, with no
                // decryption and no playlist.
                mediaElement1.Source = new Uri(_path);
                mediaElement1.Play();
                isplaying = true;
                if (mediaElement1.NaturalDuration.HasTimeSpan)
                {
                    // If the length is not known yet, sliProgress_ValueChanged fills the label on
                    // a later timer tick.
                    lblMediaLength.Text = TimeSpan.FromSeconds(mediaElement1.NaturalDuration.TimeSpan.TotalSeconds).ToString(@"hh\:mm\:ss");
                }
            }
        }

        /// <summary>
        /// Advances to the next entry when one ends; after the last entry playback simply stops.
        /// </summary>
        private void MediaElement1_MediaEnded(object sender, RoutedEventArgs e)
        {
            //play the next media content; the built-in video has no list
            if (mediaList != null && currentMedia < mediaList.Count - 1)
            {
                currentMedia++;
                LoadCurrentMedia(currentMedia);
            }
        }

        /// <summary>
        /// Plays mediaList[currmedia]: resolve the local path, discard an empty file, then decrypt
        /// and play, or fall back to downloading. All callers pass currentMedia, so the temp name
        /// built from currentMedia matches the entry.
        /// </summary>
        private void LoadCurrentMedia(int currmedia)
        {
            // A download still running for the media shown before is not wanted any more.
            CancelDownload();
            string sSource = "IClass-Edge";
            string sLog = "AppLog";
            if (!EventLog.SourceExists(sSource))
            {
                EventLog.CreateEventSource(sSource, sLog);
            }
            //get chapter name and topic name
            helper.GetData($@"Select SubjectStandardid, CM.ChapterID, Chapternumber,ChapterName,TopicID, TopicNumber,TopicName, (Select Count(*) from mediafilemaster MF where MF.[StandardSubjectMapID] = CM.SubjectStandardid and MF.FileType=4) as cnt from chaptermaster CM inner join TopicMaster TM ON CM.ChapterID = TM.ChapterID where CM.chapterid = {mediaList[currmedia].chapterid} and TM.TopicID = {mediaList[currmedia].topicid}");
            // checkPath may delete a copy older than the record's CreatedOn yet still return its
            // path, so the File.Exists below fails and a fresh download starts.
            MediaPath = checkPath(mediaList[currmedia].MFPath.Trim());
            string filename = new FileInfo(MediaPath).Name;
            // A zero-length file is removed so that it counts as missing and is downloaded again
            // instead of being decrypted.
            if (File.Exists(MediaPath.Replace(@"/", @"\")))
            {
                FileInfo fi = new FileInfo(MediaPath.Replace(@"/", @"\"));
                if (fi.Length == 0)
                {
                    fi.Delete();
                }
            }
            if (File.Exists(MediaPath.Replace(@"/", @"\")))
            {
                AES4ALL crp = new AES4ALL();
                string outfile = System.IO.Path.GetTempPath()
                                + Convert.ToString(currentMedia + 1) + ".mp4";
                // The encrypted file stays where it is; only the decrypted temp copy is handed to
                // MediaElement.
                crp.DecryptFile(new string[] { MediaPath.Replace(@"/", @"\") }, new string[] { outfile });
                mediaElement1.Source = new Uri(outfile);
                // The temp path is recorded so that ClearTempFiles can delete it when the player
                // is closed.
                tempFiles.Add(outfile);
                mediaElement1.Play();
                imgPlay.Source = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/pause_48px.png"));
                isplaying = true;
                if (mediaElement1.NaturalDuration.HasTimeSpan)
                {
                    lblMediaLength.Text = TimeSpan.FromSeconds(mediaElement1.NaturalDuration.TimeSpan.TotalSeconds).ToString(@"hh\:mm\:ss");
                }
            }
            else
            {
                // Two checks in sequence: failing NetworkStatus.IsAvailable shows the "Network
                // Required" message, and failing CheckForInternetConnection shows "Internet
                // Required".
                if (NetworkStatus.IsAvailable)
                {
                    if (NetworkStatus.CheckForInternetConnection())
                    {
                        // The untrimmed MFPath builds the download URL, while MediaPath, already
                        // set above, is the local target file.
                        startDownload(mediaList[currmedia].MFPath, filename);
                    }
                    else
                    {
                        //Show message to start Internet connection.
                        Window win = Application.Current.MainWindow;
                        ucMessageBox ucmsgbox = new ucMessageBox(win, "Content Info", "Content not found on system. \nTo download the content you will be required Internet Connection.\nAvail the Internet Connection and try again.", "Internet Required");
                        ucmsgbox.ShowDialog();
                        // After the dialog closes, MediaClosed is raised directly, without
                        // button_Click's cancel, temp-file cleanup or EndLogging.
                        if (MediaClosed != null)
                        {
                            MediaClosed(this, new RoutedEventArgs());
                        }
                    }
                }
                else
                {
                    //Show message to start network connection to Internet
                    Window win = Application.Current.MainWindow;
                    ucMessageBox ucmsgbox = new ucMessageBox(win, "Content Info", "Content not found on system. \nTo download the content you will be required a Internet enabled Network Connection.\nAvail the Internet Connection and try again.", "Network Required");
                    ucmsgbox.ShowDialog();
                    if (MediaClosed != null)
                    {
                        MediaClosed(this, new RoutedEventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Single-file mode: a local copy is played as it is, without decryption; otherwise it is
        /// downloaded without the network checks used for playlist entries.
        /// </summary>
        public void LoadMedia(string mediapath)
        {
            MediaPath = checkPath(mediapath.Trim());
            string filename = new FileInfo(MediaPath).Name;
            if (File.Exists(MediaPath.Replace(@"/", @"\")))
            {
                mediaElement1.Source = new Uri(MediaPath.Replace(@"/", @"\"));
                mediaElement1.Play();
                isplaying = true;
            }
            else
            {
                startDownload(mediapath, filename);
            }
        }

        /// <summary>
        /// Resolves a relative media path by trying the application folder, then each drive root in
        /// DriveInfo.GetDrives order, and returns the first combination where the file exists. If
        /// none matches, it returns the path under Settings.Default.fPath, which becomes the
        /// download target. Example: "Media/a.mp4" found only on D:\ gives "D:\Media/a.mp4".
        /// </summary>
        string checkPath(string _mediapath)
        {
            try
            {
                if (string.IsNullOrEmpty(Settings.Default.fPath))
                {
                    // fPath is given the application folder on first use and saved, so the
                    // fallback paths below always have a root.
                    Settings.Default.fPath = AppDomain.CurrentDomain.BaseDirectory;
                    Settings.Default.Save();
                }
                List<String> _datapath = new List<string>();
                _datapath.Add(AppDomain.CurrentDomain.BaseDirectory);
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                foreach (DriveInfo d in allDrives)
                {
                    _datapath.Add(d.Name);
                }
                if (_datapath != null)
                {
                    foreach (string path in _datapath)
                    {
                        if (File.Exists(System.IO.Path.Combine(path, _mediapath)))
                        {
                            // A single file given by path has no list, and no date to compare.
                            if (mediaList != null)
                            {
                                FileInfo fi = new FileInfo(System.IO.Path.Combine(path, _mediapath));
                                // In playlist mode, a copy whose creation date is earlier than the
                                // record's CreatedOn is treated as stale and deleted.
                                if (fi.CreationTime.Date < mediaList[currentMedia].CreatedOn.Date)
                                {
                                    fi.Delete();
                                }
                            }
                            return System.IO.Path.Combine(path, _mediapath);
                        }
                    }
                    return System.IO.Path.Combine(Settings.Default.fPath, _mediapath);
                }
                else
                {
                    _datapath = new List<string>();
                    _datapath.Add(AppDomain.CurrentDomain.BaseDirectory);
                    Settings.Default.DataPath = _datapath;
                    Settings.Default.Save();
                    return System.IO.Path.Combine(Settings.Default.fPath, _mediapath);
                }
            }
            catch (Exception)
            {
                // Any exception while probing the drives or files resets the saved DataPath to the
                // application folder and falls back to the fPath location.
                List<String> _datapath = new List<string>();
                _datapath.Add(AppDomain.CurrentDomain.BaseDirectory);
                Settings.Default.DataPath = _datapath;
                Settings.Default.Save();
                return System.IO.Path.Combine(Settings.Default.fPath, _mediapath);
            }
        }

        internal void UnloadMedia()
        {
            // Stops playback and clears Source; the playlist, index and temp files are left
            // unchanged.
            mediaElement1.Stop();
            mediaElement1.Source = null;
        }

        /// <summary>
        /// Reads MediaPath, not its parameters, for the local target, so callers must set MediaPath
        /// first; both LoadMedia(string) and LoadCurrentMedia do.
        /// </summary>
        private void startDownload(string mediapath, string filename)
        {
            FileInfo fi = new FileInfo(MediaPath);
            if (!Directory.Exists(fi.DirectoryName))
                DirectoryCreate(fi.DirectoryName, true);
            FileInfo fi1 = new FileInfo(MediaPath);
            if (File.Exists(MediaPath))
            {
                if (fi1.Length == 0)
                {
                    // An empty leftover file is removed before the new download writes to that
                    // path.
                    fi1.Delete();
                }
            }
            // A new WebClient replaces the previous reference, so a download still finishing from
            // the old client reaches the completion handler with a sender that no longer matches
            // client.
            client = new WebClient();
            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadFileCompleted += client_DownloadFileCompleted;
            isCancelled = false;
            // The target path rides along, so the completion handles its own file.
            client.DownloadFileAsync(new Uri(@"http://contentstore.example/media/en/" + mediapath), MediaPath, MediaPath);

        }
        /// <summary>
        /// Creates the directory if needed and swallows any failure; the download then fails and
        /// its completion handler sees e.Error. copySubDirs has no effect here.
        /// </summary>
        private void DirectoryCreate(string destDirName, bool copySubDirs)
        {
            try
            {
                if (!Directory.Exists(destDirName))
                    Directory.CreateDirectory(destDirName);

            }
            catch (Exception)
            {
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn = e.BytesReceived;
            double totalBytes = e.TotalBytesToReceive;
            // Example: 5,000,000 of 20,000,000 bytes gives 25. When WebClient cannot know the
            // total it reports -1, the result is negative, and UpdateProgress clamps it to 0.
            double percentage = bytesIn / totalBytes * 100;
            UpdateProgress(percentage);
        }
        /// <summary>
        /// Does nothing unless the current client is busy; the flag is set before CancelAsync so
        /// the completion handler discards the partial file.
        /// </summary>
        public void CancelDownload()
        {
            if (client != null)
            {
                if (client.IsBusy)
                {
                    isCancelled = true;
                    client.CancelAsync();
                    try
                    {
                        // The partial file may still be open by the client; if deletion fails, the
                        // completion handler deletes it instead.
                        if (File.Exists(MediaPath.Replace(@"/", @"\")))
                            File.Delete(MediaPath.Replace(@"/", @"\"));
                    }
                    catch (IOException)
                    {
                        // Still held by the client: the completion handler deletes it.
                    }
                }
            }
        }
        /// <summary>
        /// UserState carries the target path given to DownloadFileAsync, so each completion deletes
        /// or decrypts its own file even after MediaPath has moved on to another entry.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                string downloaded = ((string)e.UserState).Replace(@"/", @"\");
                // A download replaced by another one (next or back) is cancelled too.
                if (isCancelled || sender != client)
                {
                    // Cancelled or replaced downloads and failed downloads (next branch) both lose
                    // their partial file, so a later attempt does not find a truncated copy.
                    File.Delete(downloaded);
                }
                else if (e.Error != null)
                {
                    File.Delete(downloaded);
                }
                else
                {
                    AES4ALL crp = new AES4ALL();
                    // Uses currentMedia at completion time; a replaced download is discarded
                    // above, so this index is the entry whose download just finished.
                    string outfile = System.IO.Path.GetTempPath()
                                    + Convert.ToString(currentMedia + 1) + ".mp4";
                    crp.DecryptFile(new string[] { downloaded }, new string[] { outfile });
                    mediaElement1.Source = new Uri(outfile);
                    tempFiles.Add(outfile);
                    if (!mediaclosing)
                    {
                        mediaElement1.Play();
                        isplaying = true;
                    }
                    // Hiding pb1 also lets UserControl_MouseMove show playerstatus again.
                    pb1.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Draws the download progress as an arc on a circle centred at (100,100) with radius 90,
        /// starting from the top point (100,10) and sweeping clockwise. Subtracting 90 degrees
        /// moves zero to the top, because screen y grows downward.
        /// </summary>
        public void UpdateProgress(double progress)
        {
            progress = Math.Max(0, Math.Min(100, progress));
            double angle = progress * 360 / 100;
            // Example: 25% gives 90 degrees, then 0 radians, and an end point of (190,100) on the
            // right; 75% gives (10,100) on the left with isLargeArc true.
            double radianAngle = (angle - 90) * (Math.PI / 180);

            double x = 100 + 90 * Math.Cos(radianAngle);
            double y = 100 + 90 * Math.Sin(radianAngle);

            // A sweep past half the circle needs the large-arc flag, or the same end point would
            // be reached by the shorter way.
            bool isLargeArc = angle > 180;

            PathFigure fillPath = new PathFigure();
            fillPath.StartPoint = new Point(100, 10); // Start point always at 0 degrees

            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Size = new Size(90, 90);
            arcSegment.Point = new Point(x, y);
            arcSegment.SweepDirection = SweepDirection.Clockwise;
            arcSegment.IsLargeArc = isLargeArc;

            fillPath.Segments.Clear(); // Clear previous segments
            fillPath.Segments.Add(arcSegment);

            PathGeometry fillGeometry = new PathGeometry();
            fillGeometry.Figures.Add(fillPath);

            progressArc.Data = fillGeometry;
            progressTextOutline.Text = $"{progress:0}%";
            progressText.Text = $"{progress:0}%";
            // At 100% the end point meets the start point again, and the whole progress control is
            // collapsed.
            circularProgressBar.Visibility = progress < 100 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Order matters: the download is cancelled first, mediaclosing is set before the host is
        /// told, and only then are the temp files deleted and logging ended. mediaclosing is set
        /// only when MediaClosed has a subscriber.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            CancelDownload();
            if (MediaClosed != null)
            {
                mediaclosing = true;
                MediaClosed(this, new RoutedEventArgs());
            }
            ClearTempFiles();
            analyticRecord.EndLogging();
        }

        /// <summary>
        /// Each file gets up to three delete attempts with a one-second sleep between them, at most
        /// two sleeps, on the calling thread. An access-denied error stops the retries for that
        /// file at once.
        /// </summary>
        private void ClearTempFiles()
        {
            foreach (string tfile in tempFiles)
            {
                bool fileDeleted = false;
                int retriesLeft = 3;
                int delay = 1000; // 1 second delay between retries

                while (!fileDeleted && retriesLeft > 0)
                {
                    try
                    {
                        FileInfo fi1 = new FileInfo(tfile);
                        fi1.Delete();
                        fileDeleted = true;
                    }
                    catch (IOException ioEx)
                    {
                        // Handle the IOException and log details
                        Console.WriteLine("The process cannot access the file '" + tfile + "' because it is being used by another process: " + ioEx.Message);
                        retriesLeft--;
                        if (retriesLeft > 0)
                        {
                            System.Threading.Thread.Sleep(delay); // Wait before retrying
                        }
                    }
                    catch (UnauthorizedAccessException uaEx)
                    {
                        // Handle the UnauthorizedAccessException and log details
                        Console.WriteLine("Access to the file '" + tfile + "' is denied: " + uaEx.Message);
                        break; // No need to retry if access is denied
                    }
                }

                if (!fileDeleted)
                {
                    // Handle the case when the file could not be deleted after retries
                    Console.WriteLine("Failed to delete the file '" + tfile + "' after multiple attempts.");
                }
            }
        }

        /// <summary>
        /// Any mouse movement shows the close button, restarts the hide countdown from 0 and
        /// re-enables timer1.
        /// </summary>
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            button1.Visibility = Visibility.Visible;
            //hide media progress bar if its loading
            if (pb1.Visibility == Visibility.Hidden)
            {
                playerstatus.Visibility = Visibility.Visible;
            }
            btnvisicnt = 0;
            timer1.Enabled = true;
        }

        private void sliProgress_DragStarted(object sender, DragStartedEventArgs e)
        {
            userIsDraggingSlider = true;
        }

        private void sliProgress_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            userIsDraggingSlider = false;
            // The seek happens only on release; timer_Tick is blocked while dragging, so the thumb
            // is not pulled back.
            mediaElement1.Position = TimeSpan.FromSeconds(sliProgress.Value);
        }

        private void sliProgress_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.lblProgressStatus.Text = TimeSpan.FromSeconds(sliProgress.Value).ToString(@"hh\:mm\:ss");
            // This also fills the length label for media whose duration was unknown when playback
            // started.
            if (mediaElement1.NaturalDuration.HasTimeSpan)
            {
                lblMediaLength.Text = TimeSpan.FromSeconds(mediaElement1.NaturalDuration.TimeSpan.TotalSeconds).ToString(@"hh\:mm\:ss");
            }
        }

        private void Grid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel notch changes volume by 0.1; setting sliVolume then raises
            // sliVolume_ValueChanged, which writes the same value back.
            mediaElement1.Volume += (e.Delta > 0) ? 0.1 : -0.1;
            sliVolume.Value = mediaElement1.Volume;
        }

        private void btnPlayPause_Click(object sender, RoutedEventArgs e)
        {
            if (isplaying == true)
            {
                imgPlay.Source = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/play_48px.png"));
                mediaElement1.Pause();
                isplaying = false;
            }
            else
            {
                imgPlay.Source = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/pause_48px.png"));
                mediaElement1.Play();
                isplaying = true;
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // No wrap-around: at index 0 Back does nothing, and Next does nothing at the last
            // entry or without a playlist.
            if (currentMedia > 0)
            {
                currentMedia--;
                LoadCurrentMedia(currentMedia);
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (mediaList != null && currentMedia < mediaList.Count - 1)
            {
                currentMedia++;
                LoadCurrentMedia(currentMedia);
            }
        }

        private void sliProgress_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Get the Slider control
            Slider slider = sender as Slider;

            if (slider != null)
            {
                // Calculate the new value based on the click position
                Point clickPosition = e.GetPosition(slider);
                // Maps the click's x position to a value. Example: a click at 300 px on a 600 px
                // slider with Maximum 120 gives 60 seconds. Minimum is not added, which matches
                // the 0 that timer_Tick sets.
                double clickValue = (clickPosition.X / slider.ActualWidth) * (slider.Maximum - slider.Minimum);

                // Update the Slider value and position
                slider.Value = Math.Min(slider.Maximum, Math.Max(slider.Minimum, clickValue));
                // Seeks immediately, so a click jumps playback without a drag.
                mediaElement1.Position = TimeSpan.FromSeconds(slider.Value);
            }
        }
        private void sliVolume_MouseLeftButtonUpDown(object sender, MouseButtonEventArgs e)
        {
            // Get the Slider control
            Slider slider = sender as Slider;

            if (slider != null)
            {
                // Calculate the new value based on the click position
                Point clickPosition = e.GetPosition(slider);
                // Same mapping as the progress slider; sliVolume_ValueChanged then applies the
                // value to the media element.
                double clickValue = (clickPosition.X / slider.ActualWidth) * (slider.Maximum - slider.Minimum);

                // Update the Slider value and position
                slider.Value = Math.Min(slider.Maximum, Math.Max(slider.Minimum, clickValue));
            }
        }

        private void sliVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Guards against the handler running while mediaElement1 is still unset.
            if (mediaElement1 != null)
            {
                mediaElement1.Volume = sliVolume.Value;
            }
        }

        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Each click toggles the logo between top-left and bottom-right; Center and Stretch
            // are left unchanged.
            switch (logoimg.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    logoimg.VerticalAlignment = VerticalAlignment.Bottom; logoimg.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case VerticalAlignment.Center:
                    break;
                case VerticalAlignment.Bottom:
                    logoimg.VerticalAlignment = VerticalAlignment.Top; logoimg.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case VerticalAlignment.Stretch:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// One playlist entry, filled from a mediafilemaster row by LoadMedia(int).
    /// </summary>
    public class mediacontent
    {
        public int MFId { get; set; }
        public int topicid { get; set; }
        public string MFPath { get; set; }
        public int chapterid { get; internal set; }
        public int FileLength { get; internal set; }
        /// <summary>
        /// Remains DateTime.MinValue when the row's CreatedOn is empty.
        /// </summary>
        public DateTime CreatedOn { get; internal set; }
    }
}
