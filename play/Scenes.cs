// The host's scenes, laid out in code with the objects their scripts need: Menu (the first), Level1
// and End. Sprites and sounds are named placeholders with no art. Level1, in world units: the main
// room's floor is at y -2.5 from x -10 to 30, room 3 above it (floor 5.5, x -10 to 10), the bedroom
// far below (floor -50, x 40 to 60).
using System;
using System.Collections.Generic;
using EPOOutline;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Builds each scene in code when Engine.Load calls it. It also leaves button and click set for
/// Commands to use on the scene that is now loaded.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks are built as 1 &lt;&lt; layer, so the ground mask is 64 and the girl's layer mask is
    /// 128.
    /// </summary>
    const int Ground = 6, GirlLayer = 7;

    /// <summary>The loaded scene's button, for hover, leave and click, and what a click runs.</summary>
    public static GameObject button;
    /// <summary>
    /// Each builder replaces this value, and Level1 sets it to null. Without that, a click in
    /// Level1 would still run the Menu's fades on objects that are already gone.
    /// </summary>
    public static Action click;

    /// <summary>
    /// This must run before Engine.Load, which looks the builder up by name and fails for a name
    /// that was never registered.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Level1", Level1);
        Engine.Register("End", End);
    }

    static void Menu()
    {
        var canvas = Obj("Menu", 0, 0);
        var menu = canvas.AddComponent<Canvas>();
        var title = Text(Obj("Title", 0, 2, canvas.transform), "Title");
        button = Obj("StartButton", 0, -1, canvas.transform);
        var label = Text(button, "Start");
        // Color32 converts to float channels, so this is roughly r 0.67, g 0.20, b 0.20 with alpha
        // 1.
        label.color = new Color32(171, 50, 50, 255);
        button.AddComponent<ButtonHover>().buttonText = label;

        var backdrop = Obj("Backdrop", 0, 0);
        Art(backdrop, "black").color = Color.black;
        var toBlack = backdrop.AddComponent<FadeToBlack>();
        var manager = Obj("MenuManager", 0, 0);
        toBlack.menuManager = manager.AddComponent<MenuManager>();
        var textFade = manager.AddComponent<TextFade>();
        textFade.buttonText = label;
        textFade.title = title;
        textFade.menu = menu;

        var music = Obj("IntroSoundManager", 0, 0);
        var intro = music.AddComponent<IntroSoundManager>();
        intro.musicIntro = Source(music, "intro", 5);
        intro.musicIntroLoop = Source(music, "introLoop", 10);
        intro.musicIntroLoop.loop = true;
        // Only the intro starts playing at load. The looping source is set up here but not
        // started.
        intro.musicIntro.Play();

        var timeline = Obj("Timeline", 0, 0);
        // Duration is in seconds, and a frame is 1/60 s, so 3 s spans 180 frames.
        timeline.AddComponent<PlayableDirector>().duration = 3;
        var player = timeline.AddComponent<TimelinePlayer>();
        player.controlPanel = canvas;
        // The lambda captures the locals, so the three fades run in this order on this scene's
        // objects each time click fires.
        click = () =>
        {
            textFade.Fade();
            toBlack.Fade();
            player.StartTimeLine();
        };
    }

    static void Level1()
    {
        var managers = Obj("GameManager", 0, 0);
        var game = managers.AddComponent<GameManager>();

        var sound = Obj("SoundManager", 0, 0);
        var sounds = sound.AddComponent<SoundManager>();
        sounds.sfxSource = sound.AddComponent<AudioSource>();
        sounds.lightMusicSource = sound.AddComponent<AudioSource>();
        sounds.darkMusicSource = sound.AddComponent<AudioSource>();
        // Dark music starts muted, so Show lists it as "muted" while it plays.
        sounds.darkMusicSource.mute = true;
        sounds.loopLight = Clip("loopLight", 8);
        sounds.loopDark = Clip("loopDark", 8);

        var hints = Obj("Hints", 0, 0).AddComponent<DisplayHint>();
        // DisplayHint looks hints up by the Hint's integer value, so this order puts SpaceHint at
        // index 0 and EHint at index 1.
        foreach (var name in new[] { "SpaceHint", "EHint" })
        {
            var hint = Obj(name, 0, -4, hints.transform);
            Art(hint, name);
            // Hints start hidden, 4 units below the Hints object.
            hint.SetActive(false);
            hints.hints.Add(hint);
        }

        var lights = Obj("Lights", 0, 0).AddComponent<LightController>();
        lights.lightSoundSFX = Clip("lightSwitch", 1);
        var rotating = Obj("RotatingLight", 4, 10);
        Art(rotating, "light");
        // The light starts at 180°, the middle of the 160 to 200 range set below.
        rotating.transform.rotation = Quaternion.Euler(0, 0, 180);
        var sweep = rotating.AddComponent<RotatingLight>();
        sweep.rotationSpeed = 20;
        sweep.minAngle = 160;
        sweep.maxAngle = 200;
        var mainLight = Obj("MainRoomLight", 10, 4);
        Art(mainLight, "light");
        lights.lights.AddRange(new[] { rotating, mainLight });
        // One red light sits at the main room light's spot (10, 4) and the other at (0, 10). Both
        // start inactive.
        foreach (var (x, y) in new[] { (10f, 4f), (0f, 10f) })
        {
            var red = Obj("RedLight", x, y);
            Art(red, "redLight");
            red.SetActive(false);
            lights.redLights.Add(red);
        }
        var saveLight = Obj("SaveLight", -3, 10);
        Art(saveLight, "saveLight");
        saveLight.transform.rotation = Quaternion.Euler(0, 0, 180);
        saveLight.AddComponent<SaveLight>().innerAngle = 20;

        // Positions are box centres. The main floor is 40 wide and 1 high at (10, -3), so it spans
        // x -10 to 30 with its top at y -2.5. Room 3's top is at 5.5 and the bedroom floor's top
        // is at -50.
        foreach (var (name, x, y, width) in new[] { ("Floor", 10f, -3f, 40f), ("Room3Floor", 0f, 5f, 20f), ("BedroomFloor", 50f, -50.5f, 20f) })
        {
            Box(name, x, y, width, 1).layer = Ground;
        }
        // Each wall is 1 wide and 5 high. The one at (-10.5, 0) covers x -11 to -10 and y -2.5 to
        // 2.5, standing at the main floor's left end. The room 3 walls stand on y 5.5, and the
        // bedroom walls cover y -50 to -45.
        foreach (var (x, y) in new[] { (-10.5f, 0f), (-10.5f, 8f), (10.5f, 8f), (39.5f, -47.5f), (60.5f, -47.5f) })
        {
            Box("Wall", x, y, 1, 5);
        }

        // The girl is 2 high, centred at y -1.5, so her feet rest on the floor top at -2.5. Her
        // ground ray of 1.1 reaches y -2.6, 0.1 below that top.
        var girl = Box("Human", 0, -1.5f, 1, 2);
        girl.tag = "Girl";
        girl.layer = GirlLayer;
        Art(girl, "girl");
        girl.AddComponent<Rigidbody2D>();
        var girlController = Controller(girl, 1.1f);
        var hands = girl.AddComponent<PickUpAndMove>();
        // Both points are children of the girl, so flipping her localScale.x to -1 moves them to
        // her other side.
        hands.grabDetect = Obj("grabDetect", 1.5f, 0, girl.transform).transform;
        hands.boxHolder = Obj("boxHolder", 1, 0, girl.transform).transform;
        // The mask is 128, the girl's own layer.
        hands.ignoreLayer = 1 << GirlLayer;
        hands.animator = girlController.animator;
        var steps = girl.AddComponent<footStepSound>();
        steps.audioSource = girl.AddComponent<AudioSource>();
        steps.stepSounds = new List<AudioClip> { Clip("step1", 0.4f), Clip("step2", 0.4f) };

        // The creature is 1 high, centred at y 6, so its bottom rests on room 3's floor at 5.5.
        // Its 0.6 ray reaches 5.4.
        var creatureObject = Box("Creature", -6, 6, 1, 1);
        creatureObject.tag = "Creature";
        Art(creatureObject, "creature").material.SetFloat("_Fade", 1);
        var creature = creatureObject.AddComponent<Creature>();
        creature.dissolve = creatureObject.AddComponent<Dissolve>();
        creature.gameManager = game;
        creature.respawnPosition = Obj("CreatureRespawn", -6, 6).transform;
        var creatureController = Controller(creatureObject, 0.6f);
        var interaction = creatureObject.AddComponent<CreatureInteraction>();
        // The interaction starts disabled. The selector gets it below.
        interaction.enabled = false;
        interaction.creatureScript = creature;
        interaction.creatureObject = creatureObject;
        // The room 3 vent is near the left wall at x -8.5. The bedroom vent sits just above the
        // bedroom floor at y -50. Both are triggers.
        interaction.ventRoom3 = Vent("VentRoom3", -8.5f, 6);
        interaction.ventBedroom = Vent("VentBedroom", 42, -49.5f);
        creatureObject.AddComponent<Rigidbody2D>();
        // This trigger covers x 40 to 60 and y -50.5 to -41.5, the whole bedroom.
        Box("Bedroom", 50, -46, 20, 9).GetComponent<BoxCollider2D>().isTrigger = true;

        var selector = Obj("CharacterSelector", 0, 0).AddComponent<CharacterSelector>();
        selector.character1 = girlController;
        selector.character2 = creatureController;
        selector.creatureInteraction = interaction;

        var camera = Obj("Main Camera", 0, 2);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraController>();
        // The bounds are world rectangles. The main room spans x -10 to 30 and y -3 to 17; the
        // bedroom spans x 40 to 60 and y -51 to -41.
        follow.mainRoomBoundaries = RoomBounds("MainRoomBounds", 10, 7, 40, 20);
        follow.bedroomBoundaries = RoomBounds("BedroomBounds", 50, -46, 20, 10);

        // The box is 1 high at y -2, so it rests on the floor top at -2.5.
        var box = Box("Box", -4, -2, 1, 1);
        Art(box, "box");
        box.AddComponent<Rigidbody2D>();
        var boxScript = box.AddComponent<BoxScript>();
        boxScript.collider2d = box.GetComponent<BoxCollider2D>();
        boxScript.outline = Outline(box);

        var container = Obj("EMPContainer", 6, -2);
        var empBox = container.AddComponent<EMPBoxScript>();
        // Children take local positions, so the closed box is at (6, -2). The device, 0.5 high at
        // local y -0.25, rests on the floor at -2.5 and stays inactive until set active.
        empBox.box = Box("ClosedBox", 0, 0, 1, 1, container.transform);
        empBox.box.tag = "ContainerBox";
        Art(empBox.box, "containerClosed");
        empBox.device = Box("EMPDevice", 0, -0.25f, 0.5f, 0.5f, container.transform);
        Art(empBox.device, "emp");
        var device = empBox.device.AddComponent<EMPDevice>();
        device.gameManager = game;
        device.pickSound = Source(managers, "empPickUp", 1);
        empBox.device.SetActive(false);
        empBox.gameManager = game;
        empBox.openBoxSprite = new Sprite { name = "containerOpen" };
        empBox.boxOpen = Source(container, "boxOpen", 1);
        empBox.outline = Outline(container);

        // The door is 2 high at x 28, standing on the floor just inside its right end at 30.
        var door = Box("Door", 28, -1.5f, 1, 2);
        door.tag = "Door";
        var doorScript = door.AddComponent<DoorScript>();
        doorScript.doorClosed = Art(door, "doorClosed").sprite;
        doorScript.doorNoCard = new Sprite { name = "doorNoCard" };
        doorScript.doorOpen = new Sprite { name = "doorOpen" };
        doorScript.cardGoodSound = Clip("cardGood", 1);
        doorScript.cardBadSound = Clip("cardBad", 1);

        // The scientist covers y -50 to -48 on the bedroom floor. It is a trigger, so nothing
        // collides with it.
        var scientistObject = Box("SleepingScientist", 56, -49, 3, 2);
        scientistObject.GetComponent<BoxCollider2D>().isTrigger = true;
        Art(scientistObject, "scientist");
        var scientist = scientistObject.AddComponent<SleepingScientist>();
        scientist.outline = Outline(scientistObject);
        // Up and out of the bedroom, over to the main room's floor beyond the container.
        scientist.throwDirection = new Vector2(-3.75f, 16);
        // The card starts inactive. When active it has a body and a KeyCardScript, which hands it
        // to the girl on touch.
        scientist.KeyCard = Box("KeyCard", 53, -49.5f, 0.5f, 0.25f);
        Art(scientist.KeyCard, "keyCard");
        scientist.KeyCard.AddComponent<Rigidbody2D>();
        scientist.KeyCard.AddComponent<KeyCardScript>().gameManager = game;
        scientist.KeyCard.SetActive(false);

        // The overlay and timer are children of the camera, so they keep their offsets as it
        // moves. The timer sits 4 units above the camera's centre.
        var overlay = Obj("Overlay", 0, 0, camera.transform);
        Art(overlay, "black").color = Color.black;
        overlay.AddComponent<FadeIn>();
        var timer = Obj("Timer", 0, 4, camera.transform);
        var timerText = Text(timer, "");
        timer.SetActive(false);

        // These links are set before any Awake, because Engine.Load awakens components only after
        // the builder returns.
        game.characterSelector = selector;
        game.lightController = lights;
        game.cameraController = follow;
        game.timerText = timerText;
        game.girlAnimator = girlController.animator;
        button = null;
        click = null;
    }

    static void End()
    {
        var screen = Obj("EndScreen", 0, 0);
        screen.AddComponent<Canvas>();
        Text(Obj("Message", 0, 2, screen.transform), "The End");
        button = Obj("PlayAgainButton", 0, -1, screen.transform);
        Text(button, "Play again");
        // Play again runs StartGame on a fresh MenuManager made in this scene.
        click = Obj("MenuManager", 0, 0).AddComponent<MenuManager>().StartGame;
    }

    /// <summary>
    /// The parent is set first, so x and y are local to it. Without a parent they are world
    /// coordinates.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// The collider is centred on the object, so width and height extend half each way from x and
    /// y.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, Transform parent = null)
    {
        var o = Obj(name, x, y, parent);
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    /// <summary>
    /// The object and its bounds share the centre (x, y). The bounds have zero depth.
    /// </summary>
    static Renderer RoomBounds(string name, float x, float y, float width, float height)
    {
        var bounds = Obj(name, x, y).AddComponent<Renderer>();
        bounds.bounds = new Bounds(new Vector3(x, y, 0), new Vector3(width, height, 0));
        return bounds;
    }

    /// <summary>
    /// The sprite is a named placeholder. The renderer is returned so callers can set its colour or
    /// material.
    /// </summary>
    static SpriteRenderer Art(GameObject o, string sprite)
    {
        var renderer = o.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = sprite };
        return renderer;
    }

    static TextMeshProUGUI Text(GameObject o, string text)
    {
        var label = o.AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Length is in seconds.
    /// </summary>
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static AudioSource Source(GameObject o, string clip, float length)
    {
        var source = o.AddComponent<AudioSource>();
        source.clip = Clip(clip, length);
        return source;
    }

    /// <summary>
    /// Outlines start off, so Show lists "outline" only after a script enables one.
    /// </summary>
    static Outlinable Outline(GameObject o)
    {
        var outline = o.AddComponent<Outlinable>();
        outline.enabled = false;
        return outline;
    }

    /// <summary>
    /// Speed 3.75 replaces the class default of 5 for both characters. The animator made here is
    /// the one the other scripts are handed.
    /// </summary>
    static CharacterControllerV2 Controller(GameObject o, float groundCheckDistance)
    {
        var controller = o.AddComponent<CharacterControllerV2>();
        controller.speed = 3.75f;
        controller.groundLayer = 1 << Ground;
        controller.groundCheckDistance = groundCheckDistance;
        controller.animator = o.AddComponent<Animator>();
        return controller;
    }

    /// <summary>
    /// A vent is a 1 by 1 trigger with a closed sprite shown and an open sprite held ready.
    /// </summary>
    static Transform Vent(string name, float x, float y)
    {
        var vent = Box(name, x, y, 1, 1);
        vent.GetComponent<BoxCollider2D>().isTrigger = true;
        var script = vent.AddComponent<Ventilation>();
        script.closedVent = Art(vent, "ventClosed").sprite;
        script.openVent = new Sprite { name = "ventOpen" };
        script.ventAudio = Clip("vent", 0.5f);
        script.outline = Outline(vent);
        return vent.transform;
    }
}
