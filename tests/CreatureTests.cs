/*
 * Drives Level1 through the routes and commands of Game to check the creature's side of the level:
 * the E switch that starts a ten-second dark spell, the creature's control and camera, its respawn
 * after the rotating light, the vents between main room and bedroom, and the gizmo lines. Each
 * test loads the scene afresh with Play, then alternates Run batches with assertions on the
 * GameManager.instance and SoundManager.instance singletons. Each wait count adds to the frames
 * already run in that test, so the counts below are read as running totals.
 */
using System.Linq;
using EPOOutline;
using UnityEngine;
using Xunit;

public class CreatureTests : Game
{
    [Fact]
    public void TheSwitchCutsTheLightsForTenSecondsAndHandsControlToTheCreature()
    {
        Play("Level1", TakeEmp);
        var game = GameManager.instance;
        var selector = game.characterSelector;
        var sounds = SoundManager.instance;
        var camera = game.cameraController;
        var timer = game.timerText;

        Assert.Contains("sound lightSwitch", Run("E"));
        Assert.Null(GameObject.Find("RotatingLight"));
        Assert.NotNull(GameObject.Find("RedLight"));
        Assert.Null(GameObject.Find("EHint"));
        Assert.True(game.girlAnimator.GetBool("pressButton"));
        Assert.True(!selector.character1.enabled && selector.character2.enabled && selector.creatureInteraction.enabled);
        Assert.True(sounds.lightMusicSource.mute && !sounds.darkMusicSource.mute);
        Assert.Equal("10", timer.text);

        // After 61 frames the camera has settled on following 2 at height 6, and walking the
        // creature left for 16 more frames keeps it there.
        Run("wait 61");
        Assert.Equal(2, camera.following);
        Assert.Equal(6, camera.transform.position.y, 3);
        Run("LeftArrow 16");
        Assert.Equal(2, camera.following);
        Assert.Equal(-7, GameObject.Find("Creature").transform.position.x);
        // 77 frames into the spell the timer already reads 09, and it keeps two digits throughout.
        Assert.Equal("09", timer.text);
        Run("wait 103");
        Assert.False(game.girlAnimator.GetBool("pressButton"));

        // 61 + 16 + 103 + 419 = 599 frames after E leaves the timer at 00, and the 600th frame
        // ends the ten-second spell.
        Run("wait 419");
        Assert.Equal("00", timer.text);
        Assert.Contains("Lights On", Run("wait 1"));
        Assert.True(selector.character1.enabled && !selector.character2.enabled && !selector.creatureInteraction.enabled);
        Assert.True(!sounds.lightMusicSource.mute && sounds.darkMusicSource.mute);
        // Control and music go back to the girl at once, while the camera first switches to
        // following 3 and only reaches 1 sixty frames later.
        Assert.Equal(3, camera.following);

        // E during the pan back does nothing.
        Assert.DoesNotContain("light off", Run("E", "wait 60"));
        Assert.Equal(1, camera.following);
        Assert.False(timer.gameObject.activeSelf);
        Assert.Equal(5.625f, camera.transform.position.x, 3);
    }

    [Fact]
    public void WithoutTheEmpEDoesNothing()
    {
        // Without the TakeEmp route there is no EMP, so E prints no light-off message and the girl
        // keeps control.
        Play("Level1");
        Assert.DoesNotContain("light off", Run("E", "wait 1"));
        Assert.True(GameManager.instance.characterSelector.character1.enabled);
    }

    [Fact]
    public void StayWithCreatureLeavesTheSelectionAndTheMusic()
    {
        Play("Level1");
        Run("wait 1");
        var selector = GameManager.instance.characterSelector;
        // StayWithCreature is called directly, without the switch: it swaps which controller is
        // enabled but, unlike E, leaves selectedCharacter at 1 and the light music unmuted.
        selector.StayWithCreature();
        Assert.True(!selector.character1.enabled && selector.character2.enabled && selector.creatureInteraction.enabled);
        Assert.Equal(1, selector.selectedCharacter);
        Assert.False(SoundManager.instance.lightMusicSource.mute);
    }

    [Fact]
    public void TheRotatingLightSendsTheCreatureBackToTheSaveLightItPassed()
    {
        Play("Level1", TakeEmp);
        var creature = Find<Creature>("Creature");
        var fade = creature.GetComponent<SpriteRenderer>().material;

        // Walking right for 160 frames takes the creature past the save light to x = 4, which
        // makes that light its respawn point.
        Run("E", "RightArrow 160");
        Assert.Equal(4, creature.transform.position.x);
        Assert.Same(GameObject.Find("SaveLight").transform, creature.respawnPosition);

        // E + 160 + 441 = 601 frames is one frame past the ten-second spell, so the rotating light
        // is back and has caught the creature; being kinematic with its collider off, it neither
        // falls nor blocks anything.
        Run("wait 441");
        Assert.True(creature.touchedByLight && creature.rb.isKinematic && !creature.boxCollider.enabled);
        // The respawn runs in three steps of about 30 frames each: a fade to 0, a jump to the save
        // light at (-3, 10), and a fade back to 1, after which physics and the collider are
        // restored.
        Run("wait 30");
        Assert.Equal(0, fade.GetFloat("_Fade"));
        Run("wait 31");
        Assert.Equal(new Vector2(-3, 10), (Vector2)creature.transform.position);
        Run("wait 30");
        Assert.Equal(1, fade.GetFloat("_Fade"));
        Assert.True(!creature.touchedByLight && !creature.rb.isKinematic && creature.boxCollider.enabled);
    }

    [Fact]
    public void TheCreatureGoesThroughTheVentsBothWays()
    {
        Play("Level1", TakeEmp);
        var creature = Find<Creature>("Creature");
        var ventRoom3 = Find<Ventilation>("VentRoom3");

        // 24 frames left keep the creature out of the vent's range. The 25th brings it in, which
        // plays the vent sound, opens and outlines the vent and shows the Space hint.
        Assert.DoesNotContain("sound vent", Run("E", "LeftArrow 24"));
        Assert.Contains("sound vent", Run("LeftArrow 1"));
        Assert.Equal("ventOpen", ventRoom3.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(ventRoom3.outline.enabled);
        Assert.NotNull(GameObject.Find("SpaceHint"));
        Assert.True(GameManager.instance.ventInRange);

        // Going through takes 100 frames in all: 30 to dissolve and close the vent with control
        // off, 30 more to reach the bedroom end at (42, -49.5), and 40 to fade back in with
        // control restored.
        Run("Space", "wait 30");
        Assert.Equal(0, creature.dissolve.fade);
        Assert.False(creature.characterController.enabled);
        Assert.Equal("ventClosed", ventRoom3.GetComponent<SpriteRenderer>().sprite.name);
        Run("wait 30");
        Assert.Equal(new Vector2(42, -49.5f), (Vector2)creature.transform.position);
        Run("wait 40");
        Assert.Equal(1, creature.dissolve.fade);
        Assert.True(creature.characterController.enabled);

        // Space at the bedroom end brings it back up to (-8.5, 6) within the same 100 frames,
        // fully visible again.
        Run("Space", "wait 100");
        Assert.Equal(new Vector2(-8.5f, 6), (Vector2)creature.transform.position);
        Assert.Equal(1, creature.dissolve.fade);
    }

    [Fact]
    public void InTheBedroomTheCreatureKeepsControlUntilItLeaves()
    {
        // After ToBedroom the creature is below: the rotating light stays, and there is no red
        // light and no timer.
        Play("Level1", TakeEmp, ToBedroom);
        var game = GameManager.instance;
        var selector = game.characterSelector;
        var camera = game.cameraController.transform;

        Assert.False(game.inMainRoom);
        Assert.NotNull(GameObject.Find("RotatingLight"));
        Assert.Null(GameObject.Find("RedLight"));
        Assert.Null(GameObject.Find("Timer"));
        // Waiting 600 frames, the length of the whole spell in the main room, does not give
        // control back here. The camera holds at x = 50 - 10 + 5 × 16/9 ≈ 48.89, y = -46.
        Run("wait 600");
        Assert.True(selector.character2.enabled && !selector.character1.enabled);
        Assert.Equal(new Vector2(50 - 10 + 5 * 16f / 9, -46), (Vector2)camera.position);

        Run("Space", "wait 100");
        Assert.True(game.inMainRoom);
        Assert.True(selector.character1.enabled && !selector.character2.enabled);
        Assert.Equal(new Vector2(5.625f, 2), (Vector2)camera.position);
    }

    [Fact]
    public void GizmosDrawTheLightConesTheCreaturesRangeAndTheGrabLine()
    {
        // After one frame the gizmos command prints the drawn shapes. Only the lines that start
        // with "line" are kept, 45 + 20 + 2 + 1 = 68 of them.
        Play("Level1");
        var lines = Run("wait 1", "gizmos").Split('\n').Where(l => l.StartsWith("line")).ToList();
        Assert.Equal(45 + 20 + 2 + 1, lines.Count);
        // 65 of these are red lines from y = 10 down to y = 5.5, the light cones. Of the other
        // three, the red grab line sits at index 65 and the cyan range line from x = -6 to 12.75
        // at index 66.
        Assert.Equal(65, lines.Count(l => l.Contains(", 10.00) -> (") && l.Contains(", 5.50) (255, 0, 0)")));
        Assert.Contains("line (-6.00, 6.00) -> (12.75, 6.00) (0, 255, 255) a=1.00", lines[66]);
        Assert.Contains("line (0.00, -1.50) -> (1.50, -1.50) (255, 0, 0) a=1.00", lines[65]);
    }
}
