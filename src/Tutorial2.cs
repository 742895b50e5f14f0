/*
 * Drives the first-run tutorial through Tutorial Master. StartTutorial picks the tutorial by
 * language. Each left click then advances frames by the current frame id, swapping the canvas,
 * dark background and text objects the tutorial object uses and locking or unlocking buttons and
 * tabs. CreateRbb moves the overlay to the craft panel and advances a frame. CompleteTutorial
 * stops the tutorial, hides every overlay and restores the controls.
 */
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial2 : MonoBehaviour {

	public GameObject dark;
	public GameObject text;
	public GameObject canv;
	public GameObject darkright;
	public GameObject textright;
	public GameObject canvright;
	public GameObject darkrbb;
	public GameObject textrbb;
	public GameObject canvrbb;
	public GameObject darkcraft;
	public GameObject textcraft;
	public GameObject canvcraft;
	public Button bactions;
	public Button bcraft;
	public Button brobots;
	public Button bship;
	public Button bmap;
	public Button bpause;
	public Button bclose;
	public Button bcomplete;
	public UITab tab2;
	public UITab tab3;
	public UITab tab4;
	public UITab tab5;
	public UITab tab6;
	
	/// <summary>
	/// The language comes from the Lang string in PlayerPrefs. RU starts tutorial 0, and anything
	/// else, including an unset key, starts tutorial 1.
	/// </summary>
	public void StartTutorial(){
        if (PlayerPrefs.GetString("Lang") == "RU")
            tutorial.Start(0);
        else tutorial.Start(1);
	}
    /// <summary>
    /// Moves the overlay from the rbb panel to the craft panel, advances one frame, and re-enables
    /// the close button that frame 3 disabled.
    /// </summary>
    public void CreateRbb()
    {
        darkrbb.SetActive(false);
        textrbb.SetActive(false);
        tutorial.tmObject.UICanvas = canvcraft;
        tutorial.tmObject.darkBackgroundUI = darkcraft;
        tutorial.tmObject.textUI = textcraft;
        frame.Next();
        bclose.enabled = true;
    }
    /// <summary>
    /// Hides all overlay objects and re-enables the action, robot, ship, pause and map buttons and
    /// tabs 2–6. It stores NewGame = 0 in PlayerPrefs so the value persists between sessions.
    /// </summary>
    public void CompleteTutorial(){
        tutorial.Stop();
        text.SetActive(false);
        dark.SetActive(false);
        textright.SetActive(false);
        darkright.SetActive(false);
        textrbb.SetActive(false);
        darkrbb.SetActive(false);
        darkcraft.SetActive(false);
        textcraft.SetActive(false);
        bactions.enabled = true;
        brobots.enabled = true;
        bship.enabled = true;
        bpause.enabled = true;
        bmap.enabled = true;
        tab2.enabled = true;
        tab3.enabled = true;
        tab4.enabled = true;
        tab5.enabled = true;
        tab6.enabled = true;
        PlayerPrefs.SetInt("NewGame",0);
        bcomplete.gameObject.SetActive(false);
	}
	/// <summary>
	/// Any left click advances the script while tutorial 0 or 1 runs, wherever the click lands.
	/// What happens depends on the current frame id.
	/// </summary>
	void Update () {
        if(Input.GetMouseButtonDown(0))
        {
            if(tutorial.id == 0 || tutorial.id == 1)
            {
                switch(frame.id)
                {
                    case 0:
                        frame.Next();
                        break;
                    // Disables six buttons. Only bcraft comes back, at frame 2.
                    case 1:
                        bactions.enabled = false;
                        bcraft.enabled = false;
                        brobots.enabled = false;
                        bship.enabled = false;
                        bpause.enabled = false;
                        bmap.enabled = false;
                        frame.Next();
                        break;
                    // Hides the first overlay and points the tutorial object at the right-hand
                    // canvas, background and text.
                    case 2:
                        text.SetActive(false);
                        dark.SetActive(false);
                        tutorial.tmObject.UICanvas = canvright;
                        tutorial.tmObject.darkBackgroundUI = darkright;
                        tutorial.tmObject.textUI = textright;
                        bcraft.enabled = true;
                        frame.Next();
                        break;
                    // Unlike frames 0–2, this case calls no Next. The frame moves on only through
                    // a separate call such as the frame.Next in CreateRbb.
                    case 3:
                        tutorial.tmObject.UICanvas = canvrbb;
                        tutorial.tmObject.darkBackgroundUI = darkrbb;
                        tutorial.tmObject.textUI = textrbb;
                        tab2.enabled = false;
                        tab3.enabled = false;
                        tab4.enabled = false;
                        tab5.enabled = false;
                        tab6.enabled = false;
                        bclose.enabled = false;
                        break;
                    // Points the tutorial object back at the first overlay objects and shows the
                    // complete button.
                    case 5:
                        tutorial.tmObject.UICanvas = canv;
                        tutorial.tmObject.darkBackgroundUI = dark;
                        tutorial.tmObject.textUI = text;
                        textright.SetActive(false);
                        bcomplete.gameObject.SetActive(true);
                        break;
                    case 6:
                        bcomplete.gameObject.SetActive(true);
                        break;
                }
            }
        }
	}
}
