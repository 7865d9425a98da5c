// The start: plays the Unity engine's part. It builds the game's two scenes in code, as their scene files
// would, reads commands from standard input, runs their frames and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Start();
        Console.WriteLine(Screen());
        // Each input line is one command, and its answer is printed right away, until standard
        // input ends.
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Registers the scenes by build index and loads the start screen, the pointer off the level.
    /// </summary>
    public static void Start() {
        // Build index 0 is the start screen and 1 the level, which is what Screen's scene number
        // and the Start button rely on.
        Engine.Scenes[0] = BuildStartScreen;
        Engine.Scenes[1] = BuildLevel;
        // Keys still held from an earlier run are dropped, so every call to Start begins with
        // nothing pressed.
        Input.Release();
        // At y 10 the pointer is above every placed object (the highest sit at y 3), so hover
        // picks nothing until a mouse command.
        Engine.Pointer = new Vector3(0, 10, 0);
        Engine.Load(0);
    }

    /// <summary>
    /// Runs one command's frames and returns what the screen shows after them, or why nothing changed.
    /// </summary>
    public static string Run(string line) {
        // Leading, trailing and repeated spaces are dropped.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        // Two words mean one frame. A third word must be a count above zero, so "key D 0", a bad
        // count or extra words fall to default.
        var counted = words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out frames) && frames > 0;
        switch (words.FirstOrDefault()) {
            // counted is tested first, so words[1] is read only when there are at least two words.
            case "key" when counted && words[1] is "A" or "D" or "I" or "U":
                // Parsing works because the allowed letters are KeyCode member names.
                Hold(Enum.Parse<KeyCode>(words[1]), frames);
                break;
            case "click" when counted && words[1] is "0" or "1":
                // Relies on Mouse1 coming right after Mouse0 in KeyCode, so 0 and 1 give the left
                // and right buttons.
                Hold(KeyCode.Mouse0 + int.Parse(words[1]), frames);
                break;
            case "wait" when words.Length == 2 && int.TryParse(words[1], out frames) && frames > 0:
                Hold(null, frames);
                break;
            // The invariant culture makes "2.5" parse the same in every locale.
            case "mouse" when words.Length == 3 && float.TryParse(words[1], CultureInfo.InvariantCulture, out var x)
                && float.TryParse(words[2], CultureInfo.InvariantCulture, out var y):
                Engine.Pointer = new Vector3(x, y, 0);
                // One frame runs so that hover reacts to the new pointer.
                Engine.Frame();
                break;
            case "button" when words.Length == 2:
                // Only buttons on active objects are found, so a button under an inactive parent
                // reports as not shown.
                var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                // No frame runs here, so the frame count stays the same.
                if (button == null) return "no button " + words[1] + " shown";
                button.onClick();
                Engine.Frame();
                break;
            default:
                return "can't read: " + line;
        }
        return Screen();
    }

    /// <summary>
    /// With a null key the frames pass with nothing pressed. The key is pressed again on each frame
    /// and released only after the last one, so nothing carries into the next command.
    /// </summary>
    static void Hold(KeyCode? key, int frames) {
        for (var i = 0; i < frames; i++) {
            if (key != null) Input.Press(key.Value);
            Engine.Frame();
        }
        Input.Release();
    }

    /// <summary>
    /// The named object's component, shown or not.
    /// </summary>
    public static T Get<T>(string name) {
        // This searches inactive objects too. It throws when no object has the name, so it only
        // works once the named object's scene is loaded.
        return Engine.Objects.First(o => o.name == name).GetComponent<T>();
    }

    public static string Screen() {
        var line = $"frame={Engine.FrameCount} scene={Engine.ActiveScene}";
        // The start screen has none of the objects read below, and Get would throw for them.
        if (Engine.ActiveScene != 1) return line;
        var player = Get<Transform>("Player");
        var story = Get<Image>("StoryImage");
        var radio = Get<AudioSource>("Radio");
        // A negative x scale means the player faces left.
        line += $" player={F(player.position.x)},{F(player.position.y)} facing={(player.localScale.x < 0 ? "left" : "right")}"
            + $" walking={Get<Animator>("Player").GetBool("Walking")} alpha={F(Get<SpriteRenderer>("Player").color.a)}"
            + $" light={F(Get<Slider>("LightSlider").value)} sound={F(Get<Slider>("SoundSlider").value)} cursor={Cursor.Current?.name}"
            + $" main={Position("MainCamera")} follow={Position("FollowCamera")}";
        foreach (var source in new[] { "Lamp", "Radio", "EndLamp" }) line += $" {source}={F(Get<Source>(source).CurrentResourceAmount)}";
        line += $" lampAlpha={F(Get<SpriteRenderer>("Lamp").color.a)} overlay={F(Get<SpriteRenderer>("LampShade").color.a)}"
            + $" volume={F(radio.volume)} pitch={F(radio.pitch)}";
        // A gate counts as locked while its collider is enabled.
        foreach (var gate in new[] { "Gate1", "Gate2" }) line += $" {gate}={(Get<Collider2D>(gate).enabled ? "locked" : "open")}";
        line += $" story={story.sprite?.name},{F(story.color.a)} soldier={F(Get<Transform>("Soldier").position.x)}";
        foreach (var shown in new[] { "GameOverImage", "Guard", "GuardDown", "EndGameCanvas", "EndGameQuestion", "SaveTheWorld", "FckTheWorld" }) {
            line += $" {shown}={(Get<Transform>(shown).gameObject.activeInHierarchy ? "on" : "off")}";
        }
        return line;
    }

    static string F(float value) {
        // Gives at most two decimals and no trailing zeros, with a dot in every locale: 2 gives
        // "2", 0.5 gives "0.5", 1.926 gives "1.93".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Position(string name) {
        var position = Get<Transform>(name).position;
        return $"{F(position.x)},{F(position.y)},{F(position.z)}";
    }

    static void BuildStartScreen() {
        var gameStart = new GameObject("GameStart").AddComponent<GameStart>();
        new GameObject("Start").AddComponent<Button>().onClick = gameStart.OnStartButtonClicked;
    }

    static GameObject Place(string name, float x, float y, GameObject parent = null) {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        // A child is placed at its own world coordinates; the parent only passes on whether it is
        // active.
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    /// <summary>
    /// The height is always 1 and the width defaults to 1.
    /// </summary>
    static void Box(GameObject gameObject, bool isTrigger, float width = 1) {
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        box.size = new Vector2(width, 1);
    }

    /// <summary>
    /// Sources sit at y 3, above the player's path, and use trigger colliders so the player walks
    /// through them. They start full at 100.
    /// </summary>
    static T Source<T>(string name, float x, EventSendConditiion condition, string eventTechName) where T : Source, new() {
        var gameObject = Place(name, x, 3);
        Box(gameObject, true);
        gameObject.AddComponent<SpriteRenderer>();
        var source = gameObject.AddComponent<T>();
        // Any type other than SoundSource counts as light.
        source.ResourceType = typeof(T) == typeof(SoundSource) ? ResourceTypeEnum.Sound : ResourceTypeEnum.Light;
        source.DefaultResourceAmount = 100;
        source.CurrentResourceAmount = 100;
        source.EventSendCondition = condition;
        source.EventTechName = eventTechName;
        return source;
    }

    /// <summary>
    /// The solid collider at player height blocks the way until the gate whose tech name is
    /// broadcast opens.
    /// </summary>
    static void Gate(string name, float x, string gateTechName) {
        var gameObject = Place(name, x, 0);
        Box(gameObject, false);
        var gate = gameObject.AddComponent<Gate>();
        gate.GateTechName = gateTechName;
        gate.GateLockedState = true;
    }

    static TeleportGate Teleport(string name, float x, float offset) {
        var gameObject = Place(name, x, 0);
        Box(gameObject, true);
        var teleport = gameObject.AddComponent<TeleportGate>();
        teleport.TransformOffset = new Vector3(offset, 0, 0);
        return teleport;
    }

    /// <summary>
    /// Left to right: the lamp opens the first gate, the note, a camera blocker, the camera room, the
    /// radio opening the second gate, the guard, the teleport to the end lamp. The soldier patrols below.
    /// </summary>
    static void BuildLevel() {
        var ui = new GameObject("UiManager").AddComponent<UiManager>();
        ui.StoryImage = new GameObject("StoryImage").AddComponent<Image>();
        ui.GameOverImage = new GameObject("GameOverImage").AddComponent<Image>();
        ui.EndGameQuestionGo = new GameObject("EndGameQuestion");
        var menu = ui.EndGameQuestionGo.AddComponent<GameOverMenu>();
        menu.saveTheWorldGo = Place("SaveTheWorld", 0, 0, ui.EndGameQuestionGo);
        menu.fckTheWorldGo = Place("FckTheWorld", 0, 0, ui.EndGameQuestionGo);
        Place("Save", 0, 0, ui.EndGameQuestionGo).AddComponent<Button>().onClick = menu.ClickedSaveTheWorld;
        Place("Fck", 0, 0, ui.EndGameQuestionGo).AddComponent<Button>().onClick = menu.ClickedFckTheWorld;
        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        var endGameCanvas = new GameObject("EndGameCanvas");
        // Hidden at first, so its End button cannot be found until something activates the canvas.
        endGameCanvas.SetActive(false);
        Place("End", 0, 0, endGameCanvas).AddComponent<Button>().onClick = gameManager.GameEndSequence;

        var player = Place("Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        Box(player, false);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        var playerController = player.AddComponent<PlayerController>();
        playerController.lightSlider = new GameObject("LightSlider").AddComponent<Slider>();
        playerController.soundSlider = new GameObject("SoundSlider").AddComponent<Slider>();
        var mainCamera = Place("MainCamera", 0, 2);
        // The tag lets the main camera be found by tag.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraManager>();
        var followCamera = Place("FollowCamera", 0, 2);
        followCamera.AddComponent<Camera>();
        followCamera.AddComponent<CameraFollow>().target = player.transform;

        var lamp = Source<LightSource>("Lamp", 2, EventSendConditiion.Empty, "Door1");
        lamp.gameObject.AddComponent<Light>();
        lamp.PBlackRenderer = Place("LampShade", 2, 3).AddComponent<SpriteRenderer>();
        Gate("Gate1", 5, "Door1");
        var note = Place("Note", 7, 3);
        Box(note, true);
        note.AddComponent<StoryNote>().TechName = "note1";
        var camBlocker = Place("CamBlocker", 9, 0);
        // A trigger two units wide, spanning x 8 to 10.
        camBlocker.tag = "CamBlocker";
        Box(camBlocker, true, 2);
        var cameraRoom = Place("CameraRoom", 13, 0);
        Box(cameraRoom, true, 2);
        cameraRoom.AddComponent<CameraRoom>();
        Source<SoundSource>("Radio", 15, EventSendConditiion.Empty, "Door2").gameObject.AddComponent<AudioSource>();
        Gate("Gate2", 17, "Door2");
        var guard = Place("Guard", 20, 0);
        Box(guard, true);
        var guardDown = Place("GuardDown", 20, -1);
        guardDown.AddComponent<SpriteRenderer>();
        guard.AddComponent<Enemy>().DespairGo = guardDown;
        var teleportIn = Teleport("TeleportIn", 23, -2);
        var teleportOut = Teleport("TeleportOut", 40, 2);
        // Each side is linked only after both exist, since each needs the other.
        teleportIn.TeleportCouple = teleportOut;
        teleportOut.TeleportCouple = teleportIn;
        // With condition None and no tech name, this lamp never opens a gate.
        var endLamp = Source<LightSource>("EndLamp", 45, EventSendConditiion.None, "");
        endLamp.gameObject.AddComponent<Light>();
        endLamp.gameObject.AddComponent<StartGameOverSeq>().EndGameCanvas = endGameCanvas;

        // The soldier patrols at y -5, below the player's path, toward a target at x 10.
        var soldier = Place("Soldier", 0, -5);
        soldier.AddComponent<Rigidbody2D>();
        Box(soldier, false);
        soldier.AddComponent<PatrolSoldier>().TargetPointTransform = Place("SoldierTarget", 10, -5).transform;
    }
}
