/*
 * Runs Program.Main on a scripted list of moves with console input and output redirected, then
 * checks the printed status lines or inspects the objects left in the scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LootCrateTests {
    static string[] Run(string moves, params string[] args) {
        var output = new StringWriter();
        Console.SetIn(new StringReader(moves));
        Console.SetOut(output);
        Program.Main(args);
        // Each move's input line ends with a newline, so the split leaves one empty last element;
        // without debug output, element i is the status line for move i.
        return output.ToString().Split(Environment.NewLine);
    }

    [Fact]
    public void HoldingFireOpensTheCrate() {
        var lines = Run("enter P1\npress Fire1\nwait 2.5\n", "debug");
        Assert.StartsWith("enter P1: prompt=255", lines[0]);
        Assert.Contains("Crate Opened", lines);
        Assert.Contains("wait 2.5: prompt=0 state=0 active=False opened=1", lines);
    }

    [Fact]
    public void ReleasingOrLeavingStopsTheTimer() {
        // After 1.5 s held, a release and a fresh press, another 1.5 s gives state 1 but no
        // opening, and the crate opens only during the next second, so releasing restarts the
        // count.
        var lines = Run("enter P1\npress Fire1\nwait 1.5\nrelease Fire1\npress Fire1\nwait 1.5\nwait 1\n");
        Assert.Equal("release Fire1: prompt=255 state=0 active=True opened=0", lines[3]);
        Assert.Equal("wait 1.5: prompt=255 state=1 active=True opened=0", lines[5]);
        Assert.Equal("wait 1: prompt=0 state=0 active=False opened=1", lines[6]);
        lines = Run("enter P1\npress Fire1\nwait 1\nexit P1\nwait 2\n");
        Assert.Equal("wait 2: prompt=0 state=0 active=True opened=0", lines[4]);
    }

    [Fact]
    public void SecondPlayerOpensTheCrate() {
        // P1 leaves after 1 s while P2 keeps holding Fire2, and the crate still opens 2.5 s after
        // the press.
        Assert.Contains("wait 1.5: prompt=0 state=0 active=False opened=1", Run("enter P1\nenter P2\npress Fire2\nwait 1\nexit P1\nwait 1.5\n", "twoPlayer"));
    }

    [Fact]
    public void FireWithoutTouchingDoesNothing() {
        Assert.Contains("wait 2.5: prompt=255 state=0 active=True opened=0", Run("enter P1\npress Fire2\nwait 2.5\n", "twoPlayer"));
    }

    [Fact]
    public void EnableObjectRestoresColliderAndSprite() {
        Run("");
        var crate = GameObject.Find("LootCrate");
        var collider = crate.GetComponent<BoxCollider2D>();
        var sprite = crate.GetComponent<SpriteRenderer>();
        collider.enabled = false;
        sprite.color = new Color32(255, 255, 255, 0);
        crate.GetComponent<LootCrateScript>().EnableObject();
        Assert.True(collider.enabled);
        Assert.Equal(255, sprite.color.a);
    }
}
