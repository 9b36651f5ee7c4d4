/// <summary>
/// Passes each analytics event unchanged to GoogleAnalyticsV4.LogEvent.
/// </summary>
public static class GoogleAnal
{
    public static void LogEventAnalitics(string _category, string _action, string _label, long _value)
    {
        GoogleAnalyticsV4.LogEvent(_category, _action, _label, _value);
    }
}
