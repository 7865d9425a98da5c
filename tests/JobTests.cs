using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing a player can do, played through the start as a player would.
/// </summary>
public class JobTests {
    /// <summary>
    /// Drains the lamp: the first gate opens and the light reserve fills.
    /// </summary>
    internal static readonly string[] DrainLamp = { "mouse 2 3", "click 0 20" };
    /// <summary>
    /// Invisible past the camera room, then drains the radio: the second gate opens and the sound
    /// reserve fills.
    /// </summary>
    static readonly string[] ToGuard = [.. DrainLamp, "key I", "key D 250", "mouse 15 3", "click 0 20"];

    /// <summary>
    /// Only valid once the level is loaded; before that Get throws.
    /// </summary>
    internal static PlayerController Player => Program.Get<PlayerController>("Player");
    internal static float X => Player.transform.position.x;

    internal static void Play(params string[] commands) {
        // Every call starts again from the start screen, so one test can play several runs.
        Program.Start();
        Program.Run("button Start");
        foreach (var command in commands) Program.Run(command);
    }

    internal static bool Shown(string name) {
        // Inactive objects are found too, so a hidden one gives false instead of failing.
        return Engine.Objects.First(o => o.name == name).activeInHierarchy;
    }

    internal static bool Locked(string gate) {
        return Program.Get<Collider2D>(gate).enabled;
    }

    [Fact]
    public void StartButtonLoadsTheLevel() {
        Program.Start();
        Assert.Null(Object.FindObjectOfType<PlayerController>());
        Program.Run("button Start");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.NotNull(Object.FindObjectOfType<PlayerController>());
    }

    [Fact]
    public void WalkRightAndLeftUntilTheLockedGate() {
        Play("key D 10");
        // Ten frames move the player 0.6, which is 0.06 a frame.
        Assert.Equal(0.6f, X, 3);
        Assert.True(Program.Get<Animator>("Player").GetBool("Walking"));
        Program.Run("key A 5");
        Assert.Equal(0.3f, X, 3);
        Assert.Equal(-1, Player.transform.localScale.x);
        // A stays held beside D for the next five frames, and the player still moves right at the
        // same speed.
        Input.Press(KeyCode.A);
        Program.Run("key D 5");
        Assert.Equal(0.6f, X, 3);
        Assert.Equal(1, Player.transform.localScale.x);
        Program.Run("key D 200");
        // Both boxes are 1 wide, so the player's centre stops half a unit before the gate's left
        // edge at 4.5, near 4.
        Assert.InRange(X, 3.9f, 4f);
        Program.Run("wait 1");
        Assert.False(Program.Get<Animator>("Player").GetBool("Walking"));
    }

    [Fact]
    public void HoverSelectsASourceAndSetsTheCursor() {
        Play("mouse 2 3");
        Assert.Same(Program.Get<Source>("Lamp"), Player.CurrentSource);
        Assert.Equal("light", Cursor.Current.name);
        Program.Run("mouse 15 3");
        Assert.Same(Program.Get<Source>("Radio"), Player.CurrentSource);
        Assert.Equal("sound", Cursor.Current.name);
        Program.Run("mouse 0 6");
        Assert.Null(Player.CurrentSource);
    }

    [Fact]
    public void DrainMovesFromTheSourceIntoTheReserve() {
        Play("mouse 2 3", "click 0 10");
        // Ten frames take 50, which is 5 a frame. The slider shows the reserve over 100.
        Assert.Equal(50, Program.Get<Source>("Lamp").CurrentResourceAmount);
        Assert.Equal(0.5f, Program.Get<Slider>("LightSlider").value, 3);
        Assert.Equal(0.5f, Program.Get<SpriteRenderer>("Lamp").color.a, 3);
        Assert.Equal(0.3f, Program.Get<SpriteRenderer>("LampShade").color.a, 3);
        Program.Run("mouse 15 3");
        Program.Run("click 0 2");
        // Two frames move 10 from the radio into the sound reserve.
        Assert.Equal(0.1f, Program.Get<Slider>("SoundSlider").value, 3);
        Assert.Equal(0.9f, Program.Get<AudioSource>("Radio").volume, 3);
        Assert.Equal(0.7f, Program.Get<AudioSource>("Radio").pitch, 3);
        Program.Run("mouse 2 3");
        Program.Run("click 0 15");
        // Fifteen frames would take 75, but only 50 are left, so the lamp stops at 0 and the
        // reserve at 100.
        Assert.Equal(0, Program.Get<Source>("Lamp").CurrentResourceAmount);
        Assert.Equal(100, Player.CurrentLightSource);
    }

    [Fact]
    public void RefillNeedsAPositiveReserve() {
        Play("mouse 2 3", "click 1 2");
        Assert.Equal(100, Program.Get<Source>("Lamp").CurrentResourceAmount);
        // Four drain frames put 20 into the reserve, and two refill frames give 10 of it back: the
        // lamp holds 90 and the reserve 10.
        Program.Run("click 0 4");
        Program.Run("click 1 2");
        Assert.Equal(90, Program.Get<Source>("Lamp").CurrentResourceAmount);
        Assert.Equal(10, Player.CurrentLightSource);
    }

    [Fact]
    public void AnEmptiedLampOpensItsGate() {
        // Nineteen frames leave 5 in the lamp; the twentieth empties it and opens Gate1.
        Play("mouse 2 3", "click 0 19");
        Assert.True(Locked("Gate1"));
        Program.Run("click 0");
        Assert.False(Locked("Gate1"));
        Assert.True(Locked("Gate2"));
        Program.Run("key D 120");
        Assert.True(X > 6);
    }

    [Fact]
    public void InvisibilityFadesHoldsAndFadesBack() {
        Play([.. DrainLamp, "key I", "wait 40"]);
        Assert.True(Player.InvisFlag);
        Assert.Equal(0, Player.CurrentLightSource);
        Assert.Equal(0.7f, Program.Get<SpriteRenderer>("Player").color.a, 0.015f);
        Program.Run("wait 250");
        Assert.True(Player.InvisFlag);
        Program.Run("wait 100");
        Assert.False(Player.InvisFlag);
        Assert.Equal(1, Program.Get<SpriteRenderer>("Player").color.a, 0.015f);
    }

    [Fact]
    public void TheCameraRoomSeesOnlyAVisiblePlayer() {
        // The camera room spans x 12 to 14. Only an invisible player gets past it; a visible one
        // ends the game and stops moving.
        Play([.. DrainLamp, "key I", "key D 250"]);
        Assert.False(Shown("GameOverImage"));
        Assert.True(X > 14.5f);
        Play([.. DrainLamp, "key D 250"]);
        Assert.True(Shown("GameOverImage"));
        var x = X;
        Program.Run("key D 5");
        Assert.Equal(x, X);
    }

    [Fact]
    public void TheGuardEndsTheGameUnlessKnockedOut() {
        Play([.. ToGuard, "key D 100"]);
        Assert.True(Shown("GameOverImage"));
        // The guard stands at (20, 0). Clicking it knocks it out and spends the whole sound
        // reserve.
        Play([.. ToGuard, "mouse 20 0", "click 0", "key D 100"]);
        Assert.False(Shown("Guard"));
        Assert.True(Shown("GuardDown"));
        Assert.Equal(0, Player.CurrentSoundSource);
        Assert.False(Shown("GameOverImage"));
        Assert.True(X > 20.5f);
    }

    [Fact]
    public void ANoteShowsUntilTheNextClick() {
        // The open note freezes input, so walking does nothing until the next click.
        Play("mouse 7 3", "click 0", "key D 5");
        var story = Program.Get<Image>("StoryImage");
        Assert.Equal("note1", story.sprite.name);
        Assert.Equal(1, story.color.a);
        Assert.Equal(0, X);
        Program.Run("click 0");
        Assert.Equal(0, story.color.a);
        Assert.False(Player.InputControlLatch);
    }

    [Fact]
    public void CamerasFollowThePlayerButNotInACamBlocker() {
        Play("key D 10");
        Assert.Contains("main=0.6,2,-15 follow=0.6,1.92,-15", Program.Run("wait 1"));
        Play([.. DrainLamp, "key D 150"]);
        Assert.InRange(Program.Get<Transform>("MainCamera").position.x, 7.4f, 7.6f);
        Assert.Equal(X, Program.Get<Transform>("FollowCamera").position.x, 0.1f);
        Program.Run("key D 35");
        Assert.Equal(X, Program.Get<Transform>("MainCamera").position.x);
    }

    [Fact]
    public void ATeleportGateMovesThePlayerPastItsCouple() {
        Play([.. ToGuard, "mouse 20 0", "click 0", "key D 120"]);
        Assert.InRange(X, 42, 43);
    }

    [Fact]
    public void TheSoldierWalksRightAndStopsAtItsTarget() {
        Play("wait 20");
        // The soldier covers 2 in 20 frames, which is 0.1 a frame, and stands still at its target.
        Assert.Equal(2, Program.Get<Transform>("Soldier").position.x, 0.01f);
        Program.Run("wait 100");
        Assert.InRange(Program.Get<Transform>("Soldier").position.x, 9.9f, 10.1f);
        Assert.Equal(0, Program.Get<Rigidbody2D>("Soldier").velocity.x);
    }

    [Fact]
    public void TheFilledEndLampLeadsToTheEndQuestion() {
        // Seventeen refill frames raise the end lamp from 100 to 185 and the End button is still
        // hidden; the eighteenth brings it to 190 and shows it.
        Play("key U", "mouse 45 3", "click 1 17");
        Assert.StartsWith("no button End", Program.Run("button End"));
        Program.Run("click 1");
        Assert.Equal(190, Program.Get<Source>("EndLamp").CurrentResourceAmount);
        Program.Run("button End");
        Assert.True(Shown("EndGameQuestion"));
        Assert.False(Shown("SaveTheWorld"));
        Program.Run("button Save");
        Assert.True(Shown("SaveTheWorld"));
        Program.Run("button Fck");
        Assert.True(Shown("FckTheWorld"));
    }

    [Fact]
    public void TheTestKeyFillsBothReserves() {
        Play("key U");
        // A slider value of 1 means a full reserve of 100.
        Assert.Equal(1, Program.Get<Slider>("LightSlider").value);
        Assert.Equal(1, Program.Get<Slider>("SoundSlider").value);
    }
}
