/*
 * Starts the map tutorial for the current language and advances its frames on mouse clicks. On the
 * last frame it handles, it moves the tutorial's UI onto the planet info panel, stops the tutorial
 * and calls SpaceMap.DetectMy on the same object.
 */
using UnityEngine;
using HardCodeLab.TutorialMaster;

public class Tutorial1 : MonoBehaviour
{
    public GameObject uicanv;
    public GameObject pinfocanv;
    public GameObject pinfotext;
    public GameObject pinfodark;
    public GameObject uitext;
    public GameObject uidark;

    public void StartTutorial()
    {
        // Tutorial 0 is the Russian one; every other language uses tutorial 1.
        if (PlayerPrefs.GetString("Lang") == "RU")
        {
            tutorial.Start(0, false);
        }
        else
        {
            tutorial.Start(1, false);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            if (tutorial.id == 0 || tutorial.id == 1)
            {
                // Frame 0 advances on any click; frames 2 and 3 advance only while the main UI
                // canvas is enabled. Other frames are not advanced here.
                if (frame.id == 0)
                    frame.Next();
                else
                if (frame.id == 2 & uicanv.GetComponent<Canvas>().enabled == true)
                    frame.Next();
                else
                if (frame.id == 3 & uicanv.GetComponent<Canvas>().enabled == true)
                {
                    // Hides the current text and dim layer, then points the tutorial at the planet
                    // info panel's objects before the final Next and Stop.
                    uitext.SetActive(false);
                    uidark.SetActive(false);
                    tutorial.tmObject.UICanvas = pinfocanv;
                    tutorial.tmObject.darkBackgroundUI = pinfodark;
                    tutorial.tmObject.textUI = pinfotext;
                    frame.Next();
                    tutorial.Stop();
                    gameObject.GetComponent<SpaceMap>().DetectMy();
                }
            }
    }
}
