using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh on the menu, with no progress; the engine's state is global.
/// What the stand-ins print is kept in Output.
/// </summary>
public abstract class Session
{
    protected readonly StringWriter Output = new StringWriter();

    protected Session()
    {
        Console.SetOut(Output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        PromoManager.PromoShown = true;
        Advertisement.Outcome = ShowResult.Finished;
        CrossPlatformInputManager.SetButtonUp("Fire");
        Host.Start();
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    protected static GameObject Object(string name) => Engine.All.First(o => o.name == name);

    protected static T Get<T>(string name) => Object(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static bool OnScreen(string name) => Engine.All.Any(o => o.name == name && o.activeInHierarchy);

    protected static bool CanTap(string name) => Get<Button>(name).interactable;

    /// <summary>
    /// From the menu into Level_1, past the shop.
    /// </summary>
    protected void StartRound()
    {
        Do("tap Play", "tap Level_1");
        Assert.Equal("Level_1", Engine.Scene);
        Do("tap CloseShop");
    }

    /// <summary>
    /// Shoots both bots with the Mp5 as they come.
    /// </summary>
    protected void WinRound()
    {
        PlayerData.SetWeapon(WeaponType.Mp5);
        StartRound();
        Do("tap Mp5Button", "turn Bot(Clone)", "hold Fire", "wait 1", "wait 2", "turn Bot(Clone)", "wait 1", "release Fire");
    }
}
