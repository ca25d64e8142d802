/*
 * Shows a set of encrypted images. Copies already on disk are decrypted into memory, and missing
 * ones are fetched one at a time before all the streams go to the embedded viewer. A constructor
 * resolves each item to a local path, drops empty or stale copies, decrypts what remains and
 * queues the rest. initDownload and startDownload begin one transfer, and the completion handler
 * decrypts it and then either starts the next queued item or displays everything. The shared
 * MediaPath field and currentdownloadcnt link these steps, so only one transfer runs at a time.
 */
using iClass.Lib;
using iClass.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using System.Net;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ImageViewerWindow.xaml
    /// </summary>
    public partial class ImageViewerWindow : Window
    {
        /// <summary>
        /// Local path of the item being resolved or downloaded. initDownload sets it, and
        /// startDownload, CancelDownload and the completion handler all read it, so it must not
        /// change while a transfer is in flight.
        /// </summary>
        string MediaPath = string.Empty;
        
        AnalyticRecord analyticRecord = new AnalyticRecord();

        /// <summary>
        /// Decrypted images in display order: local ones first, then each download as it completes.
        /// The viewer is handed this same list instance.
        /// </summary>
        List<MemoryStream> memArray = null;
        /// <summary>
        /// Relative paths still to fetch, taken in order by the index currentdownloadcnt.
        /// </summary>
        List<string> downloadList = null;
        List<string> imgArray = null;
        /// <summary>
        /// Index of the next downloadList entry. The completion handler advances it after every
        /// outcome, and the progress label shows it plus one.
        /// </summary>
        int currentdownloadcnt = 0;
        
        /// <summary>
        /// A new client is created for each download. isCancelled tells the completion handler that
        /// the transfer ended through CancelDownload rather than an error.
        /// </summary>
        WebClient client;
        bool isCancelled;
        
        public ImageViewerWindow()
        {
            this.InitializeComponent();
        }
        public ImageViewerWindow(string[] imagearray)
        {

            this.InitializeComponent();
        }

        /// <summary>
        /// Resolves each item together with its creation date, so a cached copy older than that
        /// date is removed and fetched again. Only this constructor starts analytics logging.
        /// </summary>
        public ImageViewerWindow(List<mediacontent> imagearray,int topicid)
        {
            this.InitializeComponent();
            // Each time a viewer opens, the Temp folder under the application directory is deleted
            // with its contents and then recreated empty.
            if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Temp")))
            {
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"),true);
            }
            memArray = new List<MemoryStream>();
            imgArray = new List<string>();
            downloadList = new List<string>();

            currentdownloadcnt = 0;
            DirectoryCreate(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"), false);
            
            foreach (mediacontent item in imagearray)
            {
                // checkPath deletes an outdated cached file but still returns its path, so the
                // existence checks below treat that item as missing.
                MediaPath = checkPath(item.MFPath.Trim(),item.CreatedOn);

                // A zero-length file is deleted here, so the second existence check sends the item
                // to the download queue instead of trying to decrypt it.
                if (File.Exists(MediaPath.Replace("/", "\\")))
                {
                    FileInfo fi = new FileInfo(MediaPath.Replace("/", "\\"));
                    if (fi.Length == 0)
                    {
                        fi.Delete();
                    }
                }
                if (File.Exists(MediaPath.Replace("/", "\\")))
                {
                    AES4ALL aESHelper = new AES4ALL();
                    // If decryption returns null, the item is skipped: it is neither shown nor
                    // queued.
                    MemoryStream data = aESHelper.DecryptMemStream(new string[] { MediaPath.Replace("/", "\\") });
                    if (data != null)
                    {
                        data.Position = 0;
                        memArray.Add(data);
                    }
                }
                else
                {
                    // The untrimmed relative path is queued, and initDownload resolves it again
                    // when its turn comes.
                    downloadList.Add(item.MFPath);
                }

            }
            // Images already on disk are shown at once, before any download finishes.
            if (memArray.Count > 0)
            {
                loadmemimage();
            }
            if (downloadList.Count > 0)
            {
                // Only the first queued item starts here; the completion handler starts each later
                // one.
                initDownload(downloadList[currentdownloadcnt]);
            }

            analyticRecord.BeginLogging(RecordType.Boardwork, topicid, 0, 0);
        }
        /// <summary>
        /// Follows the same flow as the media-content constructor, but with no date check and no
        /// analytics logging.
        /// </summary>
        public ImageViewerWindow(List<string> imagearray)
        {
            this.InitializeComponent();

            if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp")))
            {
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"), true);
            }
            memArray = new List<MemoryStream>();
            imgArray = new List<string>();
            downloadList = new List<string>();

            currentdownloadcnt = 0;
            DirectoryCreate(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"), false);

            foreach (string item in imagearray)
            {
                MediaPath = checkPath(item.Trim());

                if (File.Exists(MediaPath.Replace("/", "\\")))
                {
                    FileInfo fi = new FileInfo(MediaPath.Replace("/", "\\"));
                    if (fi.Length == 0)
                    {
                        fi.Delete();
                    }
                }
                if (File.Exists(MediaPath.Replace("/", "\\")))
                {
                    AES4ALL aESHelper = new AES4ALL();
                    MemoryStream data = aESHelper.DecryptMemStream(new string[] { MediaPath.Replace("/", "\\") });
                    if (data != null)
                    {
                        data.Position = 0;
                        memArray.Add(data);
                    }
                }
                else
                {
                    downloadList.Add(item);
                }

            }
            if (memArray.Count > 0)
            {
                loadmemimage();
            }
            if (downloadList.Count > 0)
            {
                initDownload(downloadList[currentdownloadcnt]);
            }           
        }
        /// <summary>
        /// Resolves the item into MediaPath, then starts its download only if a network is present
        /// and the internet check passes. Otherwise it shows a message and closes the window, and
        /// later queued items are never fetched.
        /// </summary>
        void initDownload(string item)
        {
            MediaPath = checkPath(item.Trim());
            string MediaPathFile = new FileInfo(MediaPath).Name;

            if (NetworkStatus.IsAvailable)
            {
                if (NetworkStatus.CheckForInternetConnection())
                {
                    // startDownload depends on MediaPath having just been set above.
                    startDownload(item, MediaPathFile);
                }
                else
                {
                    ucMessageBox msgbox = new ucMessageBox(this, "Content Info", "Content not found on system.", "To download the content you will be required Internet Connection.\nAvail the Internet Connection and try again.");
                    msgbox.ShowDialog();
                    this.Close();
                }

            }
            else
            {
                ucMessageBox msgbox = new ucMessageBox(this, "Content Info", "Content not found on system. Network Required.", "To download the content you will be required a Internet enabled Network Connection.\nAvail the Internet Connection and try again.");
                msgbox.ShowDialog();
                this.Close();
            }
        }
        void startDownload(string mediapath, string filename)
        {
            // Only paths inside the configured content folder may be written to. Any other path,
            // such as one that climbs out with '..', shows a message and closes the window.
            if (!IsUnderFolder(MediaPath, Properties.Settings.Default.fPath))
            {
                ucMessageBox msgbox = new ucMessageBox(this, "Content Info", "Content not found on system.", "The requested content could not be downloaded.");
                msgbox.ShowDialog();
                this.Close();
                return;
            }
            FileInfo fi = new FileInfo(MediaPath);
            // Creates the target folder if it is absent; DirectoryCreate ignores any failure.
            if (!Directory.Exists(fi.DirectoryName))
                DirectoryCreate(fi.DirectoryName, true);

            FileInfo fi1 = new FileInfo(MediaPath);
            try
            {
                // An empty leftover file is removed before the download writes over it, and errors
                // here are ignored.
                if (File.Exists(MediaPath))
                {
                    if (fi1.Length == 0)
                    {
                        fi1.Delete();
                    }
                }
            }
            catch (Exception)
            {

            } try
            {
                client = new WebClient();
                client.DownloadProgressChanged += client_DownloadProgressChanged;
                client.DownloadFileCompleted += client_DownloadFileCompleted;
                isCancelled = false;
                // The file is written straight to MediaPath. Errors that occur after this call
                // returns arrive in the completion handler's e.Error, not in the catch below.
                client.DownloadFileAsync(new Uri("http://datastore.example/content/en/" + mediapath), MediaPath);

                // With currentdownloadcnt at 0 and three queued items, the label reads
                // 'Downloading Content 1 of 3.'
                lblDownloadProgress.Content = string.Format("Downloading Content {0} of {1}.", currentdownloadcnt + 1, downloadList.Count);
            }
            catch (Exception)
            {
                ucMessageBox msgbox = new ucMessageBox(this, "Content Info", "Internet Connection Lost. Network Required.", "To download the content you will be required a Internet enabled Network Connection.\nAvail the Internet Connection and try again.");
                msgbox.ShowDialog();
                this.Close();
            }
        }
        /// <summary>
        /// Does nothing unless a transfer is currently running.
        /// </summary>
        public void CancelDownload()
        {
            if (client != null)
            {
                if (client.IsBusy)
                {
                    // The flag is set before CancelAsync because the completion handler still
                    // fires after a cancel. With the flag set, it takes the delete-only branch
                    // instead of reporting a lost connection.
                    isCancelled = true;
                    client.CancelAsync();
                    try
                    {
                        if (File.Exists(MediaPath.Replace("/", "\\")))
                        {
                            File.Delete(MediaPath.Replace("/", "\\"));
                        }
                    }
                    catch (IOException)
                    {
                        // Still held by the client: the completion handler deletes it.
                    }

                }
            }
        }
        /// <summary>
        /// Creates the folder if it is missing and ignores any failure, so callers cannot tell
        /// whether it exists afterwards.
        /// </summary>
        void DirectoryCreate(string destDirName, bool copySubDirs)
        {
            try
            {
                // If the destination directory doesn't exist, create it.
                if (!Directory.Exists(destDirName))
                    Directory.CreateDirectory(destDirName);
            }
            catch (Exception)
            {
            }
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn = e.BytesReceived;
            double totalBytes = e.TotalBytesToReceive;
            // TotalBytesToReceive is -1 when the server sends no length, which makes this value
            // negative; UpdateProgress then clamps it to 0.
            double percentage = bytesIn / totalBytes * 100;
            UpdateProgress(percentage);
        }


        /// <summary>
        /// Runs once per transfer. The counter advances whatever the outcome, but only a successful
        /// transfer continues the chain. A cancel or an error deletes the partial file and starts
        /// nothing further.
        /// </summary>
        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            currentdownloadcnt = currentdownloadcnt + 1;

            if (isCancelled)
            {
                if (File.Exists(MediaPath.Replace("/", "\\")))
                {
                    File.Delete(MediaPath.Replace("/", "\\"));
                }
            }
            else if (e.Error != null)
            {
                if (File.Exists(MediaPath.Replace("/", "\\")))
                {
                    File.Delete(MediaPath.Replace("/", "\\"));
                }
                ucMessageBox msgbox = new ucMessageBox(this, "Content Info", "Internet Connection Lost. Network Required.", "To download the content you will be required a Internet enabled Network Connection.\nAvail the Internet Connection and try again.");
                msgbox.ShowDialog();
                this.Close();
            }

            else
            {
                AES4ALL aESHelper = new AES4ALL();
                // The newly downloaded file is decrypted from disk; a null result leaves it out of
                // the viewer.
                MemoryStream data = aESHelper.DecryptMemStream(new string[] { MediaPath.Replace("/", "\\") });
                if (data != null)
                {
                    data.Position = 0;

                    memArray.Add(data);
                }

                // pb1 is hidden after each successful download.
                pb1.Visibility = System.Windows.Visibility.Hidden;
                // With two queued items, the first completion leaves the counter at 1 and starts
                // item 1. The second leaves it at 2, which equals the count, so all images are
                // shown.
                if (currentdownloadcnt < downloadList.Count)
                {
                    initDownload(downloadList[currentdownloadcnt]);
                }
                else
                {
                    loadmemimage();
                }
            }


        }

        // progress: value between 0 and 100
        public void UpdateProgress(double progress)
        {
            // Limit the value
            progress = Math.Max(0, Math.Min(100, progress));

            // Calculate the angle
            double angle = progress * 360 / 100;

            // Calculate the end point of the arc
            double x = 100 + 90 * Math.Cos((angle - 90) * Math.PI / 180);
            double y = 100 + 90 * Math.Sin((angle - 90) * Math.PI / 180);

            // Determine if the angle is larger than 180 degrees
            bool isLargeArc = angle > 180;

            // Define the arc
            var figure = new System.Windows.Media.PathFigure
            {
                StartPoint = new System.Windows.Point(100, 10),
            };

            // The arc runs clockwise round a circle centred at (100,100) with radius 90, starting
            // from the top. At 25% the angle is 90 and the end point is (190,100). Past 50% the
            // angle exceeds 180, so IsLargeArc must be true or the arc would take the short way
            // round.
            var arc = new System.Windows.Media.ArcSegment
            {
                Size = new System.Windows.Size(90, 90),
                Point = new System.Windows.Point(x, y),
                SweepDirection = System.Windows.Media.SweepDirection.Clockwise,
                IsLargeArc = isLargeArc
            };

            figure.Segments.Clear();
            figure.Segments.Add(arc);
            var geometry = new System.Windows.Media.PathGeometry();
            geometry.Figures.Add(figure);

            // Each call replaces the whole geometry instead of editing the previous one.
            progressArc.Data = geometry;

            progressTextOutline.Text = $"{progress:0}%";
            progressText.Text = $"{progress:0}%";
            // At 100% the end point returns to (100,10), the start point, so the arc would be
            // empty; the ring is collapsed at that point.
            circularProgressBar.Visibility = progress < 100 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Hands the current memArray to the viewer and shows its first image. It is called from a
        /// constructor for local images, and again after the last download, when the list also
        /// holds the downloads. Any exception is swallowed.
        /// </summary>
        void loadmemimage()
        {
            try
            {
                if (memArray != null)
                {
                    if (memArray.Count > 0)
                    {
                        imgViewer.memArray = memArray;
                        imgViewer.loadMemImage(0);
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Follows the same pattern for imgArray, passing file paths instead of streams.
        /// </summary>
        public void loadImage()
        {

            try
            {
                if (imgArray != null)
                {
                    if (imgArray.Count > 0)
                    {
                        imgViewer.imagearray = imgArray;
                        imgViewer.loadImage(0);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Finds where a relative media path lives. The application folder is tried first, then
        /// each drive root, and the first candidate that stays inside its root and exists is
        /// returned. If none matches, the path under the configured fPath folder is returned and
        /// becomes the download target. For example, 'img\a' with the application in C:\App\ gives
        /// C:\App\img\a if that file exists.
        /// </summary>
        internal static string checkPath(string _mediapath)
        {
            // An empty setting is filled with the application folder and saved, so later calls and
            // the IsUnderFolder check in startDownload have a root.
            if (string.IsNullOrEmpty(Properties.Settings.Default.fPath))
            {
                Properties.Settings.Default.fPath = AppDomain.CurrentDomain.BaseDirectory;
                Properties.Settings.Default.Save();
            }
            List<string> DriveLetters = new List<string>();


            DriveLetters.Add(AppDomain.CurrentDomain.BaseDirectory);

            DriveInfo[] allDrives = System.IO.DriveInfo.GetDrives();

            foreach (var d in allDrives)
            {
                DriveLetters.Add(d.Name);
            }


            if (DriveLetters != null)
            {

                foreach (var item in DriveLetters)
                {
                    // Path.Combine returns a rooted second argument unchanged, so this
                    // IsUnderFolder test stops a rooted or '..' path from matching outside the
                    // candidate root.
                    if (IsUnderFolder(Path.Combine(item, _mediapath), item) && File.Exists(Path.Combine(item, _mediapath)))
                    {
                        return Path.Combine(item, _mediapath);
                    }
                }
                return Path.Combine(Properties.Settings.Default.fPath, _mediapath);
            }
            else
            {
                DriveLetters = new List<string>();
                DriveLetters.Add(AppDomain.CurrentDomain.BaseDirectory);
                Properties.Settings.Default.DataPath = DriveLetters;
                Properties.Settings.Default.Save();
                return Path.Combine(Properties.Settings.Default.fPath, _mediapath);
            }


        }
        /// <summary>
        /// Searches the same way as the static overload, but a found file older than CreatedDate is
        /// deleted while its path is still returned. The caller then sees it as missing and
        /// downloads a fresh copy.
        /// </summary>
        string checkPath(string _mediapath, DateTime CreatedDate)
        {
            if (string.IsNullOrEmpty(Properties.Settings.Default.fPath))
            {
                Properties.Settings.Default.fPath = AppDomain.CurrentDomain.BaseDirectory;
                Properties.Settings.Default.Save();
            }
            List<string> DriveLetters = new List<string>();


            DriveLetters.Add(AppDomain.CurrentDomain.BaseDirectory);

            DriveInfo[] allDrives = System.IO.DriveInfo.GetDrives();

            foreach (var d in allDrives)
            {
                DriveLetters.Add(d.Name);
            }

            if (DriveLetters != null)
            {

                foreach (var item in DriveLetters)
                {
                    if (IsUnderFolder(Path.Combine(item, _mediapath), item) && File.Exists(Path.Combine(item, _mediapath)))
                    {
                        FileInfo cacheFile = new FileInfo(Path.Combine(item, _mediapath));
                        if (cacheFile.LastWriteTime < CreatedDate)
                        {
                            cacheFile.Delete();
                        }

                        return Path.Combine(item, _mediapath);
                    }
                }
                return Path.Combine(Properties.Settings.Default.fPath, _mediapath);
            }
            else
            {
                DriveLetters = new List<string>();
                DriveLetters.Add(AppDomain.CurrentDomain.BaseDirectory);
                Properties.Settings.Default.DataPath = DriveLetters;
                Properties.Settings.Default.Save();
                return Path.Combine(Properties.Settings.Default.fPath, _mediapath);
            }


        }



        /// <summary>
        /// Tests whether path resolves to a location inside folder.
        /// </summary>
        private static bool IsUnderFolder(string path, string folder)
        {
            try
            {
                // An empty folder means the current directory.
                string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
                // The trailing separator stops a sibling with a longer name from matching, for
                // example C:\Data\ against C:\Database\x.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                // The comparison ignores case.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // A path that is invalid or cannot be resolved counts as outside.
                return false;
            }
        }

        /// <summary>
        /// Stops any transfer and releases the viewer's images before closing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CancelDownload();
            imgViewer.Release();
            Close();
        }

        /// <summary>
        /// Each click moves the logo between the top-left and bottom-right corners; other
        /// alignments are left unchanged.
        /// </summary>
        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            switch (logoimg.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    logoimg.VerticalAlignment = VerticalAlignment.Bottom;
                    logoimg.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case VerticalAlignment.Center:
                    break;
                case VerticalAlignment.Bottom:
                    logoimg.VerticalAlignment = VerticalAlignment.Top;
                    logoimg.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case VerticalAlignment.Stretch:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on every close, including closes triggered by the network messages, even though
        /// only the media-content constructor begins logging.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            analyticRecord.EndLogging();
        }
    }
}
