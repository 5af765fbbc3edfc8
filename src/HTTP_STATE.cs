/// <summary>
/// State of one HttpManager request.
/// </summary>
public enum HTTP_STATE
{
    NULL,
    // A new HttpManager starts idle, and its pollers start their request on different names of
    // that idle state, so these two are the same value as NULL.
    NEW_REQUEST = NULL,
    _1001 = NULL,
    RUNNING,
    COMPLETE,
    ERROR,
}
