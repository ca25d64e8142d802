/*
 * Holds the display data for one subject under a standard; a new instance starts unlicensed, with
 * the lock and subject resource markers shown and the board work marker collapsed.
 */
using System.Windows;

namespace iClass.Models
{
    public class SubjectModel
    {
        public int SubjectID { get; set; }
        public string SubjectName { get; set; }
        public int StandardID { get; set; }
        public string Lessons { get; set; }
        public string SubjectImagePath { get; set; }
        public Visibility LockType { get; set; } = Visibility.Visible;
        public bool IsLicensed{ get; set; } = false;
        public Visibility SubjectResource { get; set; } = Visibility.Visible;
        public Visibility BoardWork { get; set; } = Visibility.Collapsed;
     

    }
}
