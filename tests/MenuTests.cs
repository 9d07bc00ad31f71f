/*
 * Tests of the menu scene, built on Session: each test sets PlayerData or ad outcomes, runs steps
 * such as "tap X" and "wait N" through Do, then checks texts, which objects are on screen,
 * PlayerData values, the loaded scene and the lines written to Output by sounds, analytics, ads
 * and opened addresses. They cover the cases panel and its counts, opening a case through the
 * roulette, the video-ad offers for keys, the level gates of the levels panel and the promo panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void CasesPanelShowsCountsAndOpensOnlyWithACase()
    {
        Do("tap Cases");
        Assert.Equal("0", Text("CasesCount"));
        Assert.False(CanTap("Open"));
        Assert.Contains("analytics: Cases panel opened", Output.ToString());
        Assert.Contains("sound: Click", Output.ToString());

        // With a case and a key set, the reopened panel must show both counts and the Open button
        // must become tappable.
        PlayerData.CaseCount = 2;
        PlayerData.KeysCount = 1;
        Do("tap BackCases", "tap Cases");
        Assert.Equal("2", Text("CasesCount"));
        Assert.Equal("1", Text("KeysCount"));
        Assert.True(CanTap("Open"));
    }

    [Fact]
    public void OpeningACaseGrantsAndShowsThePrizeUnderTheMarker()
    {
        PlayerData.CaseCount = 1;
        PlayerData.KeysCount = 1;
        // Start takes the key and the case at once; the roulette is still on screen after 4
        // seconds and gone after 7 in all.
        Do("tap Cases", "tap Open", "tap Start");
        Assert.Equal(0, PlayerData.KeysCount);
        Assert.Equal(0, PlayerData.CaseCount);
        Do("wait 4");
        Assert.True(OnScreen("Roulette"));
        Do("wait 3");
        Assert.False(OnScreen("Roulette"));

        // The winner is the one CaseItem whose horizontal span covers x = -2, its x being the
        // strip's anchoredPosition plus its own; e.g. strip at -500, item at 498, width 100: x =
        // -2, span -52 to 48, which holds -2.
        var winners = Engine.All.Where(o => o.name == "CaseItem").Where(o =>
        {
            var item = (RectTransform)o.transform;
            float x = ((RectTransform)item.parent).anchoredPosition.x + item.anchoredPosition.x;
            return x - item.rect.width / 2 <= -2 && x + item.rect.width / 2 >= -2;
        }).ToList();
        // The prize is the sprite of the second Image found in the item and its children, and
        // WinItem must show that same sprite object.
        var prize = Assert.Single(winners).transform.GetComponentsInChildren<Image>()[1].sprite;
        Assert.True(OnScreen("WinPanel"));
        Assert.Same(prize, Get<Image>("WinItem").sprite);
        // A score prize must set Score to 100, 500 or 1000 and show it; Key and Case must raise
        // their count to 1; any other sprite name is parsed as a WeaponType that must now be
        // owned.
        switch (prize.name)
        {
            case "Score1": case "Score2": case "Score3":
                Assert.Equal(PlayerData.Score.ToString(), Text("WinItemText"));
                Assert.Contains(PlayerData.Score, new[] { 100, 500, 1000 });
                break;
            case "Key":
                Assert.Equal("1", Text("KeysCount"));
                break;
            case "Case":
                Assert.Equal("1", Text("CasesCount"));
                break;
            default:
                Assert.True(PlayerData.GotWeapon(System.Enum.Parse<WeaponType>(prize.name)));
                break;
        }
        Assert.Contains("sound: RouletteRoll", Output.ToString());
        Assert.Contains("sound: Prize", Output.ToString());
    }

    [Fact]
    public void ClosingARollingRouletteGivesBackTheKeyAndCaseAndTheMusic()
    {
        PlayerData.CaseCount = 1;
        PlayerData.KeysCount = 1;
        SoundManager.Instance.MusicSource.Play();
        Do("tap Cases", "tap Open", "tap Start", "wait 1");
        Assert.False(SoundManager.Instance.MusicSource.isPlaying);
        // Deactivating the roulette one second into the roll must give back the key and the case
        // taken by Start and restart the music that stopped.
        Object("Roulette").SetActive(false);
        Assert.Equal(1, PlayerData.KeysCount);
        Assert.Equal(1, PlayerData.CaseCount);
        Assert.True(SoundManager.Instance.MusicSource.isPlaying);
    }

    [Fact]
    public void WithNoKeyOnlyAWatchedVideoGrantsOne()
    {
        PlayerData.CaseCount = 1;
        Do("tap Cases", "tap Open");
        Assert.Equal("Not enought keys", Text("VideoAdPanelTitle"));
        Do("tap Watch");
        Assert.Equal(1, PlayerData.KeysCount);
        Assert.False(OnScreen("VideoAdPanel"));
        Assert.Equal("1", Text("KeysCount"));

        // A skipped video grants nothing and leaves the panel open; a failed one still grants the
        // key, and the output must include an interstitial.
        PlayerData.KeysCount = 0;
        Advertisement.Outcome = ShowResult.Skipped;
        Do("tap Open", "tap Watch");
        Assert.Equal(0, PlayerData.KeysCount);
        Assert.True(OnScreen("VideoAdPanel"));

        Advertisement.Outcome = ShowResult.Failed;
        Do("tap Watch");
        Assert.Equal(1, PlayerData.KeysCount);
        Assert.Contains("interstitial shown", Output.ToString());
        Assert.Contains("analytics: Reward panel shown Type; Type=NotEnoughtKeys", Output.ToString());
        Assert.Contains("analytics: Reward requested Type; Type=NotEnoughtKeys", Output.ToString());
    }

    [Fact]
    public void AdditionalKeysOfferGrantsAKey()
    {
        Do("tap Cases", "tap AddKeys");
        Assert.Equal("Additional keys", Text("VideoAdPanelTitle"));
        Do("tap Watch");
        Assert.Equal("1", Text("KeysCount"));
        Assert.Contains("analytics: Reward shown", Output.ToString());
    }

    [Fact]
    public void LevelsPanelOpensMapsByLevel()
    {
        Do("tap Play", "tap Secret");
        Assert.Equal("Your level is too low.", Text("Info"));
        // With no experience the Level_2 tap shows the level 5 gate and the Menu scene stays; with
        // Exp at 1000 the same tap loads Level_2.
        Do("tap Level_2");
        Assert.Equal("You must reach <color=yellow>level 5</color> to open this map.", Text("Info"));
        Assert.Equal("Menu", Engine.Scene);

        PlayerData.Exp = 1000;
        Do("tap Level_2");
        Assert.Equal("Level_2", Engine.Scene);
        var events = Output.ToString();
        // The output must hold a Secret entry, a Dust fail entry and a Dust entry that ends its
        // line.
        Assert.Contains("Level name=Secret", events);
        Assert.Contains("Level name=Dust fail", events);
        Assert.Contains("Level name=Dust\n", events);
    }

    [Fact]
    public void PromoOnTheLevelsPanelOpensItsAddressOrCloses()
    {
        // PromoShown is set false before the levels panel opens; tapping Promo opens its address
        // and hides the panel, and on a second visit ClosePromo hides it too.
        PromoManager.PromoShown = false;
        Do("tap Play", "tap Promo");
        Assert.Contains("analytics: PromoClick", Output.ToString());
        Assert.Contains("address opened: https://example.com/promo", Output.ToString());
        Assert.False(OnScreen("PromoPanel"));

        Do("tap BackLevels", "tap Play", "tap ClosePromo");
        Assert.Contains("analytics: PromoClose", Output.ToString());
        Assert.False(OnScreen("PromoPanel"));
    }
}
