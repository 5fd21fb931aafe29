// Stand-in for the Tapjoy SDK's Tapjoy: it never connects; Connect answers at once with OnConnectFailure.
namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnConnectSuccessHandler();
        public delegate void OnConnectFailureHandler();

        public static event OnConnectSuccessHandler OnConnectSuccess;
        public static event OnConnectFailureHandler OnConnectFailure;

        public static bool IsConnected { get { return false; } }

        public static void Connect()
        {
            if (OnConnectFailure != null)
            {
                OnConnectFailure();
            }
        }
    }
}
