// The jobs of the game, driven through the example's host and scenes as a player would. The engine state is
// static, so the tests of this one class run one at a time.
using System;
using System.IO;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        UnityPlayer.currentActivity.skip = 0;
        Game.Start();
    }

    string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands) Game.Run(command);
        return output.ToString()[from..];
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static UIMANAGER UI => UIMANAGER.inst;

    [Fact]
    public void PlayOnTheFirstLaunchStoresLevel1AndLoadsIt()
    {
        Assert.Contains("(showInterAd)", Run("tap PlayBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL"));
        Assert.Equal(1, Scene);
        Assert.Equal("关卡 1", UI.levelno.text);
    }
}
