/*
 * Builds the list of topics shown for one chapter, mostly from the TopicMaster and MediaFileMaster
 * tables in a local SQLite store, turning each topic's media rows into file paths and button
 * visibilities. When ChapterID is 99999 and publication is non-empty, it skips the database and
 * builds one fixed Decimals topic from files in the application's startup folder. With checkupdate
 * set, it first downloads topic and media tables as JSON from a web endpoint and imports them into
 * the local tables, blocking the constructor until that is done. The parameterless constructor
 * only fills two fixed sample topics.
 */
using iClass.Data;
using iClass.Lib;
using iClass.Models;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;


namespace iClass.ViewModels
{
    class TopicViewModel
    {
        private ObservableCollection<TopicModel> _topics { get; set; }
        /// <summary>
        /// The setter raises no notification, so a bound view sees a replaced collection only if it
        /// rebinds; adding to or removing from the current collection is reported by
        /// ObservableCollection itself.
        /// </summary>
        public ObservableCollection<TopicModel> Topics
        {
            get
            {
                return _topics;
            }
            set
            {
                _topics = value;
            }
        }
        /// <summary>
        /// Keeps the caller's collection instance, so items the caller adds later also appear in
        /// Topics.
        /// </summary>
        public TopicViewModel(ObservableCollection<TopicModel> topics)
        {
            _topics = topics;
        }

        /// <summary>
        /// Example: ChapterID 12 with checkupdate true first runs BuildTopicViewModel(12) to
        /// completion and then reads chapter 12 from SQLite. ChapterID 99999 with an empty
        /// publication still takes the database path.
        /// </summary>
        public TopicViewModel(int ChapterID, string publication, bool checkupdate = false)
        {
            if (!string.IsNullOrEmpty(publication) && ChapterID == 99999)
            {
                _topics = new ObservableCollection<TopicModel>();
                TopicModel decimalsTopic = new TopicModel()
                {
                    TopicID = 9999,
                    TopicName = "Decimals",
                    TopicNumber = "Topic 01",
                    VideoPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "01_GBEM_05_MATH_06_DECIMALS.mp4"),
                    VButtonVisibility = Visibility.Visible,
                    SWFPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "01_GBEM_05_MATH_06_DECIMALS.swf"),
                    SButtonVisibility = Visibility.Visible,
                };
                _topics.Add(decimalsTopic);
            }
            else
            {
                // The update runs to its end before the topics are read below.
                if (checkupdate)
                    Task.Run(() => BuildTopicViewModel(ChapterID)).Wait();


                SQLiteHelper sh = new SQLiteHelper();
                _topics = new ObservableCollection<TopicModel>();
                // Clears both timestamp columns on every TopicMaster row, not only on this
                // chapter's rows, each time topics are loaded.
                sh.GetData("Update TopicMaster set CreatedON = NULL, UpdatedON = NULL");
                // Lists only active topics of this chapter that have at least one media row whose
                // FileCategory is neither 9 nor 7, ordered by TopicNumber. The bool is formatted
                // into the SQL as the text True.
                DataTable dt = sh.GetData(string.Format("Select * From TopicMaster Where IsActive={0} and TopicID in(Select MFTopicID From mediafilemaster where FileCategory<>9 and FileCategory<>7) and ChapterID = {1} Order By TopicNumber", true, Convert.ToString(ChapterID)));
                foreach (DataRow row in dt.Rows)
                {
                    TopicModel topic = new TopicModel();
                    topic.TopicID = Convert.ToInt32(row["TopicID"]);
                    topic.TopicName = Convert.ToString(row["TopicName"]);
                    // The stored number is used as text, so a stored 05 is shown as Topic 05.
                    topic.TopicNumber = "Topic " + Convert.ToString(row["TopicNumber"]);
                    // Runs one extra query per topic and returns all of that topic's media rows,
                    // including the categories that the filter above left out.
                    DataTable dtmedia = sh.GetData("Select * From Mediafilemaster where MFTopicID = " + Convert.ToString(row["TopicID"]));
                    foreach (DataRow rw in dtmedia.Rows)
                    {
                        // FileType 4 sets the video path, 2 the SWF path and 3 the PDF path; any
                        // other type is ignored. When a topic has two rows of the same type, the
                        // later row's path wins, and buttons with no matching row keep
                        // TopicModel's default visibility.
                        if (Convert.ToInt32(rw["FileType"]) == 4)
                        {
                            topic.VideoPath = Convert.ToString(rw["MFPath"]);
                            topic.VButtonVisibility = Visibility.Visible;
                        }
                        else if (Convert.ToInt32(rw["FileType"]) == 2)
                        {
                            topic.SWFPath = Convert.ToString(rw["MFPath"]);
                            topic.SButtonVisibility = Visibility.Visible;
                        }
                        else if (Convert.ToInt32(rw["FileType"]) == 3)
                        {
                            topic.PDFPath = Convert.ToString(rw["MFPath"]);
                            topic.PButtonVisibility = Visibility.Visible;
                        }
                    }
                    // Every topic loaded from the database gets the same background colour.
                    topic.TopicBackColor = Color.FromRgb(48, 248, 146);
                    _topics.Add(topic);
                }
            }
        }

        /// <summary>
        /// Works like the constructor above, but ShowBoardWork controls the SWF button of the fixed
        /// topic and of any topic that has a media row in category 208.
        /// </summary>
        public TopicViewModel(int ChapterID, string publication, Visibility ShowBoardWork, bool checkupdate = false)
        {
            if (!string.IsNullOrEmpty(publication) && ChapterID == 99999)
            {
                _topics = new ObservableCollection<TopicModel>();
                TopicModel decimalsTopic = new TopicModel()
                {
                    TopicID = 9999,
                    TopicName = "Decimals",
                    TopicNumber = "Topic 01",
                    VideoPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "01_GBEM_05_MATH_06_DECIMALS.mp4"),
                    VButtonVisibility = Visibility.Visible,
                    SWFPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "01_GBEM_05_MATH_06_DECIMALS.swf"),
                    SButtonVisibility = ShowBoardWork,
                };
                _topics.Add(decimalsTopic);
            }
            else
            {
                // The update runs to its end before the topics are read below.
                if (checkupdate)
                    Task.Run(() => BuildTopicViewModel(ChapterID)).Wait();


                SQLiteHelper sh = new SQLiteHelper();
                _topics = new ObservableCollection<TopicModel>();
                sh.GetData("Update TopicMaster set CreatedON = NULL, UpdatedON = NULL");
                DataTable dt = sh.GetData(string.Format("Select * From TopicMaster Where IsActive={0} and TopicID in(Select MFTopicID From mediafilemaster where FileCategory<>9 and FileCategory<>7) and ChapterID = {1} Order By TopicNumber", true, Convert.ToString(ChapterID)));
                foreach (DataRow row in dt.Rows)
                {
                    TopicModel topic = new TopicModel();
                    topic.TopicID = Convert.ToInt32(row["TopicID"]);
                    topic.TopicName = Convert.ToString(row["TopicName"]);
                    topic.TopicNumber = "Topic " + Convert.ToString(row["TopicNumber"]);
                    DataTable dtmedia = sh.GetData("Select * From Mediafilemaster where MFTopicID = " + Convert.ToString(row["TopicID"]));
                    foreach (DataRow rw in dtmedia.Rows)
                    {
                        if (Convert.ToInt32(rw["FileType"]) == 4)
                        {
                            topic.VideoPath = Convert.ToString(rw["MFPath"]);
                            topic.VButtonVisibility = Visibility.Visible;
                        }
                        else if (Convert.ToInt32(rw["FileType"]) == 2)
                        {
                            topic.SWFPath = Convert.ToString(rw["MFPath"]);
                            topic.SButtonVisibility = Visibility.Visible;
                        }
                        else if (Convert.ToInt32(rw["FileType"]) == 3)
                        {
                            topic.PDFPath = Convert.ToString(rw["MFPath"]);
                            topic.PButtonVisibility = Visibility.Visible;
                        }

                        // Checked after the type switch on each row, so a category 208 row
                        // overrides a Visible set by an earlier type 2 row. A type 2 row that
                        // comes after it sets the button back to Visible.
                        if (Convert.ToInt32(rw["FileCategory"]) == 208)
                        {
                            topic.SButtonVisibility = ShowBoardWork;
                        }
                    }
                    topic.TopicBackColor = Color.FromRgb(48, 248, 146);
                    _topics.Add(topic);
                }
            }
        }

        /// <summary>
        /// Does nothing unless a network is present and the internet check passes. The media table
        /// is fetched only when the topic fetch returns at least one row, so an empty or failed
        /// topic response leaves both local tables unchanged.
        /// </summary>
        private async Task BuildTopicViewModel(int ChapterID)
        {
            if (NetworkStatus.IsAvailable)
            {
                if (NetworkStatus.CheckForInternetConnection())
                {
                    TableImporter ti = new TableImporter();
                    DataTable _dataTable = await GetDataUpdate("Topic", ChapterID);
                    if (_dataTable != null && _dataTable.Rows.Count > 0)
                    {
                        SQLiteHelper sqlite_obj = new SQLiteHelper();

                        // Removes only those topics of this chapter that have a type 4 media row,
                        // and leaves the chapter's other topics in place. This must run before the
                        // media delete below, because the subquery finds these topics through
                        // their type 4 media rows.
                        sqlite_obj.runCmd("Delete From TopicMaster Where ChapterID =" + Convert.ToString(ChapterID) + " and topicid in(select mftopicid from mediafilemaster where filetype = 4)");

                        // The downloaded rows are imported even when the media fetch that follows
                        // fails, so the local topics can be replaced while their media rows are
                        // not.
                        ti.ImportSQLiteTable("TopicMaster", _dataTable);

                        _dataTable = await GetDataUpdate("Media", ChapterID);
                        if (_dataTable != null && _dataTable.Rows.Count > 0)
                        {
                            // Deletes only this chapter's type 4 media rows before importing, so
                            // rows of other file types stay next to the imported ones.
                            sqlite_obj.runCmd("Delete From MediaFileMaster Where MFChapterID =" + Convert.ToString(ChapterID) + " and filetype = 4");
                            ti.ImportSQLiteTable("MediaFileMaster", _dataTable);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any network or JSON failure returns null, which leaves the local topics as they are.
        /// </summary>
        private async Task<DataTable> GetDataUpdate(string datakey, int chapterid)
        {
            // datakey chooses the table, either Topic or Media, and dataid carries the chapter id.
            string baseAddress = string.Format("https://content-server.example/web.ashx?reqt=20&datakey={0}&dataid={1}", datakey, chapterid);

            try
            {
                using (var client = new HttpClient())
                {
                    var result = await client.GetAsync(baseAddress);
                    var jString = await result.Content.ReadAsStringAsync();
                    // Newtonsoft's DataTable conversion expects a JSON array of row objects and
                    // takes each column name from a property name.
                    return (DataTable)JsonConvert.DeserializeObject(jString, typeof(DataTable));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Fills two identical fixed topics without touching the database or the network, and the
        /// video path points to a fixed file on drive D.
        /// </summary>
        public TopicViewModel()
        {
            _topics = new ObservableCollection<TopicModel>()
            {
                new TopicModel(){TopicName="Parmanu Ni Rachna",TopicNumber="Topic 01",
                    TopicImagePath="/assets/EC/sub/GUJ/VIGYAN_BLANK.jpg",
                    TopicBackColor = Color.FromRgb(48, 248, 146),VideoPath="D:\\75_612_3660_0_1.mp4",SWFPath="",PDFPath=""},
                new TopicModel(){TopicName="Parmanu Ni Rachna",TopicNumber="Topic 01",
                    TopicImagePath="/assets/EC/sub/GUJ/VIGYAN_BLANK.jpg",
                    TopicBackColor = Color.FromRgb(48, 248, 146),VideoPath="D:\\75_612_3660_0_1.mp4",SWFPath="",PDFPath=""}
            };
        }
    }
}
