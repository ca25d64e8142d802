/*
 * Holds the display data for one standard; a new instance starts unlicensed with LockType Visible,
 * and the two are separate properties, so each must be set.
 */
using System.Windows;

namespace iClass.Models
{
    public class StandardModel
    {
        public int StandardID { get; set; }
        public string ImagePath { get; set; }
        public string StandardName { get; set; }
        public string Lessons { get; set; }
        public string CourseDuration { get; set; }
        public string TutorImagePath { get; set; }
        public Visibility LockType { get; set; } = Visibility.Visible;
        public bool IsLicensed { get; set; } = false;
    }
}
