/*
 * Enumerations the GameAnalytics SDK uses to tag error severity, progression status, resource flow
 * direction and gender. Each one starts with Undefined as its default value.
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }


    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }


    public enum GAResourceFlowType
    {
        Undefined,
        Source,
        Sink
    }


    public enum GAGender
    {
        Undefined,
        male,
        female
    }
}
