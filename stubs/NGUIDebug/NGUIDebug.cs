// Stand-in for NGUI's NGUIDebug: Log writes to the log.
public static class NGUIDebug
{
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }
}
