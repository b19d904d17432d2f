// Stand-in for the Unity Ads SDK: not its code. It reaches no server and shows no ad; a video is
// ready once the SDK is initialised, and each show writes a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show()
        {
            Engine.Say("ad: unity video shown");
        }
    }
}
