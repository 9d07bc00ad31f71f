/*
 * Checks fixed game rules: how experience maps to a level and the progress within it, how the end
 * panel fills its bar level by level, and which text table the LANG variable selects.
 */
using System;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Session
{
    [Fact]
    public void LevelAndProgressFollowExp()
    {
        PlayerData.Exp = 250;
        // 150 exp into level 2 at 0.75 progress means level 2 spans 200 exp.
        Assert.Equal(2, PlayerData.CurrentLevel);
        Assert.Equal(150, PlayerData.CurrentLevelExp);
        Assert.Equal(0.75f, PlayerData.CurrentLevelProgress);
        // A lower value is ignored, so experience never goes down.
        PlayerData.Exp = 100;
        Assert.Equal(250, PlayerData.Exp);
        // Exactly 300 starts level 3 with no progress.
        PlayerData.Exp = 300;
        Assert.Equal(3, PlayerData.CurrentLevel);
        Assert.Equal(0, PlayerData.CurrentLevelProgress);
    }

    /// <summary>
    /// At level 1 with 50 exp, 120 more fills 0.85 of the bar in one second: past full (level 2)
    /// by 0.8 s.
    /// </summary>
    [Fact]
    public void EndPanelCountsEachLevelAgainstItsOwnSize()
    {
        PlayerData.Exp = 50;
        StartRound();
        Get<EndPanel>("EndPanel").ShowEndPanel(false, 120);
        Assert.Equal("1", Text("EndLevel"));
        Do("wait 1.8");
        Assert.Equal("2", Text("EndLevel"));
        Assert.InRange(Get<Image>("Filler").fillAmount, 0.1f, 0.3f);
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        var lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            Assert.Equal("Играть", LocalizationManager.GetText(LocalizationManager.TextItems.Play));
            // German has no table of its own and gets the English text.
            Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
            Assert.Equal("Level", LocalizationManager.GetText(LocalizationManager.TextItems.Level));
        }
        finally
        {
            // LANG is put back even when an assert fails, so later tests read the host's language.
            Environment.SetEnvironmentVariable("LANG", lang);
        }
        // The Russian table needs one entry for each TextItems value.
        Assert.Equal(Enum.GetValues<LocalizationManager.TextItems>().Length, LocalizationManager.ruText.Length);
    }
}
