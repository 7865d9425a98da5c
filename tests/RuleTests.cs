/*
 * Checks gameplay rules by starting play through the shared Play helper, setting up sources, gates
 * or player reserves, driving scripted input through Program.Run and asserting on the resulting
 * state. Gate state is read through Locked, guard visibility through Shown and player position
 * through X.
 */
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests {
    [Theory]
    [InlineData("Lamp")]
    [InlineData("Radio")]
    public void ADrainPastZeroGivesWhatWasLeftAndAnEmptySourceNothing(string name) {
        Play();
        var source = Program.Get<Source>(name);
        source.CurrentResourceAmount = 3;
        // With 3 left, a drain of 5 returns only -3 and clamps the amount at 0, so a further drain
        // of 5 returns 0.
        Assert.Equal(-3, source.AddResourceAmount(-5));
        Assert.Equal(0, source.CurrentResourceAmount);
        Assert.Equal(0, source.AddResourceAmount(-5));
    }

    [Theory]
    [InlineData(EventSendConditiion.Empty, 5, 5, true)]
    [InlineData(EventSendConditiion.Empty, 10, -5, false)]
    [InlineData(EventSendConditiion.FullUp, 98, -5, true)]
    [InlineData(EventSendConditiion.FullUp, 95, 5, false)]
    [InlineData(EventSendConditiion.HalfUp, 48, -5, true)]
    [InlineData(EventSendConditiion.HalfUp, 45, 5, false)]
    [InlineData(EventSendConditiion.None, 100, -5, false)]
    public void ASourceBroadcastsOnItsConditionBeforeTheChange(EventSendConditiion condition, float amount, float change, bool opens) {
        Play();
        var lamp = Program.Get<Source>("Lamp");
        lamp.EventSendCondition = condition;
        lamp.CurrentResourceAmount = amount;
        lamp.AddResourceAmount(change);
        Assert.Equal(opens, !Locked("Gate1"));
    }

    [Fact]
    public void ASourceBroadcastsOnlyOnce() {
        Play(DrainLamp);
        // Gate1 is relocked after DrainLamp has already fired, so the later key and click must not
        // reopen it, and the lamp stays at 5.
        Program.Get<Collider2D>("Gate1").enabled = true;
        Program.Run("key U");
        Program.Run("click 1");
        Assert.Equal(5, Program.Get<Source>("Lamp").CurrentResourceAmount);
        Assert.True(Locked("Gate1"));
    }

    [Fact]
    public void AGateOpensOnlyOnItsExactName() {
        Play();
        var gameManager = Object.FindObjectOfType<GameManager>();
        // Names match case-sensitively: "door1" leaves Gate1 locked, while "Door1" opens Gate1 and
        // leaves Gate2 locked.
        gameManager.BroadcastToAllGates("door1");
        Assert.True(Locked("Gate1"));
        gameManager.BroadcastToAllGates("Door1");
        Assert.False(Locked("Gate1"));
        Assert.True(Locked("Gate2"));
    }

    [Theory]
    [InlineData(99f, true)]
    [InlineData(98.9f, false)]
    public void KnockdownAndInvisibilityNeedNinetyNinePercent(float reserve, bool spent) {
        Play("mouse 20 0");
        Player.CurrentSoundSource = reserve;
        Player.CurrentLightSource = reserve;
        Program.Run("click 0");
        Program.Run("key I");
        Program.Run("wait 2");
        Assert.Equal(spent, !Shown("Guard"));
        Assert.Equal(spent, Player.InvisFlag);
        Assert.Equal(spent ? 0 : reserve, Player.CurrentSoundSource);
        Assert.Equal(spent ? 0 : reserve, Player.CurrentLightSource);
    }

    [Fact]
    public void InputIsFrozenWhileLatchedAndFreeAfterResume() {
        Play("mouse 2 3");
        Player.GameOver();
        Program.Run("key D 5");
        Program.Run("key U");
        Program.Run("mouse 7 3");
        Program.Run("click 0");
        // None of the latched inputs moved the player, raised light or showed the story image, yet
        // the latch is clear afterwards.
        Assert.Equal(0, X);
        Assert.Equal(0, Player.CurrentLightSource);
        Assert.Equal(0, Program.Get<UnityEngine.UI.Image>("StoryImage").color.a);
        Assert.False(Player.InputControlLatch);
        Program.Run("key D 5");
        // The next D press moves X to 0.3, to three decimal places.
        Assert.Equal(0.3f, X, 3);
    }
}
