/*
 * The planet scene's core, on "Main Camera". Start reads Planet.rs and Space.rs, shows the five
 * resources and starts the planet tutorial in a new game. NextHour is one game hour: the clock,
 * the robots, every dismantling and the ship under construction move on, and the planet is saved.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class OnPlanet : MonoBehaviour {

	/// <summary>
	/// Read from Planet.rs in Start and written back by SaveXML.
	/// </summary>
	public PlanetXML planetxml;
	public SpaceXML spacexml;
	public TranslatePlanet locale;
	public Tutorial2 tutorial2;
	public Ship ship;
	/// <summary>
	/// Working copies of the planet's resources; SaveXML copies them back into planetxml before
	/// writing.
	/// </summary>
	public float metal, organic, fuel, energy, o2;
	public Text metaltext, organictext, fueltext, energytext, o2text;

	private PlayerMoves player;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerMoves> ();
		// Both saves must already exist; a missing file makes FileStream throw in Start.
		planetxml = Load<PlanetXML> ("/Planet.rs");
		spacexml = Load<SpaceXML> ("/Space.rs");
		metal = planetxml.metal;
		organic = planetxml.organic;
		fuel = planetxml.fuel;
		energy = planetxml.energy;
		o2 = planetxml.o2;
		ShowResources ();
		// The planet tutorial starts only when PlayerPrefs "NewGame" is 1.
		if (PlayerPrefs.GetInt ("NewGame") == 1) {
			tutorial2.StartTutorial ();
		}
	}

	// тот же ключ и путь, что в XmlScript
	private ICryptoTransform Des (bool encrypt) {
		string key = "CHANGEME";
		DESCryptoServiceProvider des = new DESCryptoServiceProvider ();
		// DES takes an 8-byte key and IV, and both use the ASCII bytes of the same string.
		des.Key = Encoding.ASCII.GetBytes (key);
		des.IV = Encoding.ASCII.GetBytes (key);
		return encrypt ? des.CreateEncryptor () : des.CreateDecryptor ();
	}

	private string SavePath (string file) {
		// Android saves go to persistentDataPath, other platforms to dataPath; the file name
		// brings its own leading "/".
		return (Application.platform != RuntimePlatform.Android ? Application.dataPath : Application.persistentDataPath) + file;
	}

	private T Load<T> (string file) {
		using (var stream = new FileStream (SavePath (file), FileMode.Open, FileAccess.Read))
		using (var cs = new CryptoStream (stream, Des (false), CryptoStreamMode.Read))
			return (T)new XmlSerializer (typeof(T)).Deserialize (cs);
	}

	public void SaveXML () {
		planetxml.metal = metal;
		planetxml.organic = organic;
		planetxml.fuel = fuel;
		planetxml.energy = energy;
		planetxml.o2 = o2;
		// FileMode.Create replaces any earlier save in full.
		using (var stream = new FileStream (SavePath ("/Planet.rs"), FileMode.Create, FileAccess.Write))
		using (var cs = new CryptoStream (stream, Des (true), CryptoStreamMode.Write))
			new XmlSerializer (typeof(PlanetXML)).Serialize (cs, planetxml);
	}

	private void ShowResources () {
		// Each amount is rounded to two decimals and framed by localized labels and units taken
		// from fixed langdata indices.
		metaltext.text = locale.langdata[2] + ": " + Math.Round (metal, 2) + " " + locale.langdata[12];
		organictext.text = locale.langdata[3] + ": " + Math.Round (organic, 2) + " " + locale.langdata[12];
		fueltext.text = locale.langdata[4] + ": " + Math.Round (fuel, 2) + " " + locale.langdata[13];
		energytext.text = locale.langdata[5] + ": " + Math.Round (energy, 2) + " " + locale.langdata[14];
		o2text.text = locale.langdata[7] + ": " + Math.Round (o2, 2) + " " + locale.langdata[15];
	}

	//кнопка разборки на плитке DisasTile
	public void Disas (string building, int id) {
		// Starting the action cancels the current one, so Disas("Solar", 2) replaces any running
		// action with "DisasSolar2".
		player.StartAction ("Disas" + building + id);
	}

	public void RobotWork (int i) {
		planetxml.rstate[i] = "inway";
	}

	public void RobotHome (int i) {
		planetxml.rstate[i] = "tohome";
	}

	//один игровой час
	public void NextHour () {
		planetxml.hour += 1;
		// Hour 23 becomes 24, so it wraps to 0 and a new day starts.
		if (planetxml.hour >= 24) {
			planetxml.hour = 0;
			planetxml.day += 1;
		}
		for (int i = 0; i < 3; i++) {
			// A slot with level 0 has no robots and is skipped.
			if (planetxml.rlvl[i] == 0) {
				continue;
			}
			// Each hour a slot moves one step: "inway" becomes "work"; "work" spends one charge
			// and stays "work" at zero; "tohome" unloads the carried metal, organic and fuel into
			// the stock and becomes "charge".
			if (planetxml.rstate[i] == "inway") {
				planetxml.rstate[i] = "work";
			} else if (planetxml.rstate[i] == "work" && planetxml.rcharge[i] > 0) {
				planetxml.rcharge[i] -= 1;
			} else if (planetxml.rstate[i] == "tohome") { //выгрузка на базе
				metal += planetxml.addmetal[i];
				organic += planetxml.addorganic[i];
				fuel += planetxml.addfuel[i];
				planetxml.addmetal[i] = 0;
				planetxml.addorganic[i] = 0;
				planetxml.addfuel[i] = 0;
				planetxml.rstate[i] = "charge";
			}
			// Being outside the else-if chain, this also charges a slot that unloaded in the same
			// hour. With rlvl 1 a charge of 9 reaches 12 after three hours and the slot turns
			// "ready".
			if (planetxml.rstate[i] == "charge") { //зарядка до rlvl + 11
				planetxml.rcharge[i] = Math.Min (planetxml.rcharge[i] + 1, planetxml.rlvl[i] + 11);
				if (planetxml.rcharge[i] == planetxml.rlvl[i] + 11) {
					planetxml.rstate[i] = "ready";
				}
			}
		}
		// Every dismantling in the scene advances one hour.
		foreach (Disas disas in FindObjectsOfType<Disas> ()) {
			disas.NextHour ();
		}
		if (player.actionname == "Ship") {
			// The ship only progresses while the pilot's action is "Ship".
			ship.NextHour ();
		}
		ShowResources ();
		// Every hour ends with the new amounts shown and the planet saved.
		SaveXML ();
	}
}
