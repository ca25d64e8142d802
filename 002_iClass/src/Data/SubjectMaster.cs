/*
 * Data holder with a subject id and name plus a StandardId.
 */
namespace iClass.Data
{
    public class SubjectMaster
    {
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }

        public int StandardId { get; set; }
    }
}
