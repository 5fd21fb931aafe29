// Stand-in for the Tnk ad SDK's TnkAd.Plugin: there are no ads, so popupAdList shows nothing and returns at once.
namespace TnkAd
{
    public class Plugin
    {
        static Plugin instance;

        public static Plugin Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Plugin();
                }
                return instance;
            }
        }

        public void popupAdList(string title, string handlerName)
        {
        }
    }
}
