// Stand-in for the Tapjoy SDK's TJPlacement: there is never content; RequestContent answers at once with
// OnRequestFailure and ShowContent shows nothing.
namespace TapjoyUnity
{
    public class TJPlacement
    {
        public delegate void OnRequestSuccessHandler(TJPlacement placement);
        public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
        public delegate void OnContentReadyHandler(TJPlacement placement);
        public delegate void OnContentShowHandler(TJPlacement placement);
        public delegate void OnContentDismissHandler(TJPlacement placement);

        public static event OnRequestSuccessHandler OnRequestSuccess;
        public static event OnRequestFailureHandler OnRequestFailure;
        public static event OnContentReadyHandler OnContentReady;
        public static event OnContentShowHandler OnContentShow;
        public static event OnContentDismissHandler OnContentDismiss;

        string name;

        TJPlacement(string name)
        {
            this.name = name;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        /// <summary>
        /// Unlike the Tapjoy SDK, which asks its servers and answers later through these events,
        /// this fails at once.
        /// </summary>
        public void RequestContent()
        {
            if (OnRequestFailure != null)
            {
                OnRequestFailure(this, "Tapjoy is not connected.");
            }
        }

        public void ShowContent()
        {
        }
    }
}
