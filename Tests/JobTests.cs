/*
 * Plays the game through Commands. Each test presets PlayerPrefs, builds the scene with Play, and
 * sends taps, holds and waits as frames of 1/60 s. It then reads Data, PlayerPrefs, the printed
 * screen and the standard-error log. Frame counts rest on the level layouts, with ten items in
 * level 1 and twenty-eight in level 2. Within one test, Load_Level followed by
 * OpenPanel(CD.MainView) brings the game back to the menu without a Restart.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the Player's scene, commands and frames.</summary>
public class JobTests : GameTest
{
    static AudioSource Music => Find("bgm").GetComponent<AudioSource>();
    static Vector3 Scale => Find("wa").localScale;
    /// <summary>
    /// Taps Start, holds 135 frames, waits 15 and holds one more frame, which puts the held shape
    /// on a danger.
    /// </summary>
    static readonly string[] ToDanger = { "tap Start", "hold 135", "wait 15", "hold 1" };

    [Fact]
    public void StartShowsTheMenuWithTheHighestLevelLoadedCoinsAndMusic()
    {
        // Saved before Play so the first start reads them: the menu loads level 2, whose 28 items
        // set All_score.
        PlayerPrefs.SetInt("Maxlevel", 2);
        PlayerPrefs.SetInt("money", 120);
        Play();
        Assert.Contains("MainView(Clone)", Screen);
        Assert.Contains("Money \"120\"", Screen);
        Assert.Equal((2, 28), (Game.nowPlayLevel, Game.All_score));
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void HoldingSqueezesToThePillarAndCollectsItemsReleasingMakesItBig()
    {
        // Sixty held frames collect three items, each logging one po sound and one s:30 vibration.
        Play("tap Start", "hold 60");
        Assert.Contains("PlayView(Clone)", Screen);
        Assert.Equal(2, Game.state);
        Assert.Equal(3, Game.score);
        Assert.Contains("Score \"3\"", Screen);
        Assert.Equal((3, 3), (Logged("PlayOneShot: po"), Logged("===Vibrate s:30")));
        // Sixteen more held frames leave wa_state 1 with the scale squeezed below 2; sixty
        // released frames then bring wa_state 4 and the 3.4 scale MainScene set.
        Do("hold 16");
        Assert.Equal(1, Game.wa_state);
        Assert.InRange(Scale.x, 1, 2);
        Do("wait 60");
        Assert.Equal(4, Game.wa_state);
        Assert.Equal(3.4f, Scale.x, 1);
    }

    [Fact]
    public void HoldingOnADangerKillsThenRevivePanelOrLosePanelWhenNoReviveIsLeft()
    {
        Play(ToDanger);
        // Death opens the revive panel, sets state 3, hides the shape's renderer and spawns
        // die(Clone).
        Assert.Contains("FuhuoView(Clone)", Screen);
        Assert.Contains("hidden", Screen);
        Assert.Equal(3, Game.state);
        Assert.Equal(1, Logged("PlayOneShot: die"));
        Assert.NotNull(Find("die(Clone)"));

        To.ins().Load_Level("1");
        To.ins().OpenPanel(CD.MainView);
        Do("tap Start");
        // Set after Start so this run has no revive left; Skip(1) drops the Start tap already
        // done. The lose panel appears only on the 30th frame after the danger and pays 5 coins.
        Game.fuhuocishu = 0;
        Do(ToDanger.Skip(1).Append("wait 29").ToArray());
        Assert.DoesNotContain("LoseView", Screen);
        Do("wait 1");
        Assert.Contains("LoseView(Clone)", Screen);
        Assert.Equal(5, PlayerPrefs.GetInt("money"));

        To.ins().Load_Level("1");
        To.ins().OpenPanel(CD.MainView);
        // Holding 160 frames also reaches a danger; each of the three runs dies once, giving three
        // die sounds.
        Do("tap Start", "hold 160");
        Assert.Equal(3, Logged("PlayOneShot: die"));
    }

    [Fact]
    public void RevivePanelSellsARevivePlayOnOrEndsTheRun()
    {
        PlayerPrefs.SetInt("money", 60);
        Play(ToDanger.Append("tap Video").ToArray());
        // Video is answered at once, logging fuhuo3 and keeping the revive panel; Revive then
        // takes 50 of the 60 coins, resumes play and shows the shape again.
        Assert.Equal(1, Logged("fuhuo3"));
        Assert.Contains("FuhuoView(Clone)", Screen);
        Do("tap Revive");
        Assert.Contains("PlayView(Clone)", Screen);
        Assert.Equal((2, 0, 10), (Game.state, Game.fuhuocishu, PlayerPrefs.GetInt("money")));
        Assert.Contains("shown", Screen);

        Game.fuhuocishu = 1;
        // With one revive counted and only 10 coins, Revive moves the tip to x 0 and the run ends
        // in the lose panel, whose 5 coins make 15; GiveUp later adds another 5.
        Do("hold 30", "tap Revive");
        Assert.Equal(0f, Find("titepanel").localPosition.x);
        Assert.Contains("LoseView(Clone)", Screen);
        Assert.Equal(15, PlayerPrefs.GetInt("money"));

        To.ins().OpenPanel(CD.FuhuoView);
        Do("tap GiveUp");
        Assert.Contains("LoseView(Clone)", Screen);
        Assert.Equal(20, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void TheTwentyFifthItemStartsFiveSecondsOfInvincibility()
    {
        PlayerPrefs.SetInt("Maxlevel", 2);
        // On level 2, 263 held frames collect 25 items, which turns super on, shows hi and swaps
        // the mesh to bos.
        Play("tap Start", "hold 263");
        Assert.Equal(25, Game.score);
        Assert.True(Game.super);
        Assert.True(Find("hi").gameObject.activeSelf);
        Assert.Equal("bos", Find("wa").GetComponent<MeshFilter>().mesh.name);
        // After 150 more frames every item and danger is gone from GameScene with no death and the
        // level is won; 160 frames later super is off, hi is gone and the normal mesh is back.
        Do("wait 150");
        Assert.DoesNotContain(GameObject.Find("GameScene").GetComponentsInChildren<Transform>(), t => t.gameObject.layer == 8 || t.tag == "danger");
        Assert.Equal(0, Logged("PlayOneShot: die"));
        Assert.Contains("WinView(Clone)", Screen);
        Do("wait 160");
        Assert.False(Game.super);
        Assert.Null(Find("hi"));
        Assert.Equal("normal", Find("wa").GetComponent<MeshFilter>().mesh.name);
    }

    [Fact]
    public void ANewLevelEndsARunningBoosterForGood()
    {
        PlayerPrefs.SetInt("Maxlevel", 2);
        // Thirty frames into the booster the level is replaced; energy then counts only the three
        // items of the new run.
        Play("tap Start", "hold 263", "wait 30");
        To.ins().Load_Level("1");
        To.ins().OpenPanel(CD.MainView);
        Do("tap Start", "hold 60", "wait 240");
        Assert.Equal(3, Game.energy);
    }

    /// <summary>
    /// The first plan collects all ten items for 3 stars, and the other plans collect fewer, down
    /// to half for 1 star; each star pays 10 coins. Key 1 saves the stars, and key 2 gets 4, which
    /// the level grid shows as open with no stars.
    /// </summary>
    [Theory]
    [InlineData(new[] { "hold 135", "wait 40", "hold 45", "wait 60" }, 3, 30)]
    [InlineData(new[] { "hold 135", "wait 150" }, 2, 20)]
    [InlineData(new[] { "hold 108", "wait 180" }, 1, 10)]
    public void FinishWithHalfTheItemsWinsStarsCoinsAndTheNextLevel(string[] plan, int stars, int coins)
    {
        Play("tap Start");
        Do(plan);
        Assert.Contains("WinView(Clone)", Screen);
        Assert.Contains("Stars <star" + stars + ">", Screen);
        Assert.Contains("Reward \"" + coins + "\"", Screen);
        Assert.Equal((coins, stars, 4, 2), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2"), Game.Maxlevel));
    }

    [Fact]
    public void FinishWithFewerThanHalfTheItemsLoses()
    {
        // Three of ten items is under half, so the lose panel pays 5 coins and Maxlevel stays 1.
        Play("tap Start", "hold 60", "wait 240");
        Assert.Contains("LoseView(Clone)", Screen);
        Assert.Equal((5, 1), (PlayerPrefs.GetInt("money"), Game.Maxlevel));
    }

    [Fact]
    public void WinPanelGoesToTheNextLevelOrHomeWithTheHighestLevel()
    {
        Play(WinLevel1);
        // Next starts level 2 at once; Home from a later win panel returns to the menu on the
        // highest level, 2, rather than the level just played.
        Do("tap Next");
        Assert.Contains("PlayView(Clone)", Screen);
        Assert.Equal((2, 28, 2), (Game.nowPlayLevel, Game.All_score, Game.state));

        To.ins().Load_Level("1");
        To.ins().OpenPanel(CD.WinView);
        Do("tap Home");
        Assert.Contains("MainView(Clone)", Screen);
        Assert.Equal(2, Game.nowPlayLevel);
    }

    [Fact]
    public void LosePanelReplaysTheSameLevelOrGoesHome()
    {
        PlayerPrefs.SetInt("Maxlevel", 2);
        Play();
        To.ins().Load_Level("1");
        // Load_Level switches the menu from level 2 to 1. Replay restarts level 1 with score 0 and
        // the shape back at height 0.14, while Back loads the highest level.
        Do("tap Start", "hold 60", "wait 240", "tap Replay");
        Assert.Contains("PlayView(Clone)", Screen);
        Assert.Equal((1, 0, 2), (Game.nowPlayLevel, Game.score, Game.state));
        Assert.Equal(0.14f, Find("wa").position.y, 2);

        To.ins().OpenPanel(CD.LoseView);
        Do("tap Back");
        Assert.Contains("MainView(Clone)", Screen);
        Assert.Equal(2, Game.nowPlayLevel);
    }

    [Fact]
    public void PauseShowsTheScoreResumesGoesHomeAndIsRefusedDuringTheBooster()
    {
        // Pause sets state 3, plays the stop sound and shows the current score, and back during
        // play opens the same panel; with super set, both Pause and back leave play running.
        Play("tap Start", "hold 60", "tap Pause");
        Assert.Contains("StopView(Clone)", Screen);
        Assert.Contains("Score \"3\"", Screen);
        Assert.Equal((3, 1), (Game.state, Logged("PlayOneShot: stop")));
        Do("tap Resume");
        Assert.Equal(2, Game.state);
        Do("back");
        Assert.Contains("StopView(Clone)", Screen);
        Do("tap Home");
        Assert.Contains("MainView(Clone)", Screen);

        Do("tap Start");
        Game.super = true;
        Do("tap Pause", "back");
        Assert.Contains("PlayView(Clone)", Screen);
        Assert.Equal(2, Game.state);
    }

    [Fact]
    public void SwitchesToggleBetweenOneAndTwoSaveMoveTheKnobAndStopTheMusic()
    {
        // Each switch flips its saved value from 1 to 2; six frames (0.1 s) let the knob reach
        // 69.5, and turning music off stops the bgm source.
        Play("tap Settings", "tap Sound", "tap Music", "tap Vibration", "wait 6");
        Assert.Equal((2, 2, 2), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("bgm"), PlayerPrefs.GetInt("shake")));
        Assert.Equal(69.5f, Find("Music").GetChild(0).localPosition.x, 1);
        Assert.False(Music.isPlaying);
        Do("tap Music", "wait 6");
        Assert.Equal(1, Game.bgm_on_off);
        Assert.Equal(-69.5f, Find("Music").GetChild(0).localPosition.x, 1);
        Assert.True(Music.isPlaying);
        Do("back");
        Assert.Contains("MainView(Clone)", Screen);

        // The pause panel's switches write the same keys: sound goes back from 2 to 1 and bgm from
        // 1 to 2.
        Do("tap Start", "tap Pause", "tap Sound", "tap Music");
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("bgm")));
        Assert.False(Music.isPlaying);
        Do("back");
        Assert.Contains("PlayView(Clone)", Screen);
    }

    [Fact]
    public void LevelGridShowsStarsAndLocksAndPlaysOnlyUnlockedLevels()
    {
        // Key 1 holds two stars, key 2 the open-without-stars value 4, and unset key 3 is drawn as
        // locked; the grid has 66 cells named by level number.
        PlayerPrefs.SetInt("1", 2);
        PlayerPrefs.SetInt("2", 4);
        Play("tap Levels");
        var grid = Find("Grid");
        Assert.True(grid.Find("66") && !grid.Find("67"));
        Assert.Equal(("lv", "star2"), (grid.Find("1").GetComponent<Image>().sprite.name, grid.Find("1/Image").GetComponent<Image>().sprite.name));
        Assert.Null(grid.Find("2/Image").GetComponent<Image>());
        Assert.Equal("lock", grid.Find("3/Image").GetComponent<Image>().sprite.name);
        // Tapping locked level 3 leaves the grid open, while tapping open level 2 starts it.
        Do("tap 3");
        Assert.Contains("LevelView(Clone)", Screen);
        Do("tap 2");
        Assert.Contains("PlayView(Clone)", Screen);
        Assert.Equal((2, 28, 2), (Game.nowPlayLevel, Game.All_score, Game.state));

        To.ins().OpenPanel(CD.LevelView);
        Do("tap Back");
        Assert.Contains("MainView(Clone)", Screen);

        // After the win the kept grid is destroyed and tests false, and reopening Levels builds a
        // new grid that shows star3.
        var old = To.viewdic[CD.LevelView];
        To.ins().Load_Level("1");
        Do(WinLevel1);
        Assert.False(old);
        Do("tap Home", "tap Levels");
        Assert.Equal("star3", Find("Grid").Find("1/Image").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SkinShopSellsEquipsAndShowsTheTipOnTooFewCoins()
    {
        PlayerPrefs.SetInt("money", 250);
        // The first tap on Skin2 takes 200 of the 250 coins and saves skin2 as 1; a second tap
        // equips it, painting the shape blue and saving skinnum 2.
        Play("tap Skins", "tap Skin2");
        Assert.Equal((50, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("skin2")));
        Assert.Contains("Price2 \"\"", Screen);
        Assert.Contains("Badge2 <shiyong>", Screen);
        Assert.Contains("Money \"50\"", Screen);
        Do("tap Skin2");
        Assert.Equal(Color.blue, Find("wa").GetComponent<Renderer>().material.color);
        Assert.Equal((2, "use"), (PlayerPrefs.GetInt("skinnum"), Find("Skin2").GetComponent<Image>().sprite.name));
        // Skin3 at 50 coins changes nothing saved and moves the tip to x 0.
        Do("tap Skin3");
        Assert.Equal((50, 0), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("skin3")));
        Assert.Equal(0f, Find("titepanel").localPosition.x);

        var shop = To.viewdic[CD.SkinView];
        // Leaving and reopening the shop destroys the old panel; the new one still marks Skin2 in
        // use.
        Do("back", "tap Skins");
        Assert.False(shop);
        Assert.Contains("Skin2 <use>", Screen);
    }

    [Fact]
    public void TipShowsOnTooFewCoinsAndItsCloseButtonPutsItAway()
    {
        Play("tap Skins", "tap Skin6");
        Assert.Contains("Tip \"Not enough coins\"", Screen);
        // Close returns the tip to x 8000, off screen; open_ brings it back without a frame
        // passing.
        Do("tap Close");
        Assert.Equal(8000f, Find("titepanel").position.x);
        Assert.DoesNotContain("Tip", Screen);
        Find("titepanel").GetComponent<tite_s>().open_();
        Assert.Contains("Tip", Screen);
    }

    [Fact]
    public void RatingPromptShowsOnItsCountAndYesSendsTheRateActionAndStopsIt()
    {
        // A saved count of 4 makes this win the fifth eligible screen, which opens the prompt. Yes
        // sends action 1201 and saves isShow 1, after which the prompt stays shut at count 8.
        PlayerPrefs.SetInt("rate_reqcount", 4);
        Play(WinLevel1);
        Assert.Contains("Comment", Screen);
        Do("tap Yes");
        Assert.Equal((1, 1), (Logged("===callAndroid actionCode:1201"), PlayerPrefs.GetInt("isShow")));
        Assert.DoesNotContain("Comment", Screen);

        PlayerPrefs.SetInt("rate_reqcount", 7);
        To.ins().Load_Level("1");
        To.ins().OpenPanel(CD.MainView);
        Do(WinLevel1);
        Assert.DoesNotContain("Comment", Screen);
    }

    [Fact]
    public void SoundsAndVibrationFollowTheirSwitches()
    {
        // With all three switches at 2, items are still collected, but no sound or vibration is
        // logged and the music stays silent.
        PlayerPrefs.SetInt("sound", 2);
        PlayerPrefs.SetInt("bgm", 2);
        PlayerPrefs.SetInt("shake", 2);
        Play("tap Start", "hold 60");
        Assert.Equal(3, Game.score);
        Assert.Equal(0, Logged("AudioSource PlayOneShot") + Logged("===Vibrate"));
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void BackOnTheMainMenuSendsTheExitAction()
    {
        Play("back");
        Assert.Equal(1, Logged("===callAndroid actionCode:1302"));
        Assert.Contains("MainView(Clone)", Screen);
    }

    [Fact]
    public void GameStartCountsThreeTwoOneThenPlays()
    {
        Play("tap Start");
        // GameStart expects state 3; each number lasts 60 frames (one second), and the empty text
        // comes with state 2.
        Game.state = 3;
        var hud = To.viewdic[CD.PlayView].GetComponent<PlayView>();
        hud.StartCoroutine(hud.GameStart());
        Assert.Equal("3", hud.timedown.text);
        Do("wait 60");
        Assert.Equal("2", hud.timedown.text);
        Do("wait 60");
        Assert.Equal(("1", 3), (hud.timedown.text, Game.state));
        Do("wait 60");
        Assert.Equal(("", 2), (hud.timedown.text, Game.state));
    }

    [Fact]
    public void VideoRequestFailsAtOnceAndOnlyCode2200WithFlag1Succeeds()
    {
        string heard = "";
        // With no host to play a video, callPay calls its failure at once. Of the three answers,
        // only code 2200 with flag 1 runs success, and the final answer adds nothing, so heard
        // ends as Fsff.
        AndroidUtil.callPay(AndroidUtil.ACTION_AD_WATCH, new WatchingVedio(() => heard += "F", () => heard += "S"));
        var pending = typeof(AndroidUtil).GetField("_mWatchi", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (var json in new[] { "{\"code\":2200,\"flag\":1}", "{\"code\":2200,\"flag\":0}", "{\"code\":2201,\"flag\":1}" })
        {
            pending.SetValue(null, new WatchingVedio(() => heard += "f", () => heard += "s"));
            new AndroidUtil().ReceiverResult(json);
        }
        new AndroidUtil().ReceiverResult("{\"code\":2200,\"flag\":1}");
        Assert.Equal("Fsff", heard);
    }

    [Fact]
    public void SecondStartFindsTheCoinsAndLevelOfTheFirst()
    {
        // Restart keeps the PlayerPrefs file, so the second start finds the 30 coins and the level
        // 2 that the first win left.
        Play(WinLevel1);
        Restart();
        Play();
        Assert.Contains("Money \"30\"", Screen);
        Assert.Equal((2, 28), (Game.nowPlayLevel, Game.All_score));
    }
}
