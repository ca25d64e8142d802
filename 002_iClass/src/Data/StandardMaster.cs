/*
 * Data holder with a standard's id, name and code, plus an integer BoardId.
 */
namespace iClass.Data
{
    public class StandardMaster
    {
        public int StandardId { get; set; }
        public string StandardName { get; set; }
        public string StandardCode { get; set; }
        public int BoardId { get; set; }
    }
}
