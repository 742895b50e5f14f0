/*
 * Runs the main menu: it keeps one music object alive across scenes, restores sound, music and
 * language settings from PlayerPrefs, signs in to Google Play Games, and loads the encrypted
 * planet save to send any pending achievements and high score. Buttons move between canvases by
 * enabling one and disabling the other. Confirmed settings are written back to PlayerPrefs and the
 * audio mixer. The planet save is read in Start and written by SaveXML with the same DES key, IV
 * and path, so both sides must change together. Play loads the game scene behind a timed progress
 * bar, and ClearDataYes rebuilds a fresh save with starting values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainMenu : MonoBehaviour
{
	public AudioSource click;
	public AudioSource musicprefab;
	public Canvas maincanv;
	public Canvas settingcanv;
	public Canvas loadingcanv;
	public Canvas helpcanv;
	public Canvas infocanv;
	public Canvas shopcanv;
	public Canvas clearcanv;
	public Canvas feedcanv;
	public UILoadingBar lbar;
	public Toggle rus;
	public Toggle eng;
	public Toggle mtoggle;
	public Toggle stoggle;
	public AudioMixer spacemixer;
	public PlanetXML planetxml;
	public GoogleAnalyticsV4 analytics;
	/// <summary>
	/// The shared music source on the persistent Music(Clone) object, not on this menu, so it keeps
	/// playing when the menu scene unloads.
	/// </summary>
	AudioSource music;
	/// <summary>
	/// Created once so the loading loop does not make a new wait object on every 0.05 second step.
	/// </summary>
	WaitForSeconds wait = new WaitForSeconds(0.05f); 
	/// <summary>
	/// Working copies of the two switches: SettingsYes fills them from the toggles, SMSwitch
	/// applies them, and SMCheck pushes them back to the toggles.
	/// </summary>
	bool soundson, musicon;

	void Awake()
	{
		// The music object survives scene loads, so returning to the menu finds the existing clone
		// and does not create a second copy that would play the track twice.
		if(GameObject.Find("Music(Clone)") == null)
		{
			Instantiate(musicprefab, musicprefab.transform.position, musicprefab.transform.rotation);//музыка
		}
		//-------------------------------------------------------------------------
		music = GameObject.Find("Music(Clone)").GetComponent<AudioSource>(); //музыка
		// Passing the component marks its whole GameObject to survive scene changes.
		DontDestroyOnLoad(music); //музыка
		//-------------------------------------------------------------------------
		analytics = GameObject.Find("Music(Clone)").GetComponent<GoogleAnalyticsV4>();
		// Analytics sits on the same persistent object, so each entry to the menu starts a session
		// and logs the screen on that shared component.
		analytics.StartSession();
		analytics.LogScreen("MainMenu");
	}
	
	void Start () 
	{
		// The frame rate is capped at 30 and screen dimming is turned off for the whole app, not
		// just the menu.
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//--------------------
		if(PlayerPrefs.HasKey("Sound")) //звуки проверка
		{
			// The presence of the Sound key is taken to mean both keys were saved. A level of 0 dB
			// plays at full volume and -80 dB is effectively silent.
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				spacemixer.SetFloat("soundsVol", 0.0f);
				soundson = true;
			}
			else
			{
				spacemixer.SetFloat("soundsVol", -80.0f);
				soundson = false;
			}
			
			// If Music is missing, GetInt returns 0, so music starts muted.
			if(PlayerPrefs.GetInt("Music") == 1)
			{
				spacemixer.SetFloat("musicVol", 0.0f);
				musicon = true;
			}
			else
			{
				spacemixer.SetFloat("musicVol", -80.0f);
				musicon = false;
			}
		}
		else
		{
			// First launch: both switches default to on and are stored, so later launches take the
			// branch above.
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.SetInt("Music", 1);
			spacemixer.SetFloat("soundsVol", 0.0f);
			spacemixer.SetFloat("musicVol", 0.0f);
			soundson = true;
			musicon = true;
		}
		//--
		if(soundson == false)
		{
			stoggle.isOn = false;
		}
		else
		{
			stoggle.isOn = true;
		}
		if(musicon == false)
		{
			mtoggle.isOn =  false;
		}
		else
		{
			mtoggle.isOn = true;
		}
		// Play is called only when the track is not already playing, so coming back to the menu
		// does not restart it.
		if(musicon == true && music.isPlaying == false)
		{
			music.Play();
		}
		//--------------------
		if(PlayerPrefs.HasKey("Lang"))
		{
			// Only EN changes the toggles; any other stored value leaves them as they were set in
			// the scene.
			if(PlayerPrefs.GetString("Lang") == "EN")
			{
				rus.isOn = false;
				eng.isOn = true;
			}
		}
		//--------------------
		if(PlayerPrefs.HasKey("NewGame"))
		{
			// The feedback prompt shows only after a game has been started (NewGame exists), and
			// then whenever Feedback is missing or 0. FeedbackYes and FeedbackNever store 1 to
			// stop it.
			if(PlayerPrefs.HasKey("Feedback"))
			{
				if(PlayerPrefs.GetInt("Feedback") == 0)
				{
					maincanv.enabled = false;
					feedcanv.enabled = true;
				}
			}
			else
			{
				maincanv.enabled = false;
				feedcanv.enabled = true;
			}
		}
		//-------------------------------------------------------------------------
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		// The sign-in result is ignored. The ReportProgress and ReportScore calls below run
		// anyway, and each one's own callback reports success.
		Social.localUser.Authenticate((bool success) => {
		});	
		//-------------------------------------------------------------------------
		bool notxml = false;
		// The save lives in dataPath on every platform except iPhone, which uses
		// persistentDataPath; SaveXML and ClearDataYes choose the path the same way.
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(!File.Exists(Application.dataPath + "/Planet.rs"))
			{
				notxml = true;
			}
		}
		else
		{
			if(!File.Exists(Application.persistentDataPath + "/Planet.rs"))
			{
				notxml = true;
			}
		}
		if(notxml == false)
		{
			XmlSerializer szer = new XmlSerializer(typeof(PlanetXML));			
			// Key and IV both come from this string and must match SaveXML byte for byte, or the
			// file cannot be read. DES requires the string to encode to exactly 8 ASCII bytes.
			string key = "CHANGEME";
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			des.Key = Encoding.ASCII.GetBytes(key);
			des.IV = Encoding.ASCII.GetBytes(key);
			
			ICryptoTransform desdecrypt = des.CreateDecryptor();
			
			if(Application.platform != RuntimePlatform.IPhonePlayer)
			{
				using(FileStream fs = new FileStream(Application.dataPath + "/Planet.rs" , FileMode.Open, FileAccess.Read))
				{
					using(CryptoStream cstream = new CryptoStream(fs, desdecrypt, CryptoStreamMode.Read))
					{
						// The serializer reads straight from the decrypting stream, so no plain
						// XML copy is written to disk.
						planetxml = szer.Deserialize(cstream) as PlanetXML;
					}
				} 
			}
			else
			{
				using(FileStream fs = new FileStream(Application.persistentDataPath + "/Planet.rs" , FileMode.Open, FileAccess.Read))
				{
					using(CryptoStream cstream = new CryptoStream(fs, desdecrypt, CryptoStreamMode.Read))
					{
						planetxml = szer.Deserialize(cstream) as PlanetXML;
					}
				} 
			}
			//-----------------
			if(planetxml.ach1complete == true && planetxml.ach1sent == false)
			{
				Social.ReportProgress("ACHIEVEMENT_1_ID", 100.0f, (bool success) => {
					// The callback may arrive after a scene load has destroyed the menu. Unity's
					// null check on this keeps SaveXML from running on a destroyed object.
					if(success == true && this != null)
					{
						planetxml.ach1sent = true;
						SaveXML();
					}
				});
			}
			if(planetxml.ach2complete == true && planetxml.ach2sent == false)
			{
				Social.ReportProgress("ACHIEVEMENT_2_ID", 100.0f, (bool success) => {
					if(success == true && this != null)
					{
						planetxml.ach2sent = true;
						SaveXML();
					}
				});
			}
			if(planetxml.ach3complete == true && planetxml.ach3sent == false)
			{
				Social.ReportProgress("ACHIEVEMENT_3_ID", 100.0f, (bool success) => {
					if(success == true && this != null)
					{
						planetxml.ach3sent = true;
						SaveXML();
					}
				});
			}
			if(planetxml.ach4complete == true && planetxml.ach4sent == false)
			{
				Social.ReportProgress("ACHIEVEMENT_4_ID", 100.0f, (bool success) => {
					if(success == true && this != null)
					{
						planetxml.ach4sent = true;
						SaveXML();
					}
				});
			}
			if(planetxml.ach5complete == true && planetxml.ach5sent == false)
			{
				Social.ReportProgress("ACHIEVEMENT_5_ID", 100.0f, (bool success) => {
					if(success == true && this != null)
					{
						planetxml.ach5sent = true;
						SaveXML();
					}
				});
			}
			// newrecord marks a highscore not yet posted; it is cleared only when posting
			// succeeds.
			if(planetxml.newrecord == true)
			{
				Social.ReportScore(planetxml.highscore, "LEADERBOARD_ID", (bool success) => {
					if(success == true && this != null)
					{
						planetxml.newrecord = false;
						SaveXML();
					}
				});
			}
			// Rewrites the file at once even if nothing changed. Callbacks that succeed later save
			// again with their flags updated.
			SaveXML();
		}
	}

    /// <summary>
    /// Sets the toggles from the flags. This throws away toggle changes that were never confirmed
    /// when settings are cancelled or after a reset.
    /// </summary>
    void SMCheck()
    {
    	if(soundson == false)
		{
			stoggle.isOn = false;
		}
		else
		{
			stoggle.isOn = true;
		}
		if(musicon == false)
		{
			mtoggle.isOn =  false;
		}
		else
		{
			mtoggle.isOn = true;
		}
    }

    /// <summary>
    /// Applies the flags to the mixer, PlayerPrefs and the music source. The click plays only in
    /// the "on" branches, so turning sound off makes no click.
    /// </summary>
    void SMSwitch()
    {
    	if(soundson == false)
		{
			PlayerPrefs.SetInt("Sound", 0);
			spacemixer.SetFloat("soundsVol", -80.0f); //выкл звуки
		}
		else
		{
			click.Play();
			PlayerPrefs.SetInt("Sound", 1);
			spacemixer.SetFloat("soundsVol", 0.0f); //вкл звуки
		}
		if(musicon == false)
		{
			music.Stop();
			PlayerPrefs.SetInt("Music", 0);
			spacemixer.SetFloat("musicVol", -80.0f); //выкл музыку
		}
		else
		{
			click.Play();
			music.Play();
			PlayerPrefs.SetInt("Music", 1);
			spacemixer.SetFloat("musicVol", 0.0f); //вкл музыку
		}
    }

    public void SettingsOpen()
    {
    	click.Play();
		maincanv.enabled = false;
		settingcanv.enabled = true;
    }

    public void SettingsYes()
    {
    	// The flags are read from the toggles before SMSwitch runs, so it applies the new choice.
    	soundson = stoggle.isOn;
    	musicon = mtoggle.isOn;
		SMSwitch();
    	if(rus.isOn == true)
		{
			PlayerPrefs.SetString("Lang", "RU");
			// TranslateMM must be on this same GameObject, or GetComponent finds nothing to call.
			gameObject.GetComponent<TranslateMM>().ChangeLang("RU");
		}
		else
		{
			PlayerPrefs.SetString("Lang", "EN");
			gameObject.GetComponent<TranslateMM>().ChangeLang("EN");
		}
		//--
		click.Play();
		settingcanv.enabled = false;
		maincanv.enabled = true;
    }

    public void SettingsNo()
    {
    	click.Play();
    	SMCheck();
		settingcanv.enabled = false;
		maincanv.enabled = true;
    }

    public void Play()
    {
    	click.Play();
    	// The bar is reset before the loading canvas appears, so a second Play starts from empty.
    	lbar.FillAmount = 0.0f;
		lbar.FillAmountChanged();
		maincanv.enabled = false;
		loadingcanv.enabled = true;
    	StartCoroutine(StartGame());
    }
    
    /// <summary>
    /// Picks the scene, then runs a fixed-time bar: 0.02 every 0.05 s gives about 50 steps, roughly
    /// 2.5 seconds, however fast the scene really loads.
    /// </summary>
    IEnumerator StartGame()
	{
		//---
		int SceneID = 4;
		// A missing NewGame key or a value of 1 sends the player to scene 4; any other value goes
		// to scene 2. A missing key is stored as 1 here.
		if(PlayerPrefs.HasKey("NewGame"))
		{
			if(PlayerPrefs.GetInt("NewGame") == 1)
			{
				SceneID = 4;
			}
			else
			{
				SceneID = 2;
			}
		}
		else
		{
			PlayerPrefs.SetInt("NewGame", 1);
			SceneID = 4;
		}
		//---
		AsyncOperation operation = SceneManager.LoadSceneAsync(SceneID);
		// Holding activation stops the loaded scene from replacing the menu until the bar fills.
		// Releasing it lets the switch happen on a later frame.
		operation.allowSceneActivation = false;
		while(true)
		{
			lbar.FillAmount += 0.02f;
			lbar.FillAmountChanged();
			yield return wait;
			if(lbar.FillAmount >= 1.0f)
			{
				operation.allowSceneActivation = true;
				break;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Opens the reset confirmation from settings; ClearDataNo goes back to settings with nothing
	/// changed.
	/// </summary>
	public void ClearData()
	{
		settingcanv.enabled = false;
		clearcanv.enabled = true;
	}

	public void ClearDataNo()
	{
		clearcanv.enabled = false;
		settingcanv.enabled = true;
	}

	public void ClearDataYes()
	{
		click.Play();
		// Deletes Space.rs using the same platform path rule. Planet.rs is not deleted here but is
		// overwritten by SaveXML below.
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			File.Delete(Application.dataPath + "/Space.rs");
		}
		else
		{
			File.Delete(Application.persistentDataPath + "/Space.rs");
		}
		// DeleteAll also removes NewGame and Feedback. The next Play therefore goes to scene 4,
		// and the feedback prompt stays hidden until NewGame is stored again.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetString("Lang", "EN");
		//---------------------------
		planetxml = new PlanetXML();
		//--Базовые ресурсы--
		planetxml.roboblocks = 0;
		planetxml.robots = 0;
		planetxml.drones = 0;
		// This loop needs each PlanetXML array used here to hold at least 3 entries; the solar
		// arrays below need at least 5.
		for(int i = 0; i < 3; i++)
		{
			planetxml.rbbcomplete[i] = false;
			planetxml.rbbpercent[i] = 0;
			//	-----
			planetxml.rstate[i] = "none";
			planetxml.dstate[i] = "none";
			planetxml.rlvl[i] = 0;
			planetxml.dlvl[i] = 0;
			planetxml.rcharge[i] = 0;
			planetxml.dcharge[i] = 0;
			planetxml.addfuel[i] = 0;
			planetxml.addmetal[i] = 0;
			planetxml.addorganic[i] = 0;
			//	-----
			planetxml.ponicacomplete[i] = false;
			planetxml.ponicapercent[i] = 0;
			planetxml.ponicalvl[i] = 0;
			planetxml.ponicalife[i] = 0;
			//	-----
			planetxml.woenergy[i] = 0;
		}
		planetxml.solars = 0;
		planetxml.ponicas = 1;
		
		// Slot 0 of the ponica arrays starts complete, at level 1 and 100 percent, which matches
		// ponicas = 1.
		planetxml.ponicacomplete[0] = true;
		planetxml.ponicapercent[0] = 100;
		planetxml.ponicalvl[0] = 1;
		planetxml.ponicalife[0] = 0;
		
		planetxml.o2st = 0;
		planetxml.o2stcomplete = false;
		planetxml.o2stlvl = 0;
		planetxml.o2stpercent = 0;
		
		planetxml.sstation = 0;
		planetxml.sstationcomplete = false;
		planetxml.sstationlvl = 0;
		planetxml.sstationpercent = 0;
		for(int i = 0; i < 5; i++)
		{
			planetxml.solarcomplete[i] = false;
			planetxml.solarpercent[i] = 0;
			//	-----
			planetxml.solarlvl[i] = 0;
		}
		//--Ресурсы, очки и другие
		planetxml.metal = 1000.0f;
		planetxml.organic = 40.0f;
		planetxml.fuel = 200.0f;
		planetxml.energy = 500.0f;
		planetxml.percent = 0.0f;
		//--Ресурсы жизнеобеспечения--
		planetxml.o2 = 40.0f;
		planetxml.o2balloon = 100.0f;
		planetxml.crazy = 0.0f;
		planetxml.sleep = 0.0f;
		planetxml.golod = 0.0f;
		planetxml.day = 1;
		planetxml.hour = 0;
		planetxml.noneat = 0;
		planetxml.nonsleep = 0;
		//--Космический корабль--
		planetxml.shipcargo = 0;
		planetxml.shipengine = 0;
		planetxml.shiphyper = 0;
		planetxml.shiptank = 0;
		planetxml.shipmetal = 0;
		planetxml.shiptotalmetal = 0;
		planetxml.shipcomplete = false;
		//--Счет--
		planetxml.score = 0;
		planetxml.learn1 = 1;
		planetxml.learn2 = 1;
		planetxml.learn3 = 1;
		// Writing here replaces any earlier Planet.rs, so the reset takes effect even though that
		// file was not deleted.
		SaveXML();
		//---------------------------
		clearcanv.enabled = false;
		settingcanv.enabled = true;
		// The flags are set to on to match the stored prefs, so SMCheck turns both toggles on.
		soundson = true;
		musicon = true;
		SMCheck();
	}

	public void Achivs()
    {
    	click.Play();
    	Social.ShowAchievementsUI();
    }

    public void Records()
    {
    	click.Play();
		// Opens the leaderboard by id through the Play Games instance, unlike Achivs, which goes
		// through Social.
		PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID"); 
    }

    public void HelpOpen()
    {
    	click.Play();
		maincanv.enabled = false;
		helpcanv.enabled = true;
    }

    public void HelpClose()
    {
    	click.Play();
		helpcanv.enabled = false;
		maincanv.enabled = true;
    }

    public void InfoOpen()
    {
    	click.Play();
		maincanv.enabled = false;
		infocanv.enabled = true;
    }

    public void InfoClose()
    {
    	click.Play();
		infocanv.enabled = false;
		maincanv.enabled = true;
    }

    public void ShopOpen()
    {
    	click.Play();
    	maincanv.enabled = false;
		shopcanv.enabled = true;
    }

    public void ShopClose()
    {
    	click.Play();
    	shopcanv.enabled = false;
		maincanv.enabled = true;
    }

    public void Feedback()
    {
    	click.Play();
    	Application.OpenURL("market://details?id=com.example.randomspace");
    }

    public void MoreGames()
    {
    	click.Play();
		Application.OpenURL("market://search?q=pub:Example Studio");
    }

    public void VK()
    {
    	click.Play();
		Application.OpenURL("https://vk.com/examplegame");
    }

    public void Exit()
    {
    	click.Play();
        Application.Quit();
    }

    public void FeedbackYes()
    {
    	click.Play();
    	PlayerPrefs.SetInt("Feedback", 1);
    	feedcanv.enabled = false;
    	maincanv.enabled = true;
		Application.OpenURL("market://details?id=com.example.randomspace");
    }

    /// <summary>
    /// Stores 0, which Start treats the same as a missing key, so the prompt comes back on the next
    /// menu load.
    /// </summary>
    public void FeedbackNotNow()
    {
    	click.Play();
    	PlayerPrefs.SetInt("Feedback", 0);
    	feedcanv.enabled = false;
    	maincanv.enabled = true;
    }

    public void FeedbackNever()
    {
    	click.Play();
    	PlayerPrefs.SetInt("Feedback", 1);
    	feedcanv.enabled = false;
    	maincanv.enabled = true;
    }

	/// <summary>
	/// Serializes planetxml through a DES encrypting stream into Planet.rs, using the same key, IV
	/// and path rule that Start uses to read it.
	/// </summary>
	public void SaveXML()
	{
		//-----------------------------------
		XmlSerializer szer = new XmlSerializer(typeof(PlanetXML));
		
		string key = "CHANGEME";
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		des.Key = Encoding.ASCII.GetBytes(key);
		des.IV = Encoding.ASCII.GetBytes(key);
		
		ICryptoTransform desencrypt = des.CreateEncryptor();
		
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			// FileMode.Create truncates an existing file, so a shorter save leaves no old bytes
			// behind.
			using(FileStream fs = new FileStream(Application.dataPath + "/Planet.rs" , FileMode.Create, FileAccess.Write))
			{
				// The inner using must close first: disposing the CryptoStream writes the final
				// padded block before the file is closed.
				using(CryptoStream cstream = new CryptoStream(fs, desencrypt, CryptoStreamMode.Write))
				{
					szer.Serialize(cstream, planetxml);
				}
			} 
		}
		else
		{
			using(FileStream fs = new FileStream(Application.persistentDataPath + "/Planet.rs" , FileMode.Create, FileAccess.Write))
			{
				using(CryptoStream cstream = new CryptoStream(fs, desencrypt, CryptoStreamMode.Write))
				{
					szer.Serialize(cstream, planetxml);
				}
			} 
		}
		
		//-----------------------------------
	}
}
