/*
 * Stand-in for the Tutorial Master plug-in (not the plug-in itself): only the members that src/
 * calls. It keeps the running tutorial's id and its frame's id, and shows the overlay objects that
 * the tutorial object points at while a tutorial runs.
 */
using UnityEngine;

namespace HardCodeLab.TutorialMaster
{
    public class TutorialObject
    {
        public GameObject UICanvas;
        public GameObject darkBackgroundUI;
        public GameObject textUI;

        internal void Show()
        {
            UICanvas?.SetActive(true);
            darkBackgroundUI?.SetActive(true);
            textUI?.SetActive(true);
        }
    }

    public static class tutorial
    {
        /// <summary>The running tutorial, -1 when none runs.</summary>
        public static int id = -1;
        public static TutorialObject tmObject = new TutorialObject();

        public static void Start(int tutorialId, bool playOnStart = true)
        {
            id = tutorialId;
            frame.id = 0;
            tmObject.Show();
        }

        public static void Stop() { id = -1; }
    }

    public static class frame
    {
        public static int id;

        public static void Next()
        {
            id++;
            if (tutorial.id >= 0) tutorial.tmObject.Show();
        }
    }
}
