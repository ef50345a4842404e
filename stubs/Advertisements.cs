// Stand-in for Unity Ads (UnityEngine.Advertisements), a plain stand-in of the ad service: a
// placement is ready once initialised, and showing the banner prints its placement.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Advertisement initialized: " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                Debug.Log("Banner shown: " + placementId);
            }
        }
    }
}
