/*
 * Calls game classes directly rather than through typed commands. It checks EventManager's
 * listener chain, the values Data seeds on a first start, the timing of the win coroutine, every
 * panel named in CD, and the item count set by Load_Level.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The build issue's and the resources issue's checks: the game's own code on the stand-in.</summary>
public class EngineJoinTests : GameTest
{
    [Fact]
    public void EventManagerChainsListenersInOrderPassesNullAndRemovesThem()
    {
        var heard = "";
        CallFun first = o => heard += "1" + (o ?? "null");
        CallFun second = o => heard += "2" + o;
        var events = EventManager.getIns();
        events.addEventListener("e", first);
        events.addEventListener("e", second);
        // With no argument the first listener adds 1null and the second adds 2, since a null
        // object concatenates as nothing; after first is removed only second runs and adds 25,
        // giving 1null225.
        events.excute("e");
        events.removeHandler("e", first);
        events.excute("e", 5);
        Assert.Equal("1null22" + "5", heard);

        events.removeHandler("e", second);
        var output = new StringWriter();
        var stdout = Console.Out;
        // Standard output is redirected to capture the line excute prints once no listener is
        // left, and restored before the asserts.
        Console.SetOut(output);
        events.excute("e");
        Console.SetOut(stdout);
        Assert.Equal("该事件没有注册", output.ToString().Trim());
        Assert.Equal("1null22" + "5", heard);

        events.addEventListener1("b", o => true);
        events.addEventListener1("b", o => false);
        // Both listeners run and the later false is returned; an unregistered name also yields
        // false.
        Assert.False(events.excute_1("b", null));
        Assert.False(events.excute_1("missing", null));
    }

    [Fact]
    public void DataSeedsFirstStartValuesAndReadsSavedOnes()
    {
        PlayerPrefs.SetInt("sound", 2);
        var data = Game;
        Assert.Equal((1, 1, 0, 2, 1, 1), (data.Maxlevel, data.skinnum, data.money, data.sound_on_off, data.bgm_on_off, data.shake_on_off));
        Assert.Equal((1, 1, 2, 1, 1), (PlayerPrefs.GetInt("Maxlevel"), PlayerPrefs.GetInt("skinnum"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("bgm"), PlayerPrefs.GetInt("shake")));
    }

    [Fact]
    public void GamewinRaisesWinSoundNowAndShakeAfterThreeTenths()
    {
        Play();
        gamer.ins.StartCoroutine(gamer.ins.Gamewin());
        Assert.Equal(1, Logged("PlayOneShot: win"));
        // Each Step adds 1/60 s, so 17 frames come to 0.283 s and the vibration only arrives on
        // the 18th frame, at 0.3 s.
        Commands.Wait(17);
        Assert.Equal(0, Logged("===Vibrate"));
        Commands.Wait(1);
        Assert.Equal(1, Logged("===Vibrate s:500"));
    }

    [Fact]
    public void EveryPanelOpensWithEveryFieldOfItsScriptSet()
    {
        Play();
        foreach (var field in typeof(CD).GetFields())
        {
            var path = (string)field.GetValue(null);
            To.ins().OpenPanel(path);
            // One frame runs the new panel's Start before its public instance fields are checked
            // for null.
            Engine.Step();
            var script = To.viewdic[path].GetComponent<MonoBehaviour>();
            foreach (var member in script.GetType().GetFields().Where(f => !f.IsStatic))
                Assert.True(member.GetValue(script) != null, path + "." + member.Name);
            Assert.Contains(To.viewdic[path].name, Screen);
        }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void LoadLevelCountsTheItemsOfEachLevelFileAlsoOverThePreviousLevel()
    {
        Play();
        foreach (var level in new[] { "1", "2", "2", "1" })
        {
            // Items are counted as matches of layer 8 in the level file; loading 2 twice and then
            // 1 shows that All_score is replaced, not added to.
            int items = Regex.Matches(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Level", level + ".json")), "\"layer\":8").Count;
            To.ins().Load_Level(level);
            Assert.Equal(items, Game.All_score);
        }
    }
}
