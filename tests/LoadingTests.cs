/*
 * Checks that scene 3 fills its loading bar over a few seconds, then opens the scene number stored
 * under the Scene pref.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : Play
{
    [Fact]
    public void LoadsTheSceneThatSceneNamesAfterTheBarFills()
    {
        PlayerPrefs.SetInt("Scene", 4);
        Load(3);
        Seconds(1);
        Assert.Equal(3, Engine.CurrentScene);
        Assert.InRange(Get<UILoadingBar>("lbar").FillAmount, 0.2f, 0.5f);
        Seconds(3);
        Assert.Equal(4, Engine.CurrentScene);
    }
}
