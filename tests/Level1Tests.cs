/*
 * Checks the girl's side of Level1 without the creature: walking with the following camera, the
 * black overlay, carrying the box, opening the EMP container, the two music loops and the sound
 * effects. Each test loads Level1 with Play and steps it with Run. Engine.invokes and the printed
 * "play" and "sound" lines show what was scheduled and heard.
 */
using System.Collections.Generic;
using EPOOutline;
using UnityEngine;
using Xunit;

public class Level1Tests : Game
{
    [Fact]
    public void TheGirlWalksBothWaysWithHerStepsAndTheCameraFollowsInsideTheRoom()
    {
        Play("Level1");
        var girl = GameObject.Find("Human").transform;
        var steps = Find<AudioSource>("Human");
        var camera = GameObject.Find("Main Camera").transform;

        // 32 frames right take the girl to x = 2, facing right, with a single PlayList invoke
        // scheduled and the step sound audible while she moves.
        Run("RightArrow 32");
        Assert.Single(Engine.invokes, i => i.method == "PlayList");
        Assert.Equal(2, girl.position.x);
        Assert.Equal(1, girl.localScale.x);
        var animator = Find<Animator>("Human");
        Assert.True(steps.isPlaying && !steps.mute);
        Assert.Equal(1, animator.GetFloat("speed"));
        // One still frame mutes the steps and sets the animator's speed to 0, and the camera has
        // caught up with her x.
        Run("wait 1");
        Assert.True(steps.mute);
        Assert.Equal(0, animator.GetFloat("speed"));
        Assert.Equal(2, camera.position.x);

        // 90 frames left stop her at x = -3, facing left. The camera instead stays at -10 + 5 ×
        // 16/9 ≈ -1.111 and does not reach her x.
        Run("LeftArrow 90");
        Assert.Equal(-3, girl.position.x);
        Assert.Equal(-1, girl.localScale.x);
        Run("wait 1");
        Assert.Equal(-10 + 5 * 16f / 9, camera.position.x, 3);
        Assert.Equal(2, camera.position.y);
    }

    [Fact]
    public void TheBlackOverlayClearsInAboutASecond()
    {
        Play("Level1");
        var overlay = Find<SpriteRenderer>("Overlay");
        // After 30 frames the alpha is 0.5 to two places, and by frame 62 the overlay is switched
        // off.
        Run("wait 30");
        Assert.Equal(0.5f, overlay.color.a, 2);
        Run("wait 32");
        Assert.False(overlay.gameObject.activeSelf);
    }

    [Fact]
    public void SpacePicksTheBoxUpAndPutsItDown()
    {
        Play("Level1");
        var box = Find<BoxScript>("Box");
        var body = box.GetComponent<Rigidbody2D>();
        var girl = Find<PickUpAndMove>("Human");

        // 48 frames left bring the girl to the box, which shows the outline and the Space hint.
        Run("LeftArrow 48");
        Assert.True(box.GetComponent<Outlinable>().enabled);
        Assert.NotNull(GameObject.Find("SpaceHint"));

        // While carried the box is kinematic and a trigger, so gravity and collisions leave it
        // alone as it sits at boxHolder.
        Run("Space");
        Assert.True(body.isKinematic && box.collider2d.isTrigger && box.carried);
        Assert.Equal((Vector2)girl.boxHolder.position, (Vector2)box.transform.position);
        Assert.True(girl.animator.GetBool("isHolding"));

        // The second Space drops it. Within 30 frames it is a solid dynamic body again, resting at
        // y = -2.
        Run("Space", "wait 30");
        Assert.False(body.isKinematic || box.collider2d.isTrigger);
        Assert.Equal(-2, box.transform.position.y, 2);
    }

    [Fact]
    public void TheContainerOpensAndTheDeviceGivesTheEmp()
    {
        Play("Level1");
        Run("RightArrow 80");
        Assert.True(Find<Outlinable>("EMPContainer").enabled);

        // The device appears exactly 30 frames after Space, one frame fewer than the wait 31 in
        // the TakeEmp route.
        Run("Space", "wait 29");
        Assert.Equal("containerOpen", Find<SpriteRenderer>("ClosedBox").sprite.name);
        Assert.True(Find<AudioSource>("EMPContainer").isPlaying);
        Assert.Null(GameObject.Find("EMPDevice"));
        Run("wait 1");
        Assert.NotNull(GameObject.Find("EMPDevice"));
        Assert.False(GameManager.instance.hasEMP);

        // 10 more frames right walk into the device: hasEMP is set, the container is removed and
        // the E hint shows.
        Run("RightArrow 10");
        Assert.True(GameManager.instance.hasEMP);
        Assert.Null(GameObject.Find("EMPContainer"));
        Assert.NotNull(GameObject.Find("EHint"));
    }

    [Fact]
    public void TheMainRoomLoopsStartTogetherAgainAndTheLightOneIsHeard()
    {
        Play("Level1");
        var sounds = SoundManager.instance;
        // Both loops start on the first frame, the dark one muted under the light one. After 479
        // quiet frames they start again together on the 480th.
        Assert.Contains("play loopLight\nplay loopDark", Run("wait 1").Replace("\r", ""));
        Assert.True(sounds.lightMusicSource.isPlaying && !sounds.lightMusicSource.mute);
        Assert.True(sounds.darkMusicSource.isPlaying && sounds.darkMusicSource.mute);
        Assert.DoesNotContain("play", Run("wait 479"));
        Assert.Contains("play loopLight\nplay loopDark", Run("wait 1").Replace("\r", ""));
    }

    [Fact]
    public void EffectsPlayAtAPitchNearOneAndRandomOnesFromTheList()
    {
        Play("Level1");
        var sounds = SoundManager.instance;
        // These calls print at once, so a Run with no commands returns their lines. The pitch
        // stays within 0.95 to 1.05, and a list of one clip can only give that clip.
        sounds.PlaySFX(new AudioClip { name = "bump" });
        Assert.Contains("sound bump", Run());
        Assert.InRange(sounds.sfxSource.pitch, 0.95f, 1.05f);
        sounds.PlayRandomSFX(new List<AudioClip> { new AudioClip { name = "only" } });
        Assert.Contains("sound only", Run());
    }
}
