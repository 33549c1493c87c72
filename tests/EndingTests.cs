/*
 * Covers the end of Level1 and the way back round: the sleeping scientist's keycard, the girl
 * picking it up, the door with and without the card, and restarting from the End scene, up to a
 * full run from the menu. Game's routes are chained, so each test starts where TakeEmp, ToBedroom
 * and ThrowCard leave the level.
 */
using EPOOutline;
using UnityEngine;
using Xunit;

public class EndingTests : Game
{
    [Fact]
    public void SpaceBesideTheSleepingScientistThrowsTheKeycard()
    {
        Play("Level1", TakeEmp, ToBedroom);
        var scientist = Find<SleepingScientist>("SleepingScientist");
        // 200 frames right bring the creature beside the scientist, which outlines him and shows
        // the Space hint.
        Run("RightArrow 200");
        Assert.True(scientist.GetComponent<Outlinable>().enabled);
        Assert.NotNull(GameObject.Find("SpaceHint"));

        // Space throws the card left at -7.5. The outline goes within 10 frames, and a second
        // Space does not throw the card again, since its vertical speed only keeps dropping.
        Run("Space");
        Assert.True(scientist.KeyCard.activeSelf);
        Assert.Equal(-7.5f, scientist.KeyCard.GetComponent<Rigidbody2D>().velocity.x);
        Run("wait 10");
        Assert.False(scientist.GetComponent<Outlinable>().enabled);

        var rising = scientist.KeyCard.GetComponent<Rigidbody2D>().velocity.y;
        Run("Space");
        Assert.True(scientist.KeyCard.GetComponent<Rigidbody2D>().velocity.y < rising);
    }

    [Fact]
    public void TheGirlTakesTheKeycardByWalkingIntoIt()
    {
        Play("Level1", TakeEmp, ToBedroom, ThrowCard);
        // After ThrowCard the card has come to rest on the floor near y = -2.37, somewhere between
        // x = 6.5 and 27, and has not been taken yet.
        var card = GameObject.Find("KeyCard").transform.position;
        Assert.InRange(card.x, 6.5f, 27);
        Assert.InRange(card.y, -2.375f, -2.36f);
        Assert.False(GameManager.instance.hasKeyCard);
        Run("RightArrow 300");
        Assert.True(GameManager.instance.hasKeyCard);
        Assert.Null(GameObject.Find("KeyCard"));
    }

    [Fact]
    public void WithTheCardTheDoorOpensAndThenEndsTheGame()
    {
        Play("Level1", TakeEmp, ToBedroom, ThrowCard);
        var door = Find<SpriteRenderer>("Door");
        // With the card, Space at the door plays the good-card sound and opens it, and a second
        // Space ends the game on the next frame.
        Assert.Contains("sound cardGood", Run("RightArrow 400", "Space"));
        Assert.Equal("doorOpen", door.sprite.name);
        Assert.Contains("scene End", Run("Space", "wait 1"));
    }

    [Fact]
    public void WithoutTheCardTheDoorRefusesForASecondAndAHalf()
    {
        Play("Level1", TakeEmp);
        var door = Find<SpriteRenderer>("Door");
        Assert.Contains("sound cardBad", Run("RightArrow 400", "Space"));
        Assert.Equal("doorNoCard", door.sprite.name);
        // The refusal sprite holds for 89 frames and clears on the 90th, a second and a half.
        Run("wait 89");
        Assert.Equal("doorNoCard", door.sprite.name);
        Run("wait 1");
        Assert.Equal("doorClosed", door.sprite.name);
    }

    [Fact]
    public void PlayingAgainFromTheEndStartsLevel1Afresh()
    {
        Play("Level1", TakeEmp);
        var lastSounds = SoundManager.instance;
        // EndGame is called directly. The click in the End scene then reloads Level1 within two
        // frames, with new singletons taken from the new scene and no EMP carried over.
        GameManager.instance.EndGame();
        Assert.Contains("scene End", Run("wait 1"));

        var printed = Run("click", "wait 1", "wait 1");
        Assert.Contains("scene Level1", printed);
        Assert.Contains("play loopLight", printed);
        Assert.NotSame(lastSounds, SoundManager.instance);
        Assert.Same(Find<SoundManager>("SoundManager"), SoundManager.instance);
        Assert.Same(Find<GameManager>("GameManager"), GameManager.instance);
        Assert.False(GameManager.instance.hasEMP);
    }

    [Fact]
    public void TheWholeGamePlaysFromMenuToEnd()
    {
        // The click and 180 frames cover the 60-frame fade and the 120 frames until Level1 loads,
        // as MenuTests times them. Removing \r keeps Windows line endings from breaking the
        // EndsWith check.
        var printed = Play("Menu", new[] { "click", "wait 180" }, TakeEmp, ToBedroom, ThrowCard, new[] { "RightArrow 400", "Space", "Space", "wait 1" });
        Assert.Contains("scene Level1", printed);
        Assert.EndsWith("scene End\n", printed.Replace("\r", ""));
    }
}
