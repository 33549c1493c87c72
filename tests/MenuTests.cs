/*
 * Checks the Menu scene: the start label's hover colours, the fade and cutscene that lead to
 * Level1, and the intro music handing over to its loop.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void HoverTurnsTheStartLabelWhiteAndLeavingTurnsItRed()
    {
        Play("Menu");
        var label = Find<TextMeshProUGUI>("StartButton");
        Run("hover");
        // Colours print as 0 to 255 channels plus alpha, so white and then (171, 50, 50) are
        // compared as text.
        Assert.Equal("(255, 255, 255) a=1.00", label.color.ToString());
        Run("leave");
        Assert.Equal("(171, 50, 50) a=1.00", label.color.ToString());
    }

    [Fact]
    public void StartFadesTheMenuPlaysTheCutsceneAndThenLoadsLevel1()
    {
        Play("Menu");
        var title = Find<TextMeshProUGUI>("Title");
        var label = Find<TextMeshProUGUI>("StartButton");
        var backdrop = Find<SpriteRenderer>("Backdrop");
        var cutscene = Find<PlayableDirector>("Timeline");

        // 60 frames after the click everything has faded, the Menu object is gone and the cutscene
        // is one second in. Level1 only loads within the next 120 frames.
        Assert.DoesNotContain("scene Level1", Run("click", "wait 60"));
        Assert.True(title.color.a <= 0 && label.color.a <= 0 && backdrop.color.a <= 0);
        Assert.Null(GameObject.Find("Menu"));
        Assert.Equal(1, cutscene.time, 3);
        Assert.Contains("scene Level1", Run("wait 120"));
    }

    [Fact]
    public void TheIntroPlaysWithTheSceneAndThenTheLoopGoesOn()
    {
        Play("Menu");
        var music = Find<IntroSoundManager>("IntroSoundManager");
        Assert.True(music.musicIntro.isPlaying);
        // The intro hands over to the loop on exactly the 300th frame, and the loop is still
        // playing 1800 frames later.
        Run("wait 299");
        Assert.False(music.musicIntroLoop.isPlaying);
        Run("wait 1");
        Assert.False(music.musicIntro.isPlaying);
        Assert.True(music.musicIntroLoop.isPlaying);
        Run("wait 1800");
        Assert.True(music.musicIntroLoop.isPlaying);
    }
}
