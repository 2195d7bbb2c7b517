// Stand-in for Unity's UI components, SceneManager and the Unity Ads service: nothing is drawn and no ad network is reached.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public Font font;
        public int fontSize;
        public bool resizeTextForBestFit;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour { }
    public class HorizontalLayoutGroup : Behaviour { }
    public class VerticalLayoutGroup : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's builder of each scene, by build index.</summary>
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.RemoveAll(g => !g.kept);
            builders[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = null) { return true; }

        /// <summary>No ad is shown: a line names the placement and the ad reports it was watched.</summary>
        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Console.WriteLine("ad: " + (placementId ?? "default"));
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
