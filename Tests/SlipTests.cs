/*
 * Checks three results through the scene: the skin on a first start, when the rating prompt opens,
 * and how many rate actions a Yes sends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The three slips that gave wrong results, each seen through the Player's scene.</summary>
public class SlipTests : GameTest
{
    [Fact]
    public void FirstStartHasSkinOneSoTheShapeIsBlackAndSkinOneInUse()
    {
        Play("tap Skins");
        Assert.Equal(Color.black, Find("wa").GetComponent<Renderer>().material.color);
        Assert.Equal("use", Find("Skin1").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void RatingPromptOpensAtFiveEligibleResultScreensThenNoMore()
    {
        Play();
        var util = Find("androidReceiverObj").GetComponent<AndroidUtil>();
        // Over twenty result screens, the prompt opens on the fifth and then every third one, five
        // times in all.
        Assert.Equal(new[] { 5, 8, 11, 14, 17 }, Enumerable.Range(1, 20).Where(i => util.ShowRate(gamer.ins.comment)).ToArray());
    }

    [Fact]
    public void YesAtTheSecondShowingSendsOneRateAction()
    {
        Play();
        var util = Find("androidReceiverObj").GetComponent<AndroidUtil>();
        for (int screen = 1; screen <= 8; screen++)
            if (util.ShowRate(gamer.ins.comment)) Do(screen == 5 ? "tap No" : "tap Yes");
        Assert.Equal(1, Logged("===callAndroid actionCode:1201"));
        Assert.Null(Find("Rating"));
    }
}
