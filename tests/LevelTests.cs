/*
 * Each test rebuilds the level with Level.Load and drives it with Level.Step lines, one 0.1 s
 * frame each. It then reads the player, camera, texts, Time and scene that Load and the stub
 * engine expose. Because the scene, input and Time are static, every test relies on Load clearing
 * them first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    static void Steps(params string[] lines) { foreach (var line in lines) Level.Step(line); }

    [Fact]
    public void RunsAndFacesTheWayItGoes()
    {
        Level.Load();
        Steps("right");
        // With a deltaTime of 0.1, an x of 0.5 after one right frame means a velocity of 5, and
        // the left frame moves the player back by the same 0.5.
        Assert.Equal(0.5f, Level.player.position.x, 3);
        Assert.True(Level.player.localScale.x > 0);
        Steps("left");
        Assert.True(Level.player.localScale.x < 0);
        Steps("");
        Assert.Equal(0f, Level.player.position.x, 3);
    }

    [Fact]
    public void JumpsFromTheGroundOnly()
    {
        Level.Load();
        var body = Level.player.GetComponent<Rigidbody2D>();
        Steps("jump");
        Assert.Equal(8f, body.velocity.y);
        body.velocity = default;
        // The first jump lifts the player to y 0.8, so the ground's top edge at -0.5 is 1.3 away,
        // beyond the 0.6 check radius.
        Steps("jump");
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void RespawnsAtTheStartOrTheLastCheckpoint()
    {
        Level.Load();
        Steps("right", "touch FallDetector");
        Assert.Equal(0f, Level.player.position.x);
        // A touch is sent before the frame moves the player, so the checkpoint is met at x 0.5 and
        // the later fall returns the player there, not to 1.
        Steps("right", "touch Checkpoint right", "touch Crystal1 touch FallDetector");
        Assert.Equal(0.5f, Level.player.position.x, 3);
    }

    [Fact]
    public void CameraEasesTowardThePlayerAheadOfItsFacing()
    {
        Level.Load();
        Steps("right");
        Assert.Equal(0.4f, Level.camera.position.x, 3);
        Steps("left");
        Assert.Equal(0.02f, Level.camera.position.x, 3);
    }

    [Fact]
    public void CountsCrystalsThatLeaveTheScene()
    {
        Level.Load();
        Steps("touch Crystal1 touch Checkpoint touch Crystal2");
        Assert.Equal("Crystals:2", Level.crystals.text);
        Assert.Null(GameObject.Find("Crystal1") ?? GameObject.Find("Crystal2"));
    }

    [Fact]
    public void TalksLineByLineInRangeOnly()
    {
        Level.Load();
        var square = GameObject.Find("Square");
        Steps("z");
        Assert.False(Level.dialogue.enabled);
        Steps("touch NPC z");
        Assert.True(Level.dialogue.enabled && square.activeSelf);
        Assert.Equal("trigafriendly: Im testing this", Level.dialogue.text);
        Steps("a");
        Assert.Equal("trigafriendly: for now...", Level.dialogue.text);
        Steps("z");
        Assert.False(Level.dialogue.enabled || square.activeSelf);
        Steps("leave NPC touch NPC z");
        Assert.Equal("trigafriendly: Im testing this", Level.dialogue.text);
    }

    [Fact]
    public void LoadsTheNextSceneTwoSecondsAfterTheEnd()
    {
        Level.Load();
        for (int frame = 1; frame < 30; frame++)
        {
            // The first touch schedules the change at clock 0 plus 2 s. Because 0.1f is slightly
            // over 0.1, twenty frames reach 2, so the index turns 2 at frame 20, and the touch at
            // frame 5 does not delay it.
            Steps(frame == 1 || frame == 5 ? "touch End" : "");
            Assert.Equal(frame < 20 ? 1 : 2, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void PausesResumesAndLeavesFromTheMenu()
    {
        Level.Load();
        // While the menu is hidden, "menu quit" is ignored. Once paused, deltaTime is 0.1 times a
        // timeScale of 0, so right does not move the player.
        Steps("menu quit", "escape", "right");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Level.player.position.x);
        Steps("escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Level.pause.Pausemenu.activeSelf);
        Steps("escape", "menu");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(Level.quit);
        Steps("quit");
        Assert.True(Level.quit);
    }
}
