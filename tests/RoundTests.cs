/*
 * Drives the game with Session's scripted taps, waits, turns and Fire holds, from the menu into
 * Level_1, and checks each round rule through on-screen texts, component state and the captured
 * console Output. Tests that need a starting state set PlayerData before StartRound or WinRound.
 * Waits add up within a test, so each assert reads the state at the total time passed since the
 * shop closed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class RoundTests : Session
{
    [Fact]
    public void ShopFreezesTimeAndClosingItStartsTheFight()
    {
        // StartRound isn't used here, so the state can be checked while the shop is still open.
        Do("tap Play", "tap Level_1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(OnScreen("ShopPanel"));
        Assert.False(OnScreen("GamePanel"));
        Assert.True(OnScreen("Hint"));

        Do("tap CloseShop");
        Assert.Equal(1, Time.timeScale);
        Assert.False(OnScreen("Hint"));
        Assert.Equal("1", Text("Round"));
        Assert.Equal("100", Text("Health"));
        Assert.Equal("0", Text("Armor"));
        // Round 1 has two bots, which is why WinRound has to turn and shoot twice.
        Assert.Equal("2", Text("Enemies"));
        Assert.False(CanTap("KnifeButton"));
        Assert.True(SoundManager.Instance.MusicSource.isPlaying);
        Assert.Equal("GameMusic", SoundManager.Instance.MusicSource.clip.name);
    }

    [Fact]
    public void WeaponButtonsChooseOwnedWeapons()
    {
        // Only the Mp5 is owned, so the Deagle button stays hidden while the knife stays held
        // until a weapon is chosen.
        PlayerData.SetWeapon(WeaponType.Mp5);
        StartRound();
        Assert.False(OnScreen("DeagleButton"));
        Assert.True(Object("Knife").activeSelf);

        Do("tap Mp5Button");
        Assert.True(OnScreen("Mp5"));
        Assert.False(Object("Knife").activeSelf);
        Assert.Equal("150", Text("Bullets"));
        Assert.False(CanTap("Mp5Button"));
        Assert.True(CanTap("KnifeButton"));
    }

    [Fact]
    public void BotsChaseAndStrikeArmorFirst()
    {
        // With 10 armor, the first strike must land on armor and leave health at 100.
        PlayerData.RemainArmor = 10;
        StartRound();
        var bot = Object("Bot(Clone)").transform;
        // Distance is measured from the world origin.
        float before = Vector3.Distance(bot.position, default(Vector3));
        Do("wait 1");
        // The bot must close more than 3 units in the first second.
        Assert.True(Vector3.Distance(bot.position, default(Vector3)) < before - 3);

        // At 3.2 s the bot has struck, and its 10 armor is used up while health still reads 100.
        Do("wait 2.2");
        Assert.Equal("Hit", bot.GetComponent<Animator>().LastTrigger);
        Assert.Equal("100", Text("Health"));
        Assert.Equal("0", Text("Armor"));
        Do("wait 1");
        // At 4.2 s health reads 65, which is 35 lower.
        Assert.Equal("65", Text("Health"));
    }

    [Fact]
    public void ShotsSpendAmmoDamageAndKill()
    {
        PlayerData.SetWeapon(WeaponType.Mp5);
        StartRound();
        var bot = Object("Bot(Clone)");
        Do("tap Mp5Button", "turn Bot(Clone)", "hold Fire", "wait 0.1");
        Assert.Equal("149", Text("Bullets"));
        // The first Slider under the bot must read 15/35, about 0.429, to three decimal places.
        Assert.Equal(15 / 35.0, bot.transform.GetComponentsInChildren<Slider>()[0].value, 3);

        // By 0.6 s of holding Fire, the bot is dead and the enemy count falls from 2 to 1.
        Do("wait 0.5");
        Assert.Equal("1", Text("Enemies"));
        Assert.Equal("Die", bot.GetComponent<Animator>().LastTrigger);
        Do("release Fire", "wait 2");
        // Unity's bool conversion is false for a destroyed object, so the bot is gone within 2 s
        // of the release.
        Assert.False(bot);
        // Two bullets are spent in all, one more than at 0.1 s.
        Assert.Equal("148", Text("Bullets"));
    }

    [Fact]
    public void WinKeepsProgressAndDoublesTheScoreWhenWatched()
    {
        PlayerData.Round = 2;
        PlayerData.RemainHealth = 80;
        PlayerData.RemainArmor = 5;
        // The win must keep the health and armor that were set, and move the round from 2 to 3.
        WinRound();
        Assert.Contains("analytics: Round finished; Number=2; Win=True", Output.ToString());
        Assert.Equal(3, PlayerData.Round);
        Assert.Equal(80, PlayerData.RemainHealth);
        Assert.Equal(5, PlayerData.RemainArmor);

        Do("wait 2");
        Assert.Equal("200 points", Text("Points"));
        Assert.Equal("400 points", Text("DoublePoints"));
        // Session makes the ad finish, so watching it doubles the 200 points to 400 and grants a
        // case, with no interstitial.
        Do("tap WatchDouble");
        Assert.Equal(400, PlayerData.Score);
        Assert.Equal(1, PlayerData.CaseCount);
        Assert.True(OnScreen("NewCasePanel"));
        Assert.DoesNotContain("interstitial shown", Output.ToString());

        Do("tap TakeCase", "wait 2.1");
        Assert.Equal("3", Text("EndLevel"));
        Do("wait 1.5");
        Assert.Equal("400", Text("EndScore"));
        Do("tap EndMenu");
        Assert.Equal("Menu", Engine.Scene);
        Assert.Equal("400", Text("StatsScore"));
        Assert.Equal("2", Text("StatsKills"));
        // Going back to the menu shows the stats once and then clears the flag.
        Assert.False(PlayerData.ShowStats);
    }

    [Fact]
    public void ClosingTheDoubledScoreOfferAfterAWinShowsAnInterstitial()
    {
        WinRound();
        // Closing the offer keeps the score at 200 and shows an interstitial instead.
        Do("wait 2", "tap CloseDouble");
        Assert.Equal(200, PlayerData.Score);
        Assert.Contains("interstitial shown", Output.ToString());
    }

    [Fact]
    public void LossStopsTheBotsAndResetsProgress()
    {
        PlayerData.Round = 3;
        PlayerData.RemainHealth = 30;
        PlayerData.RemainArmor = 0;
        // With 30 health and no armor, the player dies within 3.5 s, and progress goes back to
        // round 1 with full health.
        StartRound();
        Do("wait 3.5");
        Assert.Equal(1, PlayerData.Round);
        Assert.Equal(100, PlayerData.RemainHealth);
        // The last bot spawned is checked so that the bot that struck isn't the one measured.
        var second = Engine.All.Last(o => o.name == "Bot(Clone)").transform;
        var stoppedAt = second.position;
        Do("wait 1");
        // After the loss, the bot stays on the same z and its animator is off.
        Assert.Equal(stoppedAt.z, second.position.z);
        Assert.False(second.GetComponent<Animator>().enabled);

        Do("wait 1", "tap CloseDouble");
        Assert.Equal("Terrorists win", Text("Result"));
        // A loss shows no interstitial when the offer is closed.
        Assert.DoesNotContain("interstitial shown", Output.ToString());
    }

    [Fact]
    public void PauseStopsTimeAndAudio()
    {
        StartRound();
        Do("tap Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(SoundManager.Instance.MusicSource.isPlaying);
        Assert.Contains("interstitial shown", Output.ToString());
        Do("tap Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(SoundManager.Instance.MusicSource.isPlaying);
    }

    [Fact]
    public void SensitivitySliderReachesTheTouchPad()
    {
        StartRound();
        Do("tap Pause", "tap Settings", "slide Sensitivity 8");
        Assert.Equal(8, PlayerData.ControlsSense);
        // Sensitivity 8 must reach the touch pad as 1.6, which is 8 × 0.2.
        Assert.Equal(1.6, Get<TouchPad>("TouchPad").Xsensitivity, 3);
    }

    [Fact]
    public void DropChoseWeaponAndEnemyAttackDoWhatTheySay()
    {
        StartRound();
        var bot = Object("Bot(Clone)");
        var drop = bot.GetComponent<DropItem>();
        for (int i = 0; i < 40; i++)
            drop.Drop();
        // Forty drops must spawn at least one ammo box but not forty.
        Assert.InRange(Engine.All.Count(o => o.name == "AmmoBox(Clone)"), 1, 39);

        var chose = Get<ButtonChoseWeapon>("Player");
        // Re-selecting the held weapon with true puts it under HandBone and shows its selection
        // mark.
        chose.SetWeapon(chose.weapon, true);
        Assert.Same(Object("HandBone").transform, chose.weapon.transform.parent);
        Assert.True(chose.weaponSelect.activeSelf);

        bot.GetComponent<ChangeWeapon>().DisableWeapons();
        // After the bot's weapons are turned off, it must still strike within 5 s, and health must
        // still read 100.
        Do("wait 3", "wait 2");
        Assert.Equal("Hit", bot.GetComponent<Animator>().LastTrigger);
        Assert.Equal("100", Text("Health"));
    }
}
