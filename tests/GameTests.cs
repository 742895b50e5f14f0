using System;
using System.IO;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Restores the previous writer in finally even when the action throws, and returns only what
    /// was written while the action ran.
    /// </summary>
    static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try { action(); } finally { Console.SetOut(old); }
        return captured.ToString();
    }

    [Fact]
    public void FirstStartAsksTheLanguageAndConfirmSetsIt()
    {
        Load(0);
        // On a first start no language is saved, so the language canvas shows and the main menu
        // stays hidden until one is confirmed.
        Assert.True(Get<Canvas>("langcanv").enabled);
        Assert.False(Get<Canvas>("maincanv").enabled);
        Run("toggle eng on");
        Run("click ConfirmLang");
        Assert.True(Get<Canvas>("maincanv").enabled);
        Assert.Equal("EN", PlayerPrefs.GetString("Lang"));
        Assert.Equal("帮助", Text("helptitle"));
        Run("toggle eng off");
        Run("toggle rus on");
        Run("click SettingsYes");
        Assert.Equal("RU", PlayerPrefs.GetString("Lang"));
        Assert.Equal("ПОМОЩЬ", Text("helptitle"));
    }

    [Fact]
    public void SoundSettingsSetPrefsAndMixerAndNoRestores()
    {
        Load(0);
        MainMenu menu = Get<MainMenu>("Menu");
        Run("click SettingsOpen");
        // Sound off takes effect only on SettingsYes: the pref becomes 0 and the mixer's soundsVol
        // drops to -80.
        Run("toggle stoggle off");
        Run("click SettingsYes");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        menu.spacemixer.GetFloat("soundsVol", out float volume);
        Assert.Equal(-80f, volume);
        Run("click SettingsOpen");
        Run("toggle mtoggle off");
        // SettingsNo throws away the unconfirmed change, so the toggle is back on and Music stays
        // 1.
        Run("click SettingsNo");
        Assert.True(menu.mtoggle.isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void ClearDataWritesANewPlanetAndDropsTheSystem()
    {
        Load(1);
        Load(0);
        Run("click ClearData");
        Run("click ClearDataNo");
        Assert.True(File.Exists(data + "/Space.rs"));
        Run("click ClearData");
        // Loading the map first wrote Space.rs; cancelling keeps it, and only the confirmed clear
        // deletes it, keeping the language and removing the NewGame key.
        Run("click ClearDataYes");
        Assert.False(File.Exists(data + "/Space.rs"));
        Assert.Equal("EN", PlayerPrefs.GetString("Lang"));
        Assert.False(PlayerPrefs.HasKey("NewGame"));
        File.Delete(data + "/PlayerPrefs.txt");
        // With the prefs file deleted as well, the menu still reads a planet with 1000 metal and
        // 40 organic.
        Load(0);
        Assert.Equal(1000f, Get<MainMenu>("Menu").planetxml.metal);
        Assert.Equal(40f, Get<MainMenu>("Menu").planetxml.organic);
    }

    [Fact]
    public void PlayGoesToTheStoryOrContinuesOnThePlanet()
    {
        Load(0);
        Run("click Play");
        Assert.True(Get<Canvas>("loadingcanv").enabled);
        Seconds(1);
        Assert.Equal(0, Engine.CurrentScene);
        // Four seconds in all reach the story, scene 4, while nothing is saved; after a map visit
        // and NewGame 0, Play continues on the planet, scene 2.
        Seconds(3);
        Assert.Equal(4, Engine.CurrentScene);
        Load(1);
        PlayerPrefs.SetInt("NewGame", 0);
        Load(0);
        Run("click Play");
        Seconds(4);
        Assert.Equal(2, Engine.CurrentScene);
    }

    [Fact]
    public void PanelsOpenAndCloseAndLinksOpen()
    {
        // NewGame 0 makes the menu ask for feedback on load; accepting opens a store link and sets
        // Feedback 1.
        PlayerPrefs.SetInt("NewGame", 0);
        Load(0);
        Assert.True(Get<Canvas>("feedcanv").enabled);
        Assert.Contains("OpenURL: market://details", Output(() => Run("click FeedbackYes")));
        Assert.Equal(1, PlayerPrefs.GetInt("Feedback"));
        foreach (string panel in new[] { "Help", "Info", "Shop" })
        {
            Run("click " + panel + "Open");
            Assert.False(Get<Canvas>("maincanv").enabled);
            Run("click " + panel + "Close");
            Assert.True(Get<Canvas>("maincanv").enabled);
        }
        Assert.Contains("OpenURL: market://search", Output(() => Run("click MoreGames")));
        Assert.Contains("OpenURL: https://vk.com", Output(() => Run("click VK")));
    }

    [Fact]
    public void AchievementsAreReportedButNotMarkedSentWhenSignedOut()
    {
        Load(0);
        MainMenu menu = Get<MainMenu>("Menu");
        Run("click ClearDataYes");
        menu.planetxml.ach1complete = true;
        menu.planetxml.newrecord = true;
        menu.planetxml.highscore = 50;
        menu.SaveXML();
        // Reloading reports the achievement and the score of 50, but while signed out ach1sent
        // stays false and newrecord stays true.
        string said = Output(() => Load(0));
        Assert.Contains("ACHIEVEMENT_1_ID", said);
        Assert.Contains("score 50", said);
        menu = Get<MainMenu>("Menu");
        Assert.False(menu.planetxml.ach1sent);
        Assert.True(menu.planetxml.newrecord);
        Assert.Contains("would open the achievements", Output(() => Run("click Achivs")));
    }

    [Fact]
    public void EveryPurchaseAnswersUnpaid()
    {
        Load(0);
        Run("frames 1");
        foreach (string buy in new[] { "BuyNoAds", "BuyDonate1", "BuyDonate2", "BuyDonate3" })
            Assert.Contains("failed, not paid", Output(() => Run("click " + buy)));
    }

    [Fact]
    public void BackgroundIsPickedAndMoves()
    {
        Load(0);
        SpriteRenderer planet = Get<SpriteRenderer>("Planet1");
        Assert.InRange(planet.color.r, 0.501f, 0.999f);
        Assert.Equal(0.5f, Get<Transform>("Shadow1").localScale.x);
        Vector3 start = planet.transform.position;
        Vector3 drift = Get<Transform>("Bigstar").position;
        Seconds(1);
        Assert.NotEqual(start, planet.transform.position);
        // The planet has moved yet is still 3 units from the Sun, compared to three decimal
        // places.
        Assert.Equal(3f, Vector3.Distance(planet.transform.position, Get<Transform>("Sun").position), 3);
        Assert.NotEqual(drift, Get<Transform>("Bigstar").position);
        Assert.NotEqual(0f, Get<SpriteRenderer>("Nebula").material.GetTextureOffset("_MainTex").y);
        // Any text containing a frame time such as 16 ms (60 fps) passes.
        Assert.Matches(@"ms \(\d+ fps\)", Text("counter"));
    }
}

public class StoryTests : Play
{
    [Fact]
    public void StoryTypesTapsAndEndsOnTheMap()
    {
        Load(4);
        // After ten frames the text is only partly typed and Next is disabled; a tap finishes it
        // at once, adding over 20 characters.
        Run("frames 10");
        string part = Text("storytext");
        Assert.False(Get<Button>("Next").enabled);
        Run("tap");
        Run("frames 2");
        Assert.True(Text("storytext").Length > part.Length + 20);
        // Five screens each take Next, four seconds of typing and a tap; the sixth Next saves
        // Scene 1, and the loading scene opens the map four seconds later.
        for (int screen = 0; screen < 5; screen++)
        {
            Run("click Next");
            Seconds(4);
            Run("tap");
            Run("frames 2");
        }
        Run("click Next");
        Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
        Seconds(4);
        Assert.Equal(1, Engine.CurrentScene);
    }
}
