/*
 * Three report save choices: create a new report, override, or send a question.
 */
namespace MediaPlanner
{
    public enum ReportSaveType
    {
        CreateNewReport,
        OverrideReport,
        SendQuestionReport
    }
}
