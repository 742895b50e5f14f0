/*
 * The system map, on the same object as XmlScript and Tutorial1. A first visit makes a random star
 * system and saves it with a new game's planet; a later one loads both. ApplyMap puts the system
 * on screen, DetectMy shows the pilot's planet, and the cargo buttons load resources for a flight
 * within the stock and the ship's hold and tanks.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SpaceMap : MonoBehaviour
{
    /// <summary>
    /// Parallel per-planet arrays: index i describes the same planet in each of them, with one
    /// entry per planet renderer after NewSystem.
    /// </summary>
    public int[] planetsid;
    public bool[] atmos;
    public float[] radiuses;
    public float[] tostars;
    public float[] periods;
    public float[] pcolorsR;
    public float[] pcolorsG;
    public float[] pcolorsB;
    public float[] planetsizes;
    /// <summary>
    /// The sun's red, green and blue, in that order.
    /// </summary>
    public float[] suncolors;
    public float[] pointsz;
    public float[] silas;
    public int nebulaid;
    public int bigstarsid;
    public int starsid;
    public int day;
    public string[] pnames;
    public string sname;
    public int[] ground;
    public int[] mountains;
    public int[] sky;
    public int[] clouds;
    public int[] nightsky;
    public float[] percents;
    /// <summary>
    /// Index of the pilot's planet in the per-planet arrays.
    /// </summary>
    public int currentplanet;
    public int lastplanet;

    public TranslateMap locale;
    public SpriteRenderer[] planets;
    public SpriteRenderer sun, nebula, stars, bigstars;
    public Text header, daytext;
    public Canvas pinfo;
    public Text pinfoname, pinfotext;
    public Text cargoorganic, cargometal, cargofuel, cargoo2, cargoenergy, cargohold, cargotanks;

    const int variants = 5; // спрайтов каждого вида
    const int boxvolume = 100; // т в одном контейнере
    const int tankvolume = 100; // галлонов в одном баке
    XmlScript xmlscript;
    /// <summary>
    /// Amounts loaded for the next flight; they start at zero on each scene load, and a resource
    /// name missing from these keys throws in the cargo methods.
    /// </summary>
    Dictionary<string, int> cargo = new Dictionary<string, int> { { "organic", 0 }, { "metal", 0 }, { "fuel", 0 }, { "o2", 0 }, { "energy", 0 } };

    void Start()
    {
        xmlscript = gameObject.GetComponent<XmlScript>();
        // Only a missing Space.rs starts a new system, which is saved at once, drawn, and followed
        // by the map tutorial.
        if (!File.Exists((Application.platform != RuntimePlatform.Android ? Application.dataPath : Application.persistentDataPath) + "/Space.rs"))
        {
            NewSystem();
            xmlscript.SaveParams();
            xmlscript.SaveParams2();
            ApplyMap();
            gameObject.GetComponent<Tutorial1>().StartTutorial();
        }
        else
        {
            xmlscript.LoadParams();
            xmlscript.LoadParams2();
        }
        // Runs in both cases, so the hold and tank lines always reflect the loaded save.
        CargoCalculate();
    }

    void NewSystem()
    {
        int n = planets.Length;
        planetsid = new int[n]; atmos = new bool[n]; radiuses = new float[n]; tostars = new float[n]; periods = new float[n];
        pcolorsR = new float[n]; pcolorsG = new float[n]; pcolorsB = new float[n]; planetsizes = new float[n]; pointsz = new float[n];
        silas = new float[n]; pnames = new string[n]; ground = new int[n]; mountains = new int[n]; sky = new int[n];
        clouds = new int[n]; nightsky = new int[n]; percents = new float[n];
        // Random.Range on ints excludes its upper bound, so 'Z' + 1 lets Z appear and the number
        // runs from 100 to 999, as in "KQ-417".
        sname = "" + (char)Random.Range('A', 'Z' + 1) + (char)Random.Range('A', 'Z' + 1) + "-" + Random.Range(100, 1000);
        for (int i = 0; i < n; i++)
        {
            planetsid[i] = Random.Range(0, variants);
            atmos[i] = Random.Range(0, 2) == 1;
            radiuses[i] = Random.Range(2f, 70f);
            // Distance grows with the index: planet 0 lies 40000 to 60000 out, planet 2 from
            // 120000 to 180000.
            tostars[i] = Random.Range(40000f, 60000f) * (i + 1);
            periods[i] = Random.Range(10f, 60f);
            pcolorsR[i] = Random.Range(0.501f, 0.999f);
            pcolorsG[i] = Random.Range(0.501f, 0.999f);
            pcolorsB[i] = Random.Range(0.501f, 0.999f);
            // Size follows radius: a radius of 50 gives 0.3 + 0.5 = 0.8.
            planetsizes[i] = 0.3f + radiuses[i] / 100f;
            pointsz[i] = Random.Range(0f, 360f);
            silas[i] = Random.Range(0.3f, 2.5f);
            // Planets are lettered from "b": the first is "KQ-417 b", the second "KQ-417 c".
            pnames[i] = sname + " " + (char)('b' + i);
            ground[i] = Random.Range(0, variants);
            mountains[i] = Random.Range(0, variants);
            sky[i] = Random.Range(0, variants);
            clouds[i] = Random.Range(0, variants);
            nightsky[i] = Random.Range(0, variants);
            percents[i] = 0;
        }
        suncolors = new float[] { Random.Range(0.7f, 1f), Random.Range(0.7f, 1f), Random.Range(0.7f, 1f) };
        nebulaid = Random.Range(0, variants);
        starsid = Random.Range(0, variants);
        bigstarsid = Random.Range(0, variants);
        day = 1;
        // The upper bound is excluded, so the pick is always a valid planet index.
        currentplanet = Random.Range(0, n);
        lastplanet = currentplanet;
    }

    public void ApplyMap()
    {
        // Runs over the shorter of the renderer and save arrays, so a saved system with a
        // different planet count cannot index past either.
        for (int i = 0; i < planets.Length && i < planetsid.Length; i++)
        {
            // Sprite ids are 0-based while the resource names start at 1.
            planets[i].sprite = Resources.Load<Sprite>("Map/planet" + (planetsid[i] + 1));
            planets[i].color = new Color(pcolorsR[i], pcolorsG[i], pcolorsB[i], 1);
            planets[i].transform.localScale = new Vector3(planetsizes[i], planetsizes[i], 1);
            planets[i].transform.localRotation = Quaternion.Euler(0, 0, pointsz[i]);
        }
        sun.color = new Color(suncolors[0], suncolors[1], suncolors[2], 1);
        nebula.sprite = Resources.Load<Sprite>("Map/nebula" + (nebulaid + 1));
        stars.sprite = Resources.Load<Sprite>("Map/stars" + (starsid + 1));
        bigstars.sprite = Resources.Load<Sprite>("Map/bigstars" + (bigstarsid + 1));
        header.text = locale.langdata[0] + " " + sname;
        daytext.text = locale.langdata[2] + ": " + day;
    }

    public void DetectMy()
    {
        int i = currentplanet;
        pinfo.enabled = true;
        pinfoname.text = locale.langdata[19] + " " + pnames[i];
        // The first line picks a status text by two tests: at least 100 percent gives langdata 7
        // with an atmosphere or 6 without, less gives 5 or 4.
        pinfotext.text = locale.langdata[3] + ": " + (percents[i] >= 100 ? locale.langdata[atmos[i] ? 7 : 6] : locale.langdata[atmos[i] ? 5 : 4]) + "\n"
            + locale.langdata[8] + ": " + System.Math.Round(radiuses[i], 1) + " " + locale.langdata[12] + "\n"
            + locale.langdata[9] + ": " + System.Math.Round(tostars[i]) + " " + locale.langdata[12] + "\n"
            + locale.langdata[10] + ": " + System.Math.Round(periods[i], 1) + " " + locale.langdata[13] + "\n"
            + locale.langdata[11] + ": " + System.Math.Round(silas[i], 2) + " g\n"
            + locale.langdata[18] + " " + System.Math.Round(percents[i], 1) + " %";
    }

    float Stock(string resource)
    {
        PlanetXML planet = xmlscript.planetxml;
        switch (resource)
        {
            // The stock comes from the loaded planet save; any name not matched here gives energy.
            case "organic": return planet.organic;
            case "metal": return planet.metal;
            case "fuel": return planet.fuel;
            case "o2": return planet.o2;
            default: return planet.energy;
        }
    }

    // Топливо идет в баки, остальное - в контейнеры трюма
    int Room(string resource)
    {
        PlanetXML planet = xmlscript.planetxml;
        // With shiptank 2 the tanks hold 200, so 50 fuel already loaded leaves room for 150.
        if (resource == "fuel") return planet.shiptank * tankvolume - cargo["fuel"];
        return planet.shipcargo * boxvolume - (cargo["organic"] + cargo["metal"] + cargo["o2"] + cargo["energy"]);
    }

    public void CargoPlus(string resource, int n)
    {
        // The cap is the lesser of the whole stock and what the ship can take. With 1000 metal in
        // stock, shipcargo 3 and 120 of other goods loaded, it is min(1000, 0 + 180) = 180, so two
        // "+100" presses give 100 and then 180.
        int most = Mathf.Min(Mathf.FloorToInt(Stock(resource)), cargo[resource] + Room(resource));
        // The outer Max means a press never lowers the amount, even when it already exceeds a cap
        // that has since shrunk.
        cargo[resource] = Mathf.Max(cargo[resource], Mathf.Min(cargo[resource] + n, most));
        ShowCargo();
    }

    public void CargoMinus(string resource, int n)
    {
        // The amount never drops below zero.
        cargo[resource] = Mathf.Max(0, cargo[resource] - n);
        ShowCargo();
    }

    /// <summary>
    /// Only the per-resource amounts are refreshed here; the hold and tank totals change only in
    /// CargoCalculate.
    /// </summary>
    void ShowCargo()
    {
        cargoorganic.text = cargo["organic"].ToString();
        cargometal.text = cargo["metal"].ToString();
        cargofuel.text = cargo["fuel"].ToString();
        cargoo2.text = cargo["o2"].ToString();
        cargoenergy.text = cargo["energy"].ToString();
    }

    public void CargoCalculate()
    {
        ShowCargo();
        PlanetXML planet = xmlscript.planetxml;
        int goods = cargo["organic"] + cargo["metal"] + cargo["o2"] + cargo["energy"];
        // Shows goods loaded against hold capacity, for example 120/300.
        cargohold.text = locale.langdata[24] + ": " + goods + "/" + planet.shipcargo * boxvolume + " " + locale.langdata[27];
        // Shows the fuel loaded against tank capacity, followed by the whole fuel stock rounded
        // down.
        cargotanks.text = locale.langdata[26] + ": " + cargo["fuel"] + "/" + planet.shiptank * tankvolume + " " + locale.langdata[28]
            + ", " + locale.langdata[29] + ": " + Mathf.FloorToInt(planet.fuel) + " " + locale.langdata[28];
    }
}
