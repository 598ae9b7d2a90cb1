/*
 * Drives the level that Program.Load builds through Program.Play, one frame per input line, and
 * checks the state of the player, the menus, the hazards, the platform and the cameras. xUnit
 * makes a new instance for each test, so the field initializer runs Load each time; that unloads
 * the previous test's objects and resets the scene, the time scale and the keys. Other static
 * state, such as AudioListener.volume, Time.time and quitting handlers, carries over. Get searches
 * this test's own level array, so it also finds inactive or unloaded objects that GameObject.Find
 * misses.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: its tests run in turn over the stand-in's static state.
public class JobTests
{
    readonly GameObject[] level = Program.Load();

    GameObject Get(string name) => Array.Find(level, g => g.name == name);

    PlayerMovement Movement => Get("Player").GetComponent<PlayerMovement>();

    Rigidbody2D Body(string name) => Get(name).GetComponent<Rigidbody2D>();

    void Play(params string[] lines) => Array.ForEach(lines, line => Program.Play(level, line));

    int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void StartButtonLoadsTheNextScene()
    {
        Play("Canvas.btnStart");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void QuitButtonQuits()
    {
        bool quit = false;
        // Main is not run here, so no handler ends the process; this flag only records that
        // quitting was raised.
        Application.quitting += () => quit = true;
        Play("Canvas.btnQuit");
        Assert.True(quit);
    }

    [Fact]
    public void ArrowsWalkAndTurnThePlayer()
    {
        Play("RightArrow", "RightArrow");
        Assert.Equal(10, Body("Player").velocity.x);
        Assert.True(Movement.slimeMove.isPlaying);
        Assert.Equal(1, Movement.animator.GetFloat("Speed"));
        Play("LeftArrow", "LeftArrow");
        Assert.Equal(-10, Body("Player").velocity.x);
        Assert.Equal(180, Get("Player").transform.rotation.eulerAngles.y);
        Play("", "");
        Assert.False(Movement.slimeMove.isPlaying);
        Assert.Equal(0, Movement.animator.GetFloat("Speed"));
    }

    [Fact]
    public void SpaceJumpsOnceFromTheGroundAndGravityFollowsTheJump()
    {
        Rigidbody2D body = Body("Player");
        Play("Space", "Space");
        Assert.Equal(5, body.velocity.y);
        Assert.True(Movement.slimeJump.isPlaying);
        Assert.Equal(0, body.gravityScale);
        body.velocity = default;
        // Space is still held from the frame before, so Input reports it held but not pressed, and
        // no new jump is expected.
        Play("Space");
        Assert.Equal(0, body.velocity.y);

        // y 5 puts the player well above the ground's top at y -0.5.
        body.transform.position = new Vector3(0, 5, 0);
        body.velocity = new Vector2(0, -1);
        Play("", "");
        Assert.True(Movement.animator.GetBool("isJumping"));
        Assert.Equal(5, body.gravityScale);
        body.velocity = new Vector2(0, 1);
        Play("");
        Assert.Equal(2.5f, body.gravityScale);
        // The previous frame released Space, so it counts as pressed again here, yet the velocity
        // is expected to stay at 1 away from the ground.
        Play("Space", "Space");
        Assert.Equal(1, body.gravityScale);
        Assert.Equal(1, body.velocity.y);
    }

    [Fact]
    public void EscapeAndResumePauseAndUnpause()
    {
        GameObject panel = Get("PausePanel");
        foreach (string resume in new[] { "Escape", "PauseCanvas.ButtonResume" })
        {
            // Escape arrives in the second frame, while the walking sound is already playing, so
            // the pause can be seen stopping it.
            Play("RightArrow", "RightArrow Escape");
            Assert.Equal((0f, true, false, false), (Time.timeScale, panel.activeSelf, Movement.slimeMove.isPlaying, Movement.animator.enabled));
            Play("RightArrow", "RightArrow " + resume);
            Assert.Equal((1f, false, true, true), (Time.timeScale, panel.activeSelf, Movement.slimeMove.isPlaying, Movement.animator.enabled));
        }

        Play("Escape");
        panel.SetActive(false);
        Play("PauseCanvas.ButtonResume");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MainMenuButtonLoadsTheSceneBefore()
    {
        Play("Escape", "PauseCanvas.ButtonMainMenu");
        Assert.Equal((0, 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void OptionsMenuOpensClosesAndSetsTheVolume()
    {
        Play("PauseCanvas.OptionButton");
        Assert.True(Get("OptionsMenu").activeSelf);
        Play("PauseCanvas.GoBack", "Slider.value=0.25");
        Assert.False(Get("OptionsMenu").activeSelf);
        Assert.Equal(0.25f, AudioListener.volume);
    }

    [Fact]
    public void CheckpointsMoveTheRespawnPointForward()
    {
        Play("Checkpoint.OnTriggerEnter2D");
        Assert.Same(Get("Checkpoint"), SpikeDeath.instance.respawnPoint);
        // Words run in order, so touching the earlier checkpoint after the later one must not move
        // the respawn point back.
        Play("Checkpoint2.OnTriggerEnter2D", "Checkpoint.OnTriggerEnter2D");
        Assert.Same(Get("Checkpoint2"), SpikeDeath.instance.respawnPoint);
    }

    [Fact]
    public void SpikesAndLavaSendOnlyThePlayerBack()
    {
        Transform player = Get("Player").transform;
        AudioSource pop = SpikeDeath.instance.popSound;
        foreach (string hazard in new[] { "Spikes", "Lava" })
        {
            player.position = new Vector3(7, 0, 0);
            // Sent directly with the ground's collider, skipping Play, which always passes the
            // player's; the hazard is expected to ignore it.
            Get(hazard).SendMessage("OnTriggerEnter2D", Get("Ground").GetComponent<Collider2D>());
            Assert.Equal(7, player.position.x);
            Assert.False(pop.isPlaying);
            Play(hazard + ".OnTriggerEnter2D");
            Assert.Equal(Get("StartPoint").transform.position, player.position);
            Assert.True(pop.isPlaying);
            pop.Stop();
        }
    }

    [Fact]
    public void PlatformHeadsForBAndTurnsBackThere()
    {
        Rigidbody2D body = Body("Platform");
        Play("");
        Assert.Equal(new Vector2(2, 0), body.velocity);
        // At 2 units a second and 0.02 s a frame, the platform gains 0.04 a frame, so the 2 units
        // to PointB take 50 frames; the remaining frames give it room to turn and come back below
        // x 21.8.
        for (int frame = 0; frame < 60; frame++)
        {
            Play("");
        }
        Assert.Equal(new Vector2(-2, 0), body.velocity);
        Assert.True(body.transform.position.x < 21.8f);
    }

    [Fact]
    public void BackgroundMovesWithTheCamera()
    {
        Get("Player").transform.position = new Vector3(10, 0, 0);
        Play("", "");
        Assert.Equal(10 * 0.5f, Get("Background").transform.position.x);
    }

    [Fact]
    public void RoomCameraFollowsThePlayersBodyOnly()
    {
        // The room camera starts inactive, so only Get finds it.
        GameObject cam = Get("CM vcam2");
        Play("Room.OnTriggerEnter2D");
        Assert.True(cam.activeSelf);
        Play("Room.OnTriggerExit2D");
        Assert.False(cam.activeSelf);

        Get("Player").GetComponent<Collider2D>().isTrigger = true;
        Play("Room.OnTriggerEnter2D");
        Assert.False(cam.activeSelf);
        cam.SetActive(true);
        Play("Room.OnTriggerExit2D");
        Assert.True(cam.activeSelf);
    }

    [Fact]
    public void LevelEndShowsTheCreditsWhoseButtonGoesToTheMenu()
    {
        Play("LevelEnd.OnTriggerEnter2D");
        Assert.Equal(2, Scene);
        // The scene load has unloaded Canvas, so GameObject.Find, and hence Play, would return
        // null for it; the unloaded object from the level array still receives the message
        // directly.
        Get("Canvas").SendMessage("btnEndStart");
        Assert.Equal(0, Scene);
    }
}
