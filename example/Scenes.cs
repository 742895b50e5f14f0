// The scenes of the game, built as their scene files would be: each scene's objects, its scripts,
// the links between them and the buttons' handlers. Engine.Fill gives every other field a fresh
// object named after the field.
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Program loads index 0 first, so the menu is the scene a run starts in.
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Map);
        Engine.RegisterScene(2, Planet);
        // The loading scene only needs its Loading script; Fill gives it a fresh loading bar.
        Engine.RegisterScene(3, () => Engine.Fill(new GameObject("Loading").AddComponent<Loading>()));
        Engine.RegisterScene(4, Story);
        // Scenes 5 and 6 share Launch and differ only in the script type and the ship's starting
        // height.
        Engine.RegisterScene(5, () => Launch(new GameObject("Ship").AddComponent<ShipStart>(), -1.57f));
        Engine.RegisterScene(6, () => Launch(new GameObject("Ship").AddComponent<ShipLanding>(), 9f));
    }

    /// <summary>
    /// Each component gets its own new GameObject named as given.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

    /// <summary>
    /// Fills the component's empty fields and hands it back, so it can be created, filled and
    /// stored in one expression.
    /// </summary>
    static T Filled<T>(T part) where T : Component { Engine.Fill(part); return part; }

    /// <summary>
    /// Names are numbered from 1: Many&lt;SpriteRenderer&gt;("Planet", 5) makes Planet1 to Planet5.
    /// A count of 0 gives an empty array.
    /// </summary>
    static T[] Many<T>(string name, int count) where T : Component, new()
    {
        T[] parts = new T[count];
        for (int i = 0; i < count; i++) parts[i] = Add<T>(name + (i + 1));
        return parts;
    }

    static Button Btn(string name, UnityAction action)
    {
        Button button = Add<Button>(name);
        // Each button gets a child Text object named after it with "Text" added, as a label object
        // under the button.
        new GameObject(name + "Text").AddComponent<Text>().transform.parent = button.transform;
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>A button for each handler, named after it; an argument, where given, follows a colon.</summary>
    static void Buttons(Component target, params string[] handlers)
    {
        // Each entry names a public method of the target, optionally with one argument after a
        // colon.
        foreach (string handler in handlers)
        {
            string[] parts = handler.Split(':');
            var method = target.GetType().GetMethod(parts[0]);
            // The argument becomes an int when the parameter is an int and stays a string
            // otherwise: "PlusFuel:10" calls PlusFuel(10) from a button named "PlusFuel10", and
            // "Allin:Fuel" calls Allin("Fuel") from "AllinFuel". The same args array is reused on
            // every click.
            object[] args = parts.Length == 1 ? null : new object[] { method.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(parts[1]) : parts[1] };
            // The lambda captures the method and args of this iteration, so each button keeps its
            // own handler.
            Btn(parts[0] + (parts.Length == 1 ? "" : parts[1]), () => method.Invoke(target, args));
        }
    }

    static void Hide(params Canvas[] canvases) { foreach (Canvas c in canvases) c.enabled = false; }

    static void Menu()
    {
        // The music object goes through Engine.Prefab before its components are added; MainMenu
        // receives its AudioSource as musicprefab.
        GameObject music = Engine.Prefab(new GameObject("Music"));
        music.AddComponent<AudioSource>().loop = true;
        music.AddComponent<GoogleAnalyticsV4>();
        GameObject main = new GameObject("Menu");
        MainMenu menu = main.AddComponent<MainMenu>();
        TranslateMM translate = main.AddComponent<TranslateMM>();
        Purchaser shop = main.AddComponent<Purchaser>();
        // Set before Engine.Fill, which fills only the fields still empty, so the prefab's
        // AudioSource stays.
        menu.musicprefab = music.GetComponent<AudioSource>();
        Engine.Fill(menu);
        // These links must come after Fill(menu), which creates the canvas, toggles and click
        // sound that TranslateMM shares with MainMenu; Fill(translate) then fills its remaining
        // fields.
        translate.uicanv = menu.maincanv;
        translate.rucheck = menu.rus;
        translate.encheck = menu.eng;
        translate.click = menu.click;
        Engine.Fill(translate);
        menu.eng.isOn = false;
        // Every panel starts hidden, so only the main menu canvas shows until a button opens one.
        Hide(menu.settingcanv, menu.loadingcanv, menu.helpcanv, menu.infocanv, menu.shopcanv, menu.clearcanv, menu.feedcanv, translate.langcanv);
        // Each name becomes a button of the same name, so "click Play" runs MainMenu.Play.
        Buttons(menu, "Play", "SettingsOpen", "SettingsYes", "SettingsNo", "ClearData", "ClearDataYes", "ClearDataNo", "Achivs", "Records",
            "HelpOpen", "HelpClose", "InfoOpen", "InfoClose", "ShopOpen", "ShopClose", "Feedback", "MoreGames", "VK", "Exit",
            "FeedbackYes", "FeedbackNotNow", "FeedbackNever");
        Buttons(translate, "ConfirmLang");
        Buttons(shop, "BuyNoAds", "BuyDonate1", "BuyDonate2", "BuyDonate3");

        MainPlanets planets = Add<MainPlanets>("Background");
        // Sprites come from Resources under numbered names: Sprites("planet", 5) loads planet1 to
        // planet5.
        planets.nebulas = Sprites("nebula", 3);
        planets.suns = Sprites("sun", 3);
        planets.stars = Sprites("stars", 3);
        planets.bigstars = Sprites("bigstars", 3);
        planets.planets = Sprites("planet", 5);
        planets.shadows = Sprites("shadow", 2);
        foreach (Sprite shadow in planets.shadows) shadow.bounds.size = new Vector3(2, 2, 0);
        // The sprite arrays are set before Fill so Fill leaves them; the planet, sun and shadow
        // renderers it creates are then placed and animated below.
        Engine.Fill(planets);
        planets.Planet1.transform.position = new Vector3(3, 0, 0);
        planets.Planet2.transform.position = new Vector3(0, 5, 0);
        // Planet1 orbits the Sun with Shadow1 moving along with it, while Planet2 gets a 3D orbit
        // around the same Sun.
        Orbit2D orbit = planets.Planet1.gameObject.AddComponent<Orbit2D>();
        orbit.pivotObject = planets.Sun.transform;
        orbit.shadow = planets.Shadow1.transform;
        orbit.direction1 = new GameObject("Direction1").transform;
        orbit.speed = 10f;
        Orbit3D orbit3 = planets.Planet2.gameObject.AddComponent<Orbit3D>();
        orbit3.pivotObject = planets.Sun.transform;
        orbit3.direction1 = new GameObject("Direction2").transform;
        ParralaxItem drift = planets.Bigstar.gameObject.AddComponent<ParralaxItem>();
        drift.minDirection = new Vector3(-0.1f, -0.1f, 0);
        drift.maxDirection = new Vector3(0.1f, 0.1f, 0);
        drift.rotationAxis = Vector3.forward;
        drift.rotationSpeed = 5f;
        LoopingSprite loop = planets.Nebula.gameObject.AddComponent<LoopingSprite>();
        loop.renderer = planets.Nebula;
        loop.scrollSpeed = new Vector2(0.01f, 0.02f);
        planets.Shadow2.gameObject.AddComponent<NotRotate>();
        Filled(Add<FPS>("FPS"));
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Resources.Load gives null for a name that has no resource, leaving that array slot null.
        for (int i = 0; i < count; i++) sprites[i] = Resources.Load<Sprite>(name + (i + 1));
        return sprites;
    }

    static void Map()
    {
        // Created first because SpaceMap takes it as its locale before being filled.
        TranslateMap translate = Filled(Add<TranslateMap>("Translate"));
        GameObject map = new GameObject("Map");
        XmlScript xml = map.AddComponent<XmlScript>();
        SpaceMap space = map.AddComponent<SpaceMap>();
        Tutorial1 tutorial1 = map.AddComponent<Tutorial1>();
        space.locale = translate;
        // Five planet renderers are set before Fill; their count sets the number of planets a new
        // system gets in SpaceMap.NewSystem.
        space.planets = Many<SpriteRenderer>("Planet", 5);
        Engine.Fill(space);
        Canvas cargo = Add<Canvas>("cargocanv");
        // Tutorial1 is linked to this scene's cargo canvas and SpaceMap's info canvas before Fill
        // creates its other fields.
        tutorial1.uicanv = cargo.gameObject;
        tutorial1.pinfocanv = space.pinfo.gameObject;
        Engine.Fill(tutorial1);
        Hide(cargo, space.pinfo);
        // The tutorial's darkening and text overlays start inactive on both panels.
        foreach (GameObject overlay in new[] { tutorial1.uidark, tutorial1.uitext, tutorial1.pinfodark, tutorial1.pinfotext }) overlay.SetActive(false);
        tutorial.Stop();
        // The tutorial object is pointed at the cargo canvas and Tutorial1's dark background and
        // text.
        tutorial.tmObject = new TutorialObject { UICanvas = tutorial1.uicanv, darkBackgroundUI = tutorial1.uidark, textUI = tutorial1.uitext };
        Btn("Cargo", () =>
        {
            cargo.enabled = true;
            if (tutorial.id >= 0 && frame.id == 1) frame.Next(); // the tutorial frame waits for this button
        });
        Btn("CloseCargo", () => cargo.enabled = false);
        Btn("Detect", space.DetectMy);
        Btn("CloseInfo", () => space.pinfo.enabled = false);
        // Each resource gets a Plus and a Minus object, such as "OrganicPlus", linked to the map.
        foreach (string resource in new[] { "Organic", "Metal", "Fuel", "O2", "Energy" })
        {
            Add<PlusMinus>(resource + "Plus").spacemap = space;
            Add<PlusMinus>(resource + "Minus").spacemap = space;
        }
        for (int i = 0; i < space.planets.Length; i++)
        {
            // The copy gives each lambda its own index; capturing the loop variable itself would
            // make every button use its final value, 5.
            int planet = i;
            Btn("Flight" + i, () => xml.Flight(planet));
        }
    }

    static void Planet()
    {
        // OnPlanet must sit on an object named "Main Camera" because PlayerMoves.Start finds it by
        // that name, and the pilot needs the "Player" tag because OnPlanet.Start finds it by tag.
        OnPlanet onplanet = Add<OnPlanet>("Main Camera");
        PlayerMoves player = Add<PlayerMoves>("Player");
        player.tag = "Player";
        TranslatePlanet translate = Filled(Add<TranslatePlanet>("Translate"));
        onplanet.locale = translate;
        Tutorial2 tutorial2 = Filled(Add<Tutorial2>("Tutorial"));
        onplanet.tutorial2 = tutorial2;
        tutorial.Stop();
        tutorial.tmObject = new TutorialObject { UICanvas = tutorial2.canv, darkBackgroundUI = tutorial2.dark, textUI = tutorial2.text };
        // The complete button is wired to CompleteTutorial but starts inactive.
        tutorial2.bcomplete.onClick.AddListener(tutorial2.CompleteTutorial);
        tutorial2.bcomplete.gameObject.SetActive(false);
        Btn("CreateRbb", tutorial2.CreateRbb);
        Btn("CraftRbb", () =>
        {
            if (tutorial.id >= 0 && frame.id == 4) frame.Next(); // the tutorial frame waits for the craft panel's button
        });

        Ship ship = Add<Ship>("Ship");
        ship.engines = Many<SpriteRenderer>("Engine", 4);
        ship.boxes = Many<SpriteRenderer>("Box", 4);
        ship.tanks = Many<SpriteRenderer>("Tank", 2);
        Engine.Fill(ship);
        // Every ship part starts hidden, through the Hide overload for renderer arrays.
        Hide(ship.engines, ship.boxes, ship.tanks, new[] { ship.hyper });
        // Linked before Fill(onplanet) so Fill keeps this ship.
        onplanet.ship = ship;
        Engine.Fill(onplanet);
        // Starting the "Ship" action makes each game hour call ship.NextHour, because
        // OnPlanet.NextHour checks the pilot's action name.
        Btn("Build", () => player.StartAction("Ship"));

        ManualLoot loot = Add<ManualLoot>("Robots");
        loot.onplanet = onplanet;
        Engine.Fill(loot);
        // The three loot toggles start off and the block object inactive.
        foreach (Toggle yes in new[] { loot.yes1, loot.yes2, loot.yes3 }) yes.isOn = false;
        loot.block.SetActive(false);
        Buttons(loot, "Next");

        Exchange exchange = Add<Exchange>("Exchange");
        exchange.onplanet = onplanet;
        Engine.Fill(exchange);
        foreach (Text amount in new[] { exchange.fuel1, exchange.energy1, exchange.organic2, exchange.fuel2, exchange.o23, exchange.fuel3 }) amount.text = "0";
        // Each amount button passes 10 to its handler; the other buttons pass the resource name.
        Buttons(exchange, "PlusFuel:10", "MinusFuel:10", "PlusOrganic:10", "MinusOrganic:10", "PlusO2:10", "MinusO2:10",
            "Allin:Fuel", "Allin:Organic", "Allin:O2", "Zero:Fuel", "Zero:Organic", "Zero:O2", "MakeChange:Fuel", "MakeChange:Organic", "MakeChange:O2");

        Science science = Add<Science>("Science");
        science.onplanet = onplanet;
        science.trplanet = translate;
        Engine.Fill(science);
        science.learncanv.enabled = false;
        Btn("Learn", () => science.learncanv.enabled = true);

        // Without a planet save no buildings are placed.
        PlanetXML planet = SavedPlanet();
        if (planet == null) return;
        for (int i = 0; i < 3; i++)
        {
            // Three robot block and hydroponics slots and five solar slots match the array sizes
            // in PlanetXML; a robot block's level is its rlvl plus its dlvl.
            if (planet.rbbcomplete[i]) Building("Roboblock", i, planet.rlvl[i] + planet.dlvl[i]);
            if (planet.ponicacomplete[i]) Building("Ponica", i, planet.ponicalvl[i]);
        }
        for (int i = 0; i < 5; i++)
            if (planet.solarcomplete[i]) Building("Solar", i, planet.solarlvl[i]);
        // The single stations always use id 0.
        if (planet.o2stcomplete) Building("O2station", 0, planet.o2stlvl);
        if (planet.sstationcomplete) Building("Synthstation", 0, planet.sstationlvl);
    }

    /// <summary>The planet save, read by XmlScript, to place a building and its dismantle tile for each
    /// built slot.</summary>
    static PlanetXML SavedPlanet()
    {
        // Gives null when no save file exists in the data folder.
        if (!File.Exists(Application.dataPath + "/Planet.rs")) return null;
        GameObject reader = new GameObject("Saves");
        XmlScript xml = reader.AddComponent<XmlScript>();
        // The serializer is set before LoadParams2 reads the file; the reader object is destroyed
        // afterwards and only its planetxml is kept.
        xml.xml2 = new XmlSerializer(typeof(PlanetXML));
        xml.LoadParams2();
        Object.Destroy(reader);
        return xml.planetxml;
    }

    static void Building(string type, int id, int lvl)
    {
        // Names follow the slot: Building("Solar", 2, lvl) makes "Solar2", its tile "TileSolar2"
        // and a button "DisasSolar2" under the tile.
        Disas building = Add<Disas>(type + id);
        building.buildname = type;
        building.buildid = id;
        DisasTile tile = Add<DisasTile>("Tile" + type + id);
        tile.transform.parent = building.transform; // the tile goes with the building
        tile.type = type;
        tile.machineid = id;
        tile.lvl = lvl;
        // The button gets an empty listener here and is set as the tile's disasbutton before Fill.
        tile.disasbutton = Btn("Disas" + type + id, () => { });
        tile.disasbutton.transform.parent = tile.transform;
        Engine.Fill(tile);
    }

    static void Story()
    {
        StoryScript story = Add<StoryScript>("Story");
        // Set before Fill, so Fill keeps the button that opens the second story screen.
        story.nextbutton = Btn("Next", story.Screen2);
        Engine.Fill(story);
        // The temporary material starts fully transparent black.
        story.tempMaterial.SetColor("_Color", new Color(0, 0, 0, 0));
        story.shadow.AddComponent<SpriteRenderer>();
        // Both crack images start empty.
        story.crack1.fillAmount = story.crack2.fillAmount = 0f;
    }

    static void Launch(Component script, float height)
    {
        // ShipStart and ShipLanding are handled through dynamic because they share field names
        // without a shared type here, so a missing field fails only at run time.
        dynamic ship = script;
        ship.engines = Many<SpriteRenderer>("Engine", 4);
        ship.boxes = Many<SpriteRenderer>("Box", 4);
        ship.tanks = Many<SpriteRenderer>("Tank", 2);
        Engine.Fill(script);
        // The cast gives a SpriteRenderer[] so the call binds to the renderer-array Hide overload.
        Hide(ship.engines, ship.boxes, ship.tanks, new[] { (SpriteRenderer)ship.hyper });
        // Only the height differs between the two launch scenes; x and z stay at 0.
        ship.ship.position = new Vector3(0, height, 0);
    }

    /// <summary>The ship's parts start hidden in the scene files; the scripts show those the ship has.</summary>
    static void Hide(params SpriteRenderer[][] parts)
    {
        // All arrays are flattened, so every engine, box and tank and the hyperdrive are switched
        // off.
        foreach (SpriteRenderer part in parts.SelectMany(p => p)) part.enabled = false;
    }
}
