/*
 * Record kinds with explicit integer codes listed out of numeric order, so each member is
 * identified by its number, not by its position.
 */
namespace iClass.Models
{
    public enum RecordType
    {
        Planner = 102,
        Paperstyle = 104,
        SampleTest = 101,
        INotebook = 205,
        IMentor = 207,
        QuestionPaper = 203,
        ModelAnswer = 204,
        IMentorQ = 201,
        IClassBuddy = 202,
        ELearning = 1,
        Boardwork = 2,
        AppUssage = 0
    }
}
