/*
 * Data holder with an integer BoardId and a string BoardName.
 */
namespace iClass.Data
{
    public class BoardMaster
    {
        public int BoardId { get; set; }
        public string BoardName { get; set; }
    }
}
