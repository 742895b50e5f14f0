/*
 * The planet save (Planet.rs): the pilot's buildings, robots, resources, needs, ship and score.
 * A new PlanetXML holds a new game's planet, as MainMenu.ClearDataYes sets it.
 */
public class PlanetXML
{
	//--Постройки: 3 блока роботов, гидропоники; 5 солнечных панелей--
	public int roboblocks = 0;
	public int robots = 0;
	public int drones = 0;
	/// <summary>
	/// Each three-element array holds one robot block slot by index, matching the three slots
	/// OnPlanet.NextHour walks through.
	/// </summary>
	public bool[] rbbcomplete = new bool[3];
	public int[] rbbpercent = new int[3];
	/// <summary>
	/// OnPlanet moves these through "inway", "work", "tohome", "charge" and "ready"; "none" is the
	/// starting value.
	/// </summary>
	public string[] rstate = { "none", "none", "none" };
	public string[] dstate = { "none", "none", "none" };
	/// <summary>
	/// A level of 0 marks a slot without robots; a full charge is the level plus 11.
	/// </summary>
	public int[] rlvl = new int[3];
	public int[] dlvl = new int[3];
	public int[] rcharge = new int[3];
	public int[] dcharge = new int[3];
	/// <summary>
	/// What a slot's robots carry, added to the stock and zeroed when they return home.
	/// </summary>
	public float[] addfuel = new float[3];
	public float[] addmetal = new float[3];
	public float[] addorganic = new float[3];
	public int ponicas = 1;
	/// <summary>
	/// A new game starts with hydroponics slot 0 built at level 1 and the other two empty.
	/// </summary>
	public bool[] ponicacomplete = { true, false, false };
	public int[] ponicapercent = { 100, 0, 0 };
	public int[] ponicalvl = { 1, 0, 0 };
	public int[] ponicalife = new int[3];
	public int[] woenergy = new int[3];
	public int solars = 0;
	/// <summary>
	/// Five solar panel slots, indexed like the other solar arrays.
	/// </summary>
	public bool[] solarcomplete = new bool[5];
	public int[] solarpercent = new int[5];
	public int[] solarlvl = new int[5];
	public int o2st = 0;
	public bool o2stcomplete = false;
	public int o2stlvl = 0;
	public int o2stpercent = 0;
	public int sstation = 0;
	public bool sstationcomplete = false;
	public int sstationlvl = 0;
	public int sstationpercent = 0;
	//--Ресурсы, очки и другие
	public float metal = 1000.0f;
	public float organic = 40.0f;
	public float fuel = 200.0f;
	public float energy = 500.0f;
	public float percent = 0.0f;
	//--Ресурсы жизнеобеспечения--
	public float o2 = 40.0f;
	public float o2balloon = 100.0f;
	public float crazy = 0.0f;
	public float sleep = 0.0f;
	public float golod = 0.0f;
	public int day = 1;
	/// <summary>
	/// Ranges 0 to 23; OnPlanet.NextHour wraps it to 0 and adds a day.
	/// </summary>
	public int hour = 0;
	public int noneat = 0;
	public int nonsleep = 0;
	//--Космический корабль--
	public int shipcargo = 0;
	/// <summary>
	/// SpaceMap gives the hold 100 per cargo box and the tanks 100 per tank, so shipcargo 3 means a
	/// hold of 300.
	/// </summary>
	public int shipengine = 0;
	public int shiphyper = 0;
	public int shiptank = 0;
	public int shipmetal = 0;
	public int shiptotalmetal = 0;
	public bool shipcomplete = false;
	//--Счет и достижения--
	public int score = 0;
	public int highscore = 0;
	public bool newrecord = false;
	public float learn1 = 1;
	public float learn2 = 1;
	public float learn3 = 1;
	/// <summary>
	/// One flag per achievement reached and one per achievement reported.
	/// </summary>
	public bool ach1complete, ach2complete, ach3complete, ach4complete, ach5complete;
	public bool ach1sent, ach2sent, ach3sent, ach4sent, ach5sent;
}
