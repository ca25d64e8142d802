/*
 * Flat data holder combining the StandardMaster fields with a SubjectId and SubjectName.
 */
namespace iClass.Data
{
    public class StandarddSubject
    {
        public int StandardId { get; set; }
        public string StandardName { get; set; }
        public string StandardCode { get; set; }
        public int BoardId { get; set; }
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
    }
}
