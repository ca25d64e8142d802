/*
 * Builds and holds a fixed, in-code list of subjects for one standard, exposed as an
 * ObservableCollection<SubjectModel> that a view can bind to. A caller either hands in a ready
 * collection, which is stored by reference, or gives a standard id (or nothing, which means 0). In
 * the second case GenerateModel walks an if/else-if chain, takes the first branch whose condition
 * matches, and fills a new collection with SubjectModel entries carrying standard id, subject id,
 * display name, image path and, for some entries, visibility flags. The only state is the backing
 * property behind Subjects: the constructors set it once and the public setter can later replace
 * it. No file, database or service is read, so adding or changing a subject means editing the
 * matching branch here.
 */
using iClass.Models;
using System.Collections.ObjectModel;

namespace iClass.ViewModels
{
    /// <summary>
    /// View model holding one subject list. It declares no base type and no change-notification
    /// interface, so a bound view learns only about Add, Remove and similar calls on the collection
    /// itself, through ObservableCollection's own CollectionChanged event. Replacing the whole
    /// collection through Subjects is not announced by this class, so a view already bound to the
    /// old instance keeps showing the old items.
    /// </summary>
    public class SubjectViewModel
    {
        /// <summary>
        /// Private auto-property used as the backing store for Subjects. It is written by all three
        /// constructors and the public setter, and read by the getter. Inside GenerateModel a local
        /// variable with the same name hides it, so that method never touches this store directly;
        /// its result reaches here only through the constructor's assignment.
        /// </summary>
        ObservableCollection<SubjectModel> _subjects { get; set; }
        /// <summary>
        /// Public entry point for binding and for callers. It reads and writes the backing store
        /// directly, with no copying, validation or notification in between.
        /// </summary>
        public ObservableCollection<SubjectModel> Subjects
        {
            // Returns the stored instance itself, not a copy. Anything a caller adds to or removes
            // from the returned collection changes the list this view model holds, and the
            // collection's own events announce those edits.
            get { return _subjects; }
            // Accepts any value, including null. After null is assigned, the getter returns null
            // until a new collection is set, so callers that read Subjects must handle that case
            // if they ever clear it this way.
            set
            {
                // Plain assignment with no PropertyChanged call, so a view already bound to the
                // previous collection is not told that the instance changed.
                _subjects = value;
            }
        }
        /// <summary>
        /// Wraps a collection built elsewhere. The reference is stored as is, so this view model
        /// and the caller share one list and edits made by either side are seen by both. Passing
        /// null leaves Subjects null, and no generated data is used on this path.
        /// </summary>
        public SubjectViewModel(ObservableCollection<SubjectModel> subjects)
        {
            _subjects = subjects;
        }
        /// <summary>
        /// Parameterless path, for example for a designer or a default page. It calls GenerateModel
        /// with the default id 0, and 0 first matches the standard 83 branch, so the result is the
        /// six entries stamped with StandardID 83.
        /// </summary>
        public SubjectViewModel()
        {
            _subjects = GenerateModel();
        }
        /// <summary>
        /// Builds the list for one standard id. Ids that no branch names give an empty collection,
        /// not null, so Subjects is always a usable collection after this constructor.
        /// </summary>
        public SubjectViewModel(int standardid)
        {
            _subjects = GenerateModel(standardid);
        }
        /// <summary>
        /// Maps a standard id to its subject list by testing the branches from top to bottom and
        /// running only the first one whose condition holds. The else-if order therefore matters:
        /// moving a branch that accepts 0 above the standard 83 branch would change what the
        /// parameterless constructor shows. Every entry's StandardID is written as a literal in its
        /// branch, not copied from the argument, so entries never carry 0 even when 0 is passed. A
        /// new collection is built on each call, so two view models never share a generated list.
        /// </summary>
        ObservableCollection<SubjectModel> GenerateModel(int standardid = 0)
        {
            // The local variable hides the backing property of the same name. Every Add below goes
            // to this new collection, which only becomes the view model's list when the
            // constructor assigns the returned value.
            ObservableCollection<SubjectModel> _subjects = new ObservableCollection<SubjectModel>();
            // Exact match only: 0 does not reach this branch. It yields four entries, two of which
            // point at the same Gujarati image; image paths are shared freely between subjects
            // throughout this method.
            if (standardid == 113)
            {
                _subjects.Add(new SubjectModel() { StandardID = 113, SubjectName = "ચાલો સર્જન કરીએ", SubjectID = 273, SubjectImagePath = @"/Assets/Subjects/WAU.png" });
                _subjects.Add(new SubjectModel() { StandardID = 113, SubjectName = "KAKKO", SubjectID = 381, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 113, SubjectName = "કક્કા સાથે મિત્રતા", SubjectID = 382, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 113, SubjectName = "SHIKHO 1 TO 20", SubjectID = 387, SubjectImagePath = @"/Assets/Subjects/Math.png" });
            }
            else if (standardid == 114)
            {
                // Exact match branch with five entries. None of the entries in this branch or the
                // next sets BoardWork or SubjectResource, so those flags keep whatever default
                // SubjectModel gives them.
                _subjects.Add(new SubjectModel() { StandardID = 114, SubjectName = "ચાલો સર્જન કરીએ", SubjectID = 263, SubjectImagePath = @"/Assets/Subjects/Cognitive.png" });
                _subjects.Add(new SubjectModel() { StandardID = 114, SubjectName = "ગુજરાતી", SubjectID = 264, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 114, SubjectName = "મારી આસપાસની દુનિયા", SubjectID = 265, SubjectImagePath = @"/Assets/Subjects/WAU.png" });
                _subjects.Add(new SubjectModel() { StandardID = 114, SubjectName = "ગણિત", SubjectID = 266, SubjectImagePath = @"/Assets/Subjects/Math.png" });
                // SubjectID 272 is also used by the last entry of the standard 115 branch. Subject
                // ids are therefore not unique across the whole table, and code that looks a
                // subject up by SubjectID alone could match entries from both standards.
                _subjects.Add(new SubjectModel() { StandardID = 114, SubjectName = "MY 1ST STEP TO ENGLISH", SubjectID = 272, SubjectImagePath = @"/Assets/Subjects/English.png" });
            }
            else if (standardid == 115)
            {
                // Same five-subject shape as standard 114, with subject ids 267 to 270 and the
                // shared 272 for the English entry.
                _subjects.Add(new SubjectModel() { StandardID = 115, SubjectName = "ચાલો સર્જન કરીએ", SubjectID = 267, SubjectImagePath = @"/Assets/Subjects/Cognitive.png" });
                _subjects.Add(new SubjectModel() { StandardID = 115, SubjectName = "ગુજરાતી", SubjectID = 268, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 115, SubjectName = "મારી આસપાસની દુનિયા", SubjectID = 269, SubjectImagePath = @"/Assets/Subjects/WAU.png" });
                _subjects.Add(new SubjectModel() { StandardID = 115, SubjectName = "ગણિત", SubjectID = 270, SubjectImagePath = @"/Assets/Subjects/Math.png" });
                _subjects.Add(new SubjectModel() { StandardID = 115, SubjectName = "MY 2ND STEP TO ENGLISH", SubjectID = 272, SubjectImagePath = @"/Assets/Subjects/English.png" });
            }
            else if (standardid == 153)
            {
                // Exact match branch with five entries. The last one uses the English image even
                // though its name does not name a language; images here are chosen per entry, not
                // derived from the name.
                _subjects.Add(new SubjectModel() { StandardID = 153, SubjectName = "English SL", SubjectID = 425, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 153, SubjectName = "MATH", SubjectID = 426, SubjectImagePath = @"/Assets/Subjects/Math.png" });
                _subjects.Add(new SubjectModel() { StandardID = 153, SubjectName = "WORLD AROUND US", SubjectID = 427, SubjectImagePath = @"/Assets/Subjects/WAU.png" });
                _subjects.Add(new SubjectModel() { StandardID = 153, SubjectName = "BASIC & COGNITIVE SKILLS", SubjectID = 428, SubjectImagePath = @"/Assets/Subjects/Cognitive.png" });
                _subjects.Add(new SubjectModel() { StandardID = 153, SubjectName = "PopUp Term-1(For Teachers)", SubjectID = 760, SubjectImagePath = @"/Assets/Subjects/English.png" });
            }
            else if (standardid == 154)
            {
                // Eight entries: four core subjects with ids 429 to 432, then four PopUp entries
                // with ids 759, 762, 770 and 771. The list order, and so the display order, is the
                // insertion order shown.
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "English SL", SubjectID = 429, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "MATH", SubjectID = 430, SubjectImagePath = @"/Assets/Subjects/Math.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "WORLD AROUND US", SubjectID = 431, SubjectImagePath = @"/Assets/Subjects/WAU.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "BASIC & COGNITIVE SKILLS", SubjectID = 432, SubjectImagePath = @"/Assets/Subjects/Cognitive.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "PopUp Term-1(For Teachers)", SubjectID = 759, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "PopUp Term-2(For Teachers)", SubjectID = 762, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "PopUp Term-1(For Classroom)", SubjectID = 770, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 154, SubjectName = "PopUp Term-2(For Classroom)", SubjectID = 771, SubjectImagePath = @"/Assets/Subjects/English.png" });
            }
            else if (standardid == 155)
            {
                // Six entries. The two PopUp entries are added with id 763 before 761, so they
                // appear in that order rather than by id.
                _subjects.Add(new SubjectModel() { StandardID = 155, SubjectName = "English SL", SubjectID = 433, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 155, SubjectName = "MATH", SubjectID = 434, SubjectImagePath = @"/Assets/Subjects/Math.png" });
                _subjects.Add(new SubjectModel() { StandardID = 155, SubjectName = "WORLD AROUND US", SubjectID = 435, SubjectImagePath = @"/Assets/Subjects/WAU.png" });
                _subjects.Add(new SubjectModel() { StandardID = 155, SubjectName = "BASIC & COGNITIVE SKILLS", SubjectID = 436, SubjectImagePath = @"/Assets/Subjects/Cognitive.png" });
                _subjects.Add(new SubjectModel() { StandardID = 155, SubjectName = "PopUp Term-1(For Teachers)", SubjectID = 763, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 155, SubjectName = "PopUp Term-2(For Classroom)", SubjectID = 761, SubjectImagePath = @"/Assets/Subjects/English.png" });
            }
            else if (standardid == 0 || standardid == 83)
            {
                // First branch that accepts 0, so the default path (parameterless constructor or
                // GenerateModel()) ends here with these six entries. Worked case: standardid 0
                // fails every exact-match test above, then this condition is true, the chain
                // stops, and six items stamped StandardID 83 are returned. Only the two
                // mathematics entries set BoardWork to Visible.
                _subjects.Add(new SubjectModel() { StandardID = 83, SubjectName = "Part-1 ENGLISH REVISION", SubjectID = 416, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 83, SubjectName = "Part-1 કલરવ", SubjectID = 367, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 83, SubjectName = "Part-1 આનંદદાયી ગણિત", SubjectID = 343, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 83, SubjectName = "Part-2 MY 3RD STEP TO ENGLISH", SubjectID = 422, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 83, SubjectName = "Part-2 કલરવ", SubjectID = 368, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 83, SubjectName = "Part-2 આનંદદાયી ગણિત", SubjectID = 344, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 0 || standardid == 84)
            {
                // The 0 in this condition and in every later one of this form cannot take effect,
                // because any call with 0 has already been taken by the standard 83 branch above;
                // only the explicit id, here 84, selects these six entries. To make 0 pick a
                // different list, the branches would have to change order, not just conditions.
                _subjects.Add(new SubjectModel() { StandardID = 84, SubjectName = "Part-1 ENGLISH REVISION", SubjectID = 418, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 84, SubjectName = "Part-1 કલ્લોલ", SubjectID = 187, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 84, SubjectName = "Part-1 આનંદદાયી ગણિત", SubjectID = 345, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 84, SubjectName = "Part-2 MY 4TH STEP TO ENGLISH", SubjectID = 423, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 84, SubjectName = "Part-2 કલ્લોલ", SubjectID = 189, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 84, SubjectName = "Part-2 આનંદદાયી ગણિત", SubjectID = 346, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 0 || standardid == 85)
            {
                // Ten entries, five per part. BoardWork is Visible on the two surroundings entries
                // and the two mathematics entries in each part, four in total; the English and
                // Gujarati entries leave it unset.
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-1 ENGLISH REVISION", SubjectID = 420, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-1 ENGLISH (GSEB)", SubjectID = 458, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-1 આસપાસ", SubjectID = 195, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-1 કલશોર (ગુજરાતી)", SubjectID = 460, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-1 ગણિત-ગમ્મત", SubjectID = 191, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-2 ENGLISH (GSEB)", SubjectID = 530, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-2 MY 5TH STEP TO ENGLISH", SubjectID = 424, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-2 આસપાસ", SubjectID = 237, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-2 કલશોર (ગુજરાતી)", SubjectID = 529, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 85, SubjectName = "Part-2 ગણિત-ગમ્મત", SubjectID = 193, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 0 || standardid == 86)
            {
                // Nine entries: four in Part-1 and five in Part-2, where a Hindi entry with id 445
                // is added only to the second part.
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-1 English SL", SubjectID = 437, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-1 આસપાસ(પર્યાવરણ-અભ્યાસ)", SubjectID = 199, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-1 ગુજરાતી", SubjectID = 198, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-1 ગણિત-ગમ્મત", SubjectID = 197, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-2 English SL", SubjectID = 438, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-2 આસપાસ(પર્યાવરણ-અભ્યાસ)", SubjectID = 239, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-2 ગુજરાતી", SubjectID = 238, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-2 ગણિત-ગમ્મત", SubjectID = 200, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 86, SubjectName = "Part-2 હિન્દી", SubjectID = 445, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 78)
            {
                // Eleven entries, six in Part-1 and five in Part-2. This is the first branch to
                // set SubjectResource as well as BoardWork, and Hindi appears in both parts.
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-1 ENGLISH", SubjectID = 166, SubjectImagePath = @"/Assets/Subjects/English.png" });
                // The grammar entry sets SubjectResource to Collapsed, so whatever view element
                // binds to that flag is hidden for this subject, while it keeps SubjectModel's
                // default for every other entry. The same pattern repeats on the grammar entries
                // of standards 50, 51 and 52.
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-1 English Grammar(Sem 1 & 2)", SubjectID = 541, SubjectImagePath = @"/Assets/Subjects/English.png", SubjectResource = System.Windows.Visibility.Collapsed });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-1 આસપાસ", SubjectID = 163, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-1 ગુજરાતી", SubjectID = 162, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-1 ગણિત-ગમ્મત", SubjectID = 164, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-1 હિન્દી", SubjectID = 165, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-2 ENGLISH", SubjectID = 171, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-2 આસપાસ", SubjectID = 168, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-2 ગુજરાતી", SubjectID = 167, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-2 ગણિત-ગમ્મત", SubjectID = 169, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 78, SubjectName = "Part-2 હિન્દી", SubjectID = 170, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 50)
            {
                // Fifteen entries: eight in Part-1, counting the grammar entry, and seven in
                // Part-2. BoardWork is Visible on the mathematics, science and social science
                // entries of both parts, six in total. Here StandardID and the first mathematics
                // SubjectID are both 50; the two numbers are separate fields and are unrelated.
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 ENGLISH", SubjectID = 48, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 English Grammar(Sem 1 & 2)", SubjectID = 543, SubjectImagePath = @"/Assets/Subjects/English.png", SubjectResource = System.Windows.Visibility.Collapsed });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 ગુજરાતી", SubjectID = 46, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 ગણિત", SubjectID = 50, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 વિજ્ઞાન", SubjectID = 51, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 સંસ્કૃત", SubjectID = 49, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 સામાજિક વિજ્ઞાન", SubjectID = 52, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-1 હિન્દી", SubjectID = 47, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 ENGLISH", SubjectID = 55, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 ગુજરાતી", SubjectID = 53, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 ગણિત", SubjectID = 57, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 વિજ્ઞાન", SubjectID = 58, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 સંસ્કૃત", SubjectID = 56, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 સામાજિક વિજ્ઞાન", SubjectID = 59, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 50, SubjectName = "Part-2 હિન્દી", SubjectID = 54, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 51)
            {
                // Same fifteen-entry shape as standard 50, with subject ids 60 to 73 plus 545 for
                // grammar. Names and image paths are repeated literally, so a name change has to
                // be made in each standard's branch.
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 ENGLISH", SubjectID = 62, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 English Grammar(Sem 1 & 2)", SubjectID = 545, SubjectImagePath = @"/Assets/Subjects/English.png", SubjectResource = System.Windows.Visibility.Collapsed });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 ગુજરાતી", SubjectID = 60, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 ગણિત", SubjectID = 64, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 વિજ્ઞાન", SubjectID = 65, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 સંસ્કૃત", SubjectID = 63, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 સામાજિક વિજ્ઞાન", SubjectID = 66, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-1 હિન્દી", SubjectID = 61, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 ENGLISH", SubjectID = 69, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 ગુજરાતી", SubjectID = 67, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 ગણિત", SubjectID = 71, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 વિજ્ઞાન", SubjectID = 72, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 સંસ્કૃત", SubjectID = 70, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 સામાજિક વિજ્ઞાન", SubjectID = 73, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 51, SubjectName = "Part-2 હિન્દી", SubjectID = 68, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 52)
            {
                // Same fifteen-entry shape again, with subject ids 74 to 87 plus 547 for grammar.
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 ENGLISH", SubjectID = 76, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 English Grammar(Sem 1 & 2)", SubjectID = 547, SubjectImagePath = @"/Assets/Subjects/English.png", SubjectResource = System.Windows.Visibility.Collapsed });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 ગુજરાતી", SubjectID = 74, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 ગણિત", SubjectID = 78, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 વિજ્ઞાન", SubjectID = 79, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 સંસ્કૃત", SubjectID = 77, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 સામાજિક વિજ્ઞાન", SubjectID = 80, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-1 હિન્દી", SubjectID = 75, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 ENGLISH", SubjectID = 83, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 ગુજરાતી", SubjectID = 81, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 ગણિત", SubjectID = 85, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 વિજ્ઞાન", SubjectID = 86, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 સંસ્કૃત", SubjectID = 84, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 સામાજિક વિજ્ઞાન", SubjectID = 87, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 52, SubjectName = "Part-2 હિન્દી", SubjectID = 82, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 53)
            {
                // Seven entries. The mathematics, science and social science names carry no Part
                // prefix, unlike the other four, and those three are the ones with BoardWork
                // Visible.
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "Part-1 ENGLISH", SubjectID = 90, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "Part-1 ગુજરાતી", SubjectID = 88, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "ગણિત", SubjectID = 92, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "વિજ્ઞાન", SubjectID = 93, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "Part-1 સંસ્કૃત", SubjectID = 91, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "સામાજિક વિજ્ઞાન", SubjectID = 94, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 53, SubjectName = "Part-1 હિન્દી", SubjectID = 89, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 41)
            {
                // Seven unprefixed entries. Subject ids 415, 414 and 107 are also used by the
                // standard 117 branch, which lists the same three subject ids with English names
                // and without BoardWork set.
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "ENGLISH", SubjectID = 104, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "ગુજરાતી", SubjectID = 102, SubjectImagePath = @"/Assets/Subjects/Guj.png" });
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "ગણિત", SubjectID = 415, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "વિજ્ઞાન", SubjectID = 414, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "સંસ્કૃત", SubjectID = 105, SubjectImagePath = @"/Assets/Subjects/Sanskrit.png" });
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "સામાજિક વિજ્ઞાન", SubjectID = 107, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 41, SubjectName = "હિન્દી", SubjectID = 103, SubjectImagePath = @"/Assets/Subjects/Hindi.png" });
            }
            else if (standardid == 0 || standardid == 13)
            {
                // Single entry, reached only with an explicit 13. It uses the mathematics image
                // and sets no visibility flags.
                _subjects.Add(new SubjectModel() { StandardID = 13, SubjectName = "ભૌતિક વિજ્ઞાનના ઉદાહરણો", SubjectID = 593, SubjectImagePath = @"/Assets/Subjects/Math.png" });
            }
            else if (standardid == 117)
            {
                // Exact match branch with three entries that reuse subject ids from standard 41.
                // Because BoardWork is not set here, these entries get SubjectModel's default,
                // while the same ids under standard 41 get Visible.
                _subjects.Add(new SubjectModel() { StandardID = 117, SubjectName = "Mathematics", SubjectID = 415, SubjectImagePath = @"/Assets/Subjects/Math.png" });
                _subjects.Add(new SubjectModel() { StandardID = 117, SubjectName = "Science", SubjectID = 414, SubjectImagePath = @"/Assets/Subjects/Sci.png" });
                _subjects.Add(new SubjectModel() { StandardID = 117, SubjectName = "Social Science", SubjectID = 107, SubjectImagePath = @"/Assets/Subjects/SS.png" });
            }
            else if (standardid == 87)
            {
                // Four entries, two per semester. Only the two mathematics entries set BoardWork
                // to Visible.
                _subjects.Add(new SubjectModel() { StandardID = 87, SubjectName = "Sem-1 Mridang (English)", SubjectID = 455, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 87, SubjectName = "Sem-1 Joyful Mathematics (Maths)", SubjectID = 241, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 87, SubjectName = "Sem-2 Mridang (English)", SubjectID = 558, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 87, SubjectName = "Sem-2 Joyful Mathematics (Maths)", SubjectID = 243, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 88)
            {
                // Same four-entry shape as standard 87, with subject ids 204 to 207.
                _subjects.Add(new SubjectModel() { StandardID = 88, SubjectName = "Sem-1 Mridang (English)", SubjectID = 204, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 88, SubjectName = "Sem-1 Joyful Mathematics (Maths)", SubjectID = 206, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 88, SubjectName = "Sem-2 Mridang (English)", SubjectID = 205, SubjectImagePath = @"/Assets/Subjects/English.png" });
                _subjects.Add(new SubjectModel() { StandardID = 88, SubjectName = "Sem-2 Joyful Mathematics (Maths)", SubjectID = 207, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 89)
            {
                // Four entries, two per semester, and every one sets BoardWork to Visible.
                _subjects.Add(new SubjectModel() { StandardID = 89, SubjectName = "Sem-1 ENVIRONMENT", SubjectID = 210, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 89, SubjectName = "Sem-1 MATH", SubjectID = 209, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 89, SubjectName = "Sem-2 ENVIRONMENT", SubjectID = 214, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 89, SubjectName = "Sem-2 MATH", SubjectID = 213, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 90)
            {
                // Same subjects as standard 89 with ids 216, 217, 219 and 220, but added
                // mathematics first, so the bound list shows them in that order.
                _subjects.Add(new SubjectModel() { StandardID = 90, SubjectName = "Sem-1 MATH", SubjectID = 216, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 90, SubjectName = "Sem-1 ENVIRONMENT", SubjectID = 217, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 90, SubjectName = "Sem-2 MATH", SubjectID = 219, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 90, SubjectName = "Sem-2 ENVIRONMENT", SubjectID = 220, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 91)
            {
                // Four entries, all with BoardWork Visible. The second semester adds mathematics
                // before environment, the reverse of the first semester.
                _subjects.Add(new SubjectModel() { StandardID = 91, SubjectName = "Sem-1 ENVIRONMENT", SubjectID = 222, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 91, SubjectName = "Sem-1 MATH", SubjectID = 221, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 91, SubjectName = "Sem-2 MATH", SubjectID = 223, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 91, SubjectName = "Sem-2 ENVIRONMENT", SubjectID = 224, SubjectImagePath = @"/Assets/Subjects/WAU.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 65)
            {
                // Six entries, three per semester, all with BoardWork Visible. The subject order
                // differs between the two semesters; since nothing sorts the collection, the view
                // shows exactly this order.
                _subjects.Add(new SubjectModel() { StandardID = 65, SubjectName = "Sem-1 MATH", SubjectID = 178, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 65, SubjectName = "Sem-1 SCIENCE", SubjectID = 180, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 65, SubjectName = "Sem-1 SOCIAL SCIENCE", SubjectID = 179, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 65, SubjectName = "Sem-2 SOCIAL SCIENCE", SubjectID = 182, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 65, SubjectName = "Sem-2 MATH", SubjectID = 181, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 65, SubjectName = "Sem-2 SCIENCE", SubjectID = 183, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 64)
            {
                // Same six subjects for standard 64, ids 172 to 177, again all with BoardWork
                // Visible, in their own insertion order.
                _subjects.Add(new SubjectModel() { StandardID = 64, SubjectName = "Sem-1 SOCIAL SCIENCE", SubjectID = 174, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 64, SubjectName = "Sem-1 SCIENCE", SubjectID = 173, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 64, SubjectName = "Sem-1 MATH", SubjectID = 172, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 64, SubjectName = "Sem-2 MATH", SubjectID = 175, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 64, SubjectName = "Sem-2 SOCIAL SCIENCE", SubjectID = 176, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 64, SubjectName = "Sem-2 SCIENCE", SubjectID = 177, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
            }
            else if (standardid == 63)
            {
                // Last branch: six entries for standard 63 with ids 129 to 131 and 136 to 138, all
                // with BoardWork Visible.
                _subjects.Add(new SubjectModel() { StandardID = 63, SubjectName = "Sem-1 SCIENCE", SubjectID = 130, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 63, SubjectName = "Sem-1 SOCIAL SCIENCE", SubjectID = 131, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 63, SubjectName = "Sem-1 MATH", SubjectID = 129, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 63, SubjectName = "Sem-2 MATH", SubjectID = 136, SubjectImagePath = @"/Assets/Subjects/Math.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 63, SubjectName = "Sem-2 SCIENCE", SubjectID = 138, SubjectImagePath = @"/Assets/Subjects/Sci.png", BoardWork = System.Windows.Visibility.Visible });
                _subjects.Add(new SubjectModel() { StandardID = 63, SubjectName = "Sem-2 SOCIAL SCIENCE", SubjectID = 137, SubjectImagePath = @"/Assets/Subjects/SS.png", BoardWork = System.Windows.Visibility.Visible });
            }

            // Returns the new collection. When no branch matched, for example with 116 or -1, it
            // is returned empty (Count 0) rather than null, so callers can bind to it without a
            // null check.
            return _subjects;
        }
    }
}
