/*
 * Checks how updataLevel saves stars and unlocks the next level, and how a missing level file is
 * handled.
 */
using UnityEngine;
using Xunit;

/// <summary>Rules and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LevelStarsOnlyRiseAndOnlyAnUnsetOrLockedNextLevelIsUnlocked()
    {
        Play();
        PlayerPrefs.SetInt("1", 3);
        PlayerPrefs.SetInt("2", 2);
        // Saved 3 stars are not lowered by a 1-star result, and a next level already at 2 stays;
        // the locked 5 under key 3 becomes the open 4, as does unset key 5.
        To.ins().updataLevel(1, 1);
        Assert.Equal((3, 2), (PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2")));
        PlayerPrefs.SetInt("3", 5);
        To.ins().updataLevel(2, 3);
        To.ins().updataLevel(4, 1);
        Assert.Equal((3, 4, 1, 4), (PlayerPrefs.GetInt("2"), PlayerPrefs.GetInt("3"), PlayerPrefs.GetInt("4"), PlayerPrefs.GetInt("5")));
    }

    [Fact]
    public void ALevelThatIsNotThereLeavesAnEmptySceneWithoutAnError()
    {
        PlayerPrefs.SetInt("3", 4);
        Play("tap Levels", "tap 3");
        Assert.Equal(0, GameObject.Find("GameScene").transform.childCount);
        Assert.Equal((1, 2), (Game.nowPlayLevel, Game.state));
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
