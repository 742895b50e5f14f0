/*
 * Covers the space map, scene 1, the planet, scene 2, take-off, scene 5, and landing, scene 6.
 * Tests set up state by loading scenes and editing the saved planet, then check texts, sprites,
 * prefs and values after commands and simulated seconds, mostly reading the next scene from the
 * Scene pref.
 */
using System.IO;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : Play
{
    [Fact]
    public void NewSystemIsSavedAndLoadedAgainWithItsPanel()
    {
        Load(1);
        SpaceMap map = Get<SpaceMap>("Map");
        string name = map.sname;
        Assert.True(File.Exists(data + "/Space.rs"));
        Assert.Equal(5, map.pnames.Length);
        Assert.Contains(name, Text("header"));
        // The second load must read the same system back from Space.rs rather than make a new one.
        Load(1);
        map = Get<SpaceMap>("Map");
        Assert.Equal(name, map.sname);
        // Detect opens the info panel for the planet the ship is currently at.
        Run("click Detect");
        Assert.True(Get<Canvas>("pinfo").enabled);
        Assert.Contains(map.pnames[map.currentplanet], Text("pinfoname"));
    }

    [Fact]
    public void CargoStaysWithinStockAndHold()
    {
        Load(1);
        XmlScript xml = Get<XmlScript>("Map");
        // The level-1 hold takes 100 units and only 40 O2 is in stock, so each limit is reached
        // below.
        xml.planetxml.shipcargo = 1;
        xml.planetxml.shiptank = 1;
        xml.planetxml.o2 = 40;
        // A press adds one unit at once; held for a second it keeps adding until the hold is full
        // at 100.
        Run("press MetalPlus");
        Assert.Equal("1", Text("cargometal"));
        Seconds(1);
        Run("release MetalPlus");
        Assert.Equal("100", Text("cargometal"));
        Assert.StartsWith("货仓容量: 100/100", Text("cargohold"));
        Run("press O2Plus");
        Run("release O2Plus");
        Assert.Equal("0", Text("cargoo2"));
        Run("press MetalMinus");
        Seconds(1);
        Run("release MetalMinus");
        Assert.Equal("0", Text("cargometal"));
        // With the hold emptied, holding O2Plus stops at the 40 in stock, not at 100.
        Run("press O2Plus");
        Seconds(1);
        Run("release O2Plus");
        Assert.Equal("40", Text("cargoo2"));
    }

    [Fact]
    public void FlightToTheSamePlanetLandsAndToAnotherTakesOff()
    {
        Load(1);
        int here = Get<SpaceMap>("Map").currentplanet;
        // The planet the ship is at gives Scene 2; any other gives take-off, Scene 5, and saves it
        // as current with the old one as last; (here + 1) % 5 wraps 4 to 0.
        Run("call Map Flight " + here);
        Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
        Load(1);
        Run("call Map Flight " + (here + 1) % 5);
        Assert.Equal(5, PlayerPrefs.GetInt("Scene"));
        Load(1);
        Assert.Equal((here + 1) % 5, Get<SpaceMap>("Map").currentplanet);
        Assert.Equal(here, Get<SpaceMap>("Map").lastplanet);
    }

    [Fact]
    public void MapTutorialEndsInThePlanetPanel()
    {
        // Step 1, a tap, Cargo and a tap reach frame 3; the last tap ends the tutorial (id -1)
        // with the planet panel open.
        Load(1);
        Assert.Equal(1, tutorial.id);
        Run("tap");
        Run("click Cargo");
        Run("tap");
        Assert.Equal(3, frame.id);
        Run("tap");
        Assert.Equal(-1, tutorial.id);
        Assert.True(Get<Canvas>("pinfo").enabled);
    }
}

public class PlanetTests : Play
{
    /// <summary>
    /// Loads the map first so a saved system exists. A change edits the planet data, copies its
    /// metal into onplanet.metal so both agree when SaveXML runs, and reloads so the caller gets
    /// the fresh scene's component.
    /// </summary>
    OnPlanet Planet(System.Action<PlanetXML> change = null)
    {
        Load(1);
        Load(2);
        OnPlanet onplanet = Get<OnPlanet>("Main Camera");
        if (change == null) return onplanet;
        change(onplanet.planetxml);
        onplanet.metal = onplanet.planetxml.metal;
        onplanet.SaveXML();
        Load(2);
        return Get<OnPlanet>("Main Camera");
    }

    static void Ship(PlanetXML p)
    {
        p.shipengine = 2;
        p.shipcargo = 1;
        p.shiptank = 1;
        p.shiphyper = 1;
        p.shiptotalmetal = 200;
    }

    [Fact]
    public void TakeOffShowsTheShipAndGoesOnToLanding()
    {
        Planet(Ship);
        // Engine 2 shows Engine2 but not Engine3, and hyperdrive 1 the hyper sprite; 15 seconds
        // later take-off hands on to landing.
        Load(5);
        Assert.True(Get<SpriteRenderer>("Engine2").enabled);
        Assert.False(Get<SpriteRenderer>("Engine3").enabled);
        Assert.True(Get<SpriteRenderer>("hyper").enabled);
        Seconds(15);
        Assert.Equal(6, PlayerPrefs.GetInt("Scene"));
    }

    [Fact]
    public void LandingShowsTheShipAndGoesOnToThePlanet()
    {
        Planet(Ship);
        Load(6);
        Assert.True(Get<SpriteRenderer>("Box1").enabled);
        Assert.StartsWith("ground", Get<SpriteRenderer>("ground").sprite.name);
        Seconds(20);
        Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
    }

    [Fact]
    public void PlanetTutorialWalksAndCompletes()
    {
        // NewGame 1 starts the planet tutorial; the ship button stays disabled until bcomplete,
        // which also sets NewGame 0.
        PlayerPrefs.SetInt("NewGame", 1);
        Planet();
        Assert.Equal(1, tutorial.id);
        Run("tap");
        Run("tap");
        Assert.False(Get<Tutorial2>("Tutorial").bship.enabled);
        Run("tap");
        Run("tap");
        Run("click CreateRbb");
        Run("click CraftRbb");
        Run("tap");
        Run("click bcomplete");
        Assert.True(Get<Tutorial2>("Tutorial").bship.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("NewGame"));
    }

    [Fact]
    public void RobotIsSentFindsAndComesHomeToRecharge()
    {
        OnPlanet onplanet = Planet(p => { p.rlvl[0] = 1; p.rstate[0] = "ready"; p.rcharge[0] = 12; });
        Run("click Next");
        Seconds(3.5f);
        Run("toggle yes1 on");
        Run("click Next");
        Seconds(3.5f);
        Assert.Equal("inway", onplanet.planetxml.rstate[0]);
        PlanetXML p = onplanet.planetxml;
        float[] hold = new float[3];
        // The robot, sent out ready with charge 12, is stepped at most 40 times until ready again,
        // its haul recorded while not charging; coming home empties its fields and adds the haul
        // to 1000 metal, 40 organic and 200 fuel.
        for (int hour = 0; hour < 40 && p.rstate[0] != "ready"; hour++)
        {
            if (p.rstate[0] != "charge") hold = new[] { p.addmetal[0], p.addorganic[0], p.addfuel[0] };
            Run("click Next");
            Seconds(3.5f);
        }
        Assert.Equal("ready", p.rstate[0]);
        Assert.Equal(12, p.rcharge[0]);
        Assert.Equal(0f, p.addmetal[0] + p.addorganic[0] + p.addfuel[0]);
        Assert.True(hold[0] + hold[1] + hold[2] > 0);
        Assert.Equal(new[] { 1000 + hold[0], 40 + hold[1], 200 + hold[2] }, new[] { onplanet.metal, onplanet.organic, onplanet.fuel });
    }

    [Fact]
    public void DismantlingRefundsAndSaves()
    {
        Planet();
        // The refund shows at once, metal 1075 from 1000, and is saved: organic reloads as 65 from
        // 40, and Ponica0 stays gone.
        Run("click DisasPonica0");
        Seconds(1.2f);
        Assert.Null(GameObject.Find("Ponica0"));
        Assert.Contains("1075", Text("metaltext"));
        Load(2);
        Assert.Equal(65f, Get<OnPlanet>("Main Camera").organic);
        Assert.Null(GameObject.Find("Ponica0"));
    }

    [Fact]
    public void ExchangeTradesAndIgnoresAnEmptyAmount()
    {
        OnPlanet onplanet = Planet();
        Run("click MakeChangeFuel");
        Assert.Equal(200f, onplanet.fuel);
        Run("click PlusFuel10");
        Run("click PlusFuel10");
        Run("click MinusFuel10");
        // With no amount the trade did nothing; two steps up and one down leave 10 fuel, worth 4
        // energy, and organic is cleared, so only fuel trades: 200 to 190, energy to 504, and this
        // is saved.
        Assert.Equal("4", Text("energy1"));
        Run("click AllinOrganic");
        Assert.Equal("16", Text("fuel2"));
        Run("click ZeroOrganic");
        Assert.Equal("0", Text("fuel2"));
        Run("click MakeChangeFuel");
        Assert.Equal(190f, onplanet.fuel);
        Assert.Equal(504f, onplanet.energy);
        Load(2);
        Assert.Equal(504f, Get<OnPlanet>("Main Camera").energy);
    }

    [Fact]
    public void ScienceShowsTheLearnLevels()
    {
        Planet(p => { p.learn1 = 2.5f; p.learn2 = 12f; });
        Run("click Learn");
        // learn1 2.5 shows level 2 at 50 %, learn2 12 shows 100 %.
        Assert.Equal("等级: 2", Text("level1"));
        Assert.Equal("50 %", Text("percent1"));
        Assert.Equal("100 %", Text("percent2"));
    }

    [Fact]
    public void ShipIsBuiltHourByHourUntilCompleteOrOutOfMetal()
    {
        OnPlanet onplanet = Planet(Ship);
        Assert.Equal("shipbaseprj", Get<SpriteRenderer>("ship").sprite.name);
        // A 200-metal ship built from 1000 metal finishes within 4.5 seconds, leaving 800 and
        // clearing the player's action.
        Run("click Build");
        Seconds(4.5f);
        Assert.Equal(200, onplanet.planetxml.shipmetal);
        Assert.True(onplanet.planetxml.shipcomplete);
        Assert.Equal("", Get<PlayerMoves>("Player").actionname);
        Assert.Equal(800f, onplanet.metal);
        // With 60 metal for a 5000-metal ship, building stops once 60 is used and clears the
        // action though unfinished.
        onplanet = Planet(p => { Ship(p); p.shiptotalmetal = 5000; p.shipmetal = 0; p.shipcomplete = false; p.metal = 60; });
        Run("click Build");
        Seconds(3.5f);
        Assert.Equal(60, onplanet.planetxml.shipmetal);
        Assert.Equal("", Get<PlayerMoves>("Player").actionname);
    }
}
