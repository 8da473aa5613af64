// Stand-in for the outside job-notification library: the job states and notification keys used.
namespace Advise.JobNotification
{
    public enum EState
    {
        atsCANCELED,
        atsCOMPLETED
    }

    public enum EJobKey
    {
        atjkNONE,
        atjkJOBID
    }
}
