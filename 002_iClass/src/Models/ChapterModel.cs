/*
 * Carries the display data for one chapter card: its id, name, number, image path, lock visibility
 * and a background colour that starts as white.
 */
using System.Windows;
using System.Windows.Media;

namespace iClass.Models
{
    public class ChapterModel
    {
        public int ChapterID { get; set; }
        public string ChapterName { get; set; }
        public string ChapterNumber { get; set; }
        public string ChapterImagePath { get; set; }
        public Visibility LockType { get; set; }
        public Color CardBackColor { get; set; } = Colors.White;
    }
}
