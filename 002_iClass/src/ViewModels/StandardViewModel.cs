/*
 * Supplies fixed lists of standards (school grades) for a view to bind to, as an
 * ObservableCollection of StandardModel. Nothing here reads the database: each constructor either
 * wraps a caller's collection or builds a hard-coded list. The parameterless constructor lists ten
 * standards with Gujarati-script names numbered one to ten, each with its own cover image. The int
 * constructor lists eight English-named standards that share one cover and one tutor image.
 * Collection order decides display order, because the StandardID values follow no sequence.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using iClass.Data;
using iClass.Models;

namespace iClass.ViewModels
{
    public class StandardViewModel
    {
        /// <summary>
        /// The public Standards property reads and writes this private auto-property. The class
        /// raises no property-change notification, so a bound view sees items added to or removed
        /// from the collection, but not a new collection set through Standards.
        /// </summary>
        ObservableCollection<StandardModel> _Standards { get; set; }
        public ObservableCollection<StandardModel> Standards
        {
            get { return _Standards; }
            set { _Standards = value; }
        }
        /// <summary>
        /// A field initializer, so a SQLiteHelper is constructed for every instance before any
        /// constructor body runs, whichever constructor is used.
        /// </summary>
        SQLiteHelper dbHelper = new SQLiteHelper();
        /// <summary>
        /// Keeps the caller's collection instance, so later changes the caller makes to it appear
        /// in Standards.
        /// </summary>
        public StandardViewModel(ObservableCollection<StandardModel> standards)
        {
            _Standards = standards;
        }
        
        /// <summary>
        /// The ten IDs run 83, 84, 85, 86, 78, 50, 51, 52, 53, 41, so look entries up by StandardID
        /// rather than by position. Lessons and CourseDuration are display text, not numbers, and
        /// alternate between "20 lessons"/"2h 30min" and "12 lessons"/"1h 30min".
        /// </summary>
        public StandardViewModel()
        {
            _Standards = new ObservableCollection<StandardModel>
            {
                new StandardModel()
                {
                  // Some tutor images are reused across standards (p3 for standards 3, 4 and 9),
                  // and the files mix .png and .jpg, so each path must match the asset's exact
                  // extension.
                  StandardID = 83,
                  StandardName = "ધોરણ ૧",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/std 1.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 84,
                  StandardName = "ધોરણ ૨",
                  Lessons = "12 lessons",
                  CourseDuration = "1h 30min",
                  ImagePath = @"/assets/EC/std/std 2.jpg",
                  TutorImagePath = @"/assets/EC/p2.jpg"
                },
                new StandardModel()
                {
                  StandardID = 85,
                  StandardName = "ધોરણ ૩",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/std 3.jpg",
                  TutorImagePath = @"/assets/EC/p3.jpg"
                },
                new StandardModel()
                {
                  StandardID = 86,
                  StandardName = "ધોરણ ૪",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/std 4.jpg",
                  TutorImagePath = @"/assets/EC/p3.jpg"
                },
                new StandardModel()
                {
                  StandardID = 78,
                  StandardName = "ધોરણ ૫",
                  Lessons = "12 lessons",
                  CourseDuration = "1h 30min",
                  ImagePath = @"/assets/EC/std/std 5.jpg",
                  TutorImagePath = @"/assets/EC/p4.jpg"
                },
                new StandardModel()
                {
                  StandardID = 50,
                  StandardName = "ધોરણ ૬",
                  Lessons = "12 lessons",
                  CourseDuration = "1h 30min",
                  ImagePath = @"/assets/EC/std/std 6.jpg",
                  TutorImagePath = @"/assets/EC/p5.jpg"
                },
                new StandardModel()
                {
                  StandardID = 51,
                  StandardName = "ધોરણ ૭",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/std 7.jpg",
                  TutorImagePath = @"/assets/EC/p5.jpg"
                },
                new StandardModel()
                {
                  StandardID = 52,
                  StandardName = "ધોરણ ૮",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/std 8.jpg",
                  TutorImagePath = @"/assets/EC/p4.png"
                },
                new StandardModel()
                {
                  StandardID = 53,
                  StandardName = "ધોરણ ૯",
                  Lessons = "12 lessons",
                  CourseDuration = "1h 30min",
                  ImagePath = @"/assets/EC/std/std 9.jpg",
                  TutorImagePath = @"/assets/EC/p3.jpg"
                },
                new StandardModel()
                {
                  StandardID = 41,
                  StandardName = "ધોરણ ૧૦",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/std 10.jpg",
                  TutorImagePath = @"/assets/EC/p2.jpg"
                }

            };

        }


        /// <summary>
        /// Builds the same eight entries for any MedID value, with IDs 87 to 91 followed by 65, 64
        /// and 63.
        /// </summary>
        public StandardViewModel(int MedID)
        {
            _Standards = new ObservableCollection<StandardModel>
            {
                new StandardModel()
                {
                  // Every entry shares the srkg.jpg cover, the p1.png tutor image, "20 lessons"
                  // and "2h 30min", so cards in this list differ only in name and ID.
                  StandardID = 87,
                  StandardName = "Standard 1",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 88,
                  StandardName = "Standard 2",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 89,
                  StandardName = "Standard 3",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 90,
                  StandardName = "Standard 4",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 91,
                  StandardName = "Standard 5",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 65,
                  StandardName = "Standard 6",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 64,
                  StandardName = "Standard 7",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                },
                new StandardModel()
                {
                  StandardID = 63,
                  StandardName = "Standard 8",
                  Lessons = "20 lessons",
                  CourseDuration = "2h 30min",
                  ImagePath = @"/assets/EC/std/srkg.jpg",
                  TutorImagePath = @"/assets/EC/p1.png"
                }

            };
        }
    }
}
