// Stand-in for the Igaworks Android plug-in (namespace IgaworksUnityAOS): every call returns at once; the
// offerwall never opens, so OnClosedOfferwallPage never fires.
namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public delegate void voidCallback();

        public static event voidCallback OnClosedOfferwallPage;

        public static void InitPlugin()
        {
        }

        public static class Common
        {
            public static void startApplication() { }
            public static void startSession() { }
            public static void endSession() { }
        }

        public static class Adpopcorn
        {
            public static void setAdpopcornOfferwallEventListener() { }
            public static void openOfferwall() { }
        }
    }
}
