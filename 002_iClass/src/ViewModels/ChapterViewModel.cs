/*
 * Builds the chapter list a chapter screen binds to, as an ObservableCollection of ChapterModel
 * cards. The subject constructor reads active chapters from the local SQLite chaptermaster table,
 * keeping only chapters that have qualifying media rows, and tints every card with one colour
 * sampled from the passed bitmap. With checkupdate set, it first fetches chapter and per-chapter
 * media tables from a web service as JSON and imports them into SQLite, so the query then sees the
 * refreshed rows. The other constructors wrap a given collection or fill fixed sample chapters.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using iClass.Data;
using iClass.Lib;
using iClass.Models;
using Newtonsoft.Json;

namespace iClass.ViewModels
{
    class ChapterViewModel
    {
        /// <summary>
        /// Holds the chapter table last fetched by BuildChapterViewModel; the constructors only
        /// read the SQLite result, not this field.
        /// </summary>
        private DataTable _dataTable;
        ObservableCollection<ChapterModel> _chapters { get; set; }
        public ObservableCollection<ChapterModel> Chapters
        {
            get { return _chapters; }
            set { _chapters = value; }
        }
        public ChapterViewModel(ObservableCollection<ChapterModel> chapters)
        {
            _chapters = chapters;
        }
        /// <summary>
        /// Produces exactly one fixed chapter with ChapterID 99999, whatever contenttype is passed.
        /// </summary>
        public ChapterViewModel(string contenttype)
        {
            _chapters = new ObservableCollection<ChapterModel>();
            ChapterModel chapter = new ChapterModel();
            chapter.ChapterID = 99999;
            chapter.ChapterName = "Decimals";
            chapter.ChapterNumber = "Chapter 06";

            _chapters.Add(chapter);
        }
        /// <summary>
        /// When checkupdate is set, the refresh runs to its end before the query below reads the
        /// chapters.
        /// </summary>
        public ChapterViewModel(int subjectid, BitmapSource source = null, Visibility lockType = Visibility.Hidden, bool checkupdate = false)
        {
            // Task.Run plus Wait blocks the calling thread until the download and import finish.
            // Network failures never reach here, because GetDataUpdate turns them into null.
            if (checkupdate) System.Threading.Tasks.Task.Run(() => BuildChapterViewModel(subjectid, source, lockType, checkupdate)).Wait();

            // Every card gets the colour of pixel (5,5). Without a bitmap it falls back to
            // RGB(53,128,187), and if sampling fails GetPixelColor returns white.
            Color color = source != null ?  GetPixelColor(source, 5, 5): Color.FromRgb(53, 128, 187);

            _chapters = new ObservableCollection<ChapterModel>();
            
            // A chapter is listed only if it is active, belongs to the subject, and has at least
            // one mediafilemaster row of the listed file types and categories.
            DataTable dt = new SQLiteHelper().GetData(
                $@"select * from chaptermaster
                                    where IsActive = 1 and subjectstandardid = {Convert.ToString(subjectid)}
                                    and chapterid in(select mfchapterid from mediafilemaster where filetype in(1,3,4) and Filecategory in(1,101,102,103,104,201,202,203,204,205,206,207,208))
                                    Order By ChapterNumber");

            foreach (DataRow t in dt.Rows)
            {
                ChapterModel chapter = new ChapterModel();
                // Columns are read by position from select *, so this depends on chaptermaster's
                // column order. If column 3 is "06" and column 4 is "Decimals", the name is "06
                // Decimals" and the number is "Chapter 06".
                chapter.ChapterID = Convert.ToInt32(t.ItemArray[0]);
                chapter.ChapterName = string.Format("{0} {1}", Convert.ToString(t.ItemArray[3]), Convert.ToString(t.ItemArray[4]));
                chapter.ChapterNumber = "Chapter " + Convert.ToString(t.ItemArray[3]);
                chapter.CardBackColor = color;
                chapter.LockType = lockType;
                _chapters.Add(chapter);
            }
        }
        /// <summary>
        /// Does nothing unless the network is reported available and an internet check succeeds. A
        /// null fetch result returns before the local data is touched.
        /// </summary>
        private  async System.Threading.Tasks.Task BuildChapterViewModel(int subjectid, BitmapSource source = null, Visibility lockType = Visibility.Hidden, bool checkupdate = false)
        {
            if (NetworkStatus.IsAvailable)
            {
                if (NetworkStatus.CheckForInternetConnection())
                {
                    TableImporter ti = new TableImporter();
                    _dataTable = await GetDataUpdate("Chapter", subjectid);
                    if (_dataTable == null) return;
                    // Deleting only when rows came back stops an empty response from wiping the
                    // subject. Only chapters referenced in mediafilemaster are removed before the
                    // import.
                    if (_dataTable.Rows.Count > 0)
                    {
                        new SQLiteHelper().runCmd("Delete From ChapterMaster Where SubjectStandardId =" + Convert.ToString(subjectid) + " and chapterid in(select mfchapterid from mediafilemaster)");
                    }

                    ti.ImportSQLiteTable("ChapterMaster", _dataTable);
                    // The constructor calls this method only with checkupdate true, so this branch
                    // runs whenever a refresh happens.
                    if (checkupdate)
                    {

                        foreach (DataRow row in _dataTable.Rows)
                        {
                            // Sends one request per imported chapter, one after another, keyed by
                            // the ChapterId column. A failed fetch skips that chapter's media, and
                            // existing media rows are not deleted first.
                            DataTable dtMedia = await GetDataUpdate("Media", Convert.ToInt32(row["ChapterId"]));
                            if (dtMedia != null)
                                ti.ImportSQLiteTable("MediaFileMaster", dtMedia);
                        }


                    }
                }
            }
        }
        /// <summary>
        /// Sends a GET with datakey and dataid in the query string and lets Json.NET parse the body
        /// into a DataTable. The status code is not checked, and any exception from the request or
        /// parsing yields null.
        /// </summary>
        private async System.Threading.Tasks.Task<DataTable> GetDataUpdate(string datakey, int dataid)
        {
            try
            {
                string baseAddress = string.Format("https://keygen.example/web.ashx?reqt=20&datakey={0}&dataid={1}", datakey, dataid);
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(baseAddress);
                    var jString = await response.Content.ReadAsStringAsync();
                    return (DataTable)JsonConvert.DeserializeObject(jString, typeof(DataTable));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        public ChapterViewModel()
        {
            _chapters = new ObservableCollection<ChapterModel>
            {
                new ChapterModel()
                {
                    ChapterName = "Parmanu Ni Rachna",
                    ChapterNumber = "Chapter 01",
                    ChapterImagePath = @"/assets/EC/sub/GUJ/VIGYAN_BLANK.jpg",
                     CardBackColor = Color.FromRgb(53,128,187)
                },

            };

        }

        /// <summary>
        /// Crops a 1×1 region at (x,y) and copies its 4 bytes with a stride of 4. A null source, or
        /// any exception such as a point outside the image, gives white.
        /// </summary>
        public Color GetPixelColor(BitmapSource source, int x, int y)
        {
            Color color = Colors.White;
            if (source != null)
            {
                try
                {
                    var croppedBitmap = new CroppedBitmap(source, new Int32Rect(x, y, 1, 1));
                    byte[] pixels = new byte[4];
                    croppedBitmap.CopyPixels(pixels, 4, 0);
                    // Bytes are read in blue-green-red order, the layout of 32-bit BGR formats,
                    // and the fourth byte (alpha) is ignored.
                    color = Color.FromRgb(pixels[2], pixels[1], pixels[0]);
                    
                }
                catch (Exception)
                {
                    //dummy catch
                }
            }
            return color;
        }

    }
}
