// Stand-in for the Party Track SDK's Partytrack: install and event tracking, which sends nothing here.
public static class Partytrack
{
    public static void start(int appId, string appKey)
    {
    }

    public static void sendEvent(int eventId)
    {
    }
}
