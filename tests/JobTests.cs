/*
 * xUnit facts drive the game only through Program.Step, at 0.1 s a frame, and check the public
 * scene objects. The constructor runs before every fact and steps until Level1 is built, so each
 * fact starts in a fresh level. Time.time and other statics still carry over between facts, so the
 * checks count frames rather than read clock values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class JobTests
{
    public JobTests()
    {
        Start();
        do Step(""); while (Engine.scene != "Level1");
    }

    /// <summary>
    /// Keys stay held through every frame, so a key-down such as Mouse0 registers only on the first
    /// frame.
    /// </summary>
    static void Frames(int count, string keys = "")
    {
        for (int i = 0; i < count; i++) Step(keys);
    }

    static Vector3 Position(GameObject o) => o.transform.position;
    static GameObject[] Shots() => Engine.objects.Where(o => o.name == "Shot").ToArray();

    [Fact]
    public void WalkPushesForwardOrBackwardAndSwapsLegs()
    {
        Frames(3, "W");
        var body = player.GetComponent<Rigidbody>();
        Assert.True(body.velocity.z > 0 && legsAfter.activeSelf && !legsBefore.activeSelf);
        Frames(1);
        Assert.True(legsBefore.activeSelf && !legsAfter.activeSelf);
        Frames(4, "W S");
        Assert.True(body.velocity.z < 0);
    }

    [Fact]
    public void TurnIsTurnSpeedDegreesASecond()
    {
        var turnSpeed = player.GetComponent<Player_Move>().turnSpeed;
        Frames(5, "A");
        // Five frames of A are 0.5 s of turning, which gives a negative angle. Ten frames of D
        // then give −0.5 + 1.0 = +0.5 s worth of turning.
        Assert.Equal(-turnSpeed * 0.5f, player.transform.rotation.angle, 3);
        Frames(10, "D");
        Assert.Equal(turnSpeed * 0.5f, player.transform.rotation.angle, 3);
    }

    [Fact]
    public void CameraStandsCameraHeightAlongZFromThePlayer()
    {
        Frames(3, "W");
        var at = Position(player);
        Assert.Equal(new Vector3(at.x, at.y, at.z + 20), Position(camera));
    }

    [Fact]
    public void LeftClickFiresOneShotFromTheSpawnPointCarryingThePortal()
    {
        Frames(2, "A");
        // Holding Mouse0 for two frames still gives only one key-down, hence a single shot.
        Frames(2, "Mouse0");
        var shot = Assert.Single(Shots());
        Assert.Equal(player.transform.rotation, shot.transform.rotation);
        Assert.Same(portal, shot.GetComponent<Projectile_Colls>().portal);
    }

    [Fact]
    public void ShotFliesPastTheUntaggedDiesOnAWallAndOpensThePortalOnAPortalWall()
    {
        Frames(1, "Mouse0");
        Frames(1);
        Assert.Equal(new Vector3(0, 0, 1), Position(Assert.Single(Shots())));
        // The shot meets the radius-20 wall centred at z 23 once it passes z 2.9 (23 − 20 − 0.1),
        // which happens within these five frames.
        Frames(5);
        Assert.Empty(Shots());
        Assert.False(portal.activeSelf);
        player.transform.position = new Vector3(1, 0, 0);
        Frames(12, "A");
        Frames(6, "Mouse0");
        Assert.Empty(Shots());
        Assert.Equal(new Vector3(1, 0, -2.4f), Position(portal));
        Assert.True(portal.activeSelf);
    }

    [Fact]
    public void PortalClosesAfterMaxSecondsAndLastsAFullSpanWhenReopened()
    {
        for (int open = 0; open < 2; open++)
        {
            portal.SetActive(true);
            // 28 frames is 2.8 s and the portal is still open; 32 frames is 3.2 s and it is
            // closed. The second pass shows that reopening restarts the span.
            Frames(28);
            Assert.True(portal.activeSelf);
            Frames(4);
            Assert.False(portal.activeSelf);
        }
    }

    [Fact]
    public void CutsceneShowsASecondAfterThePortalOpensUntilTheVideoEnds()
    {
        portal.SetActive(true);
        // At 0.8 s nothing is shown yet, and by 1.2 s the cutscene runs. The 2.5 s that follow
        // outlast the 2 s video.
        Frames(8);
        Assert.True(player.activeSelf && !video.activeSelf && !panel.activeSelf);
        Frames(4);
        Assert.True(!player.activeSelf && video.activeSelf && panel.activeSelf);
        Frames(25);
        Assert.True(player.activeSelf && !video.activeSelf && !panel.activeSelf);
    }

    [Fact]
    public void TouchingThePortalLoadsNextLevelAndAWallLoadsNothing()
    {
        player.transform.position = new Vector3(0, 0, 2.8f);
        // At z 2.8 the player, with radius 0.5, is 20.2 from the wall's centre and overlaps it.
        // Two frames are stepped because LoadScene takes effect only at the start of the next
        // frame.
        Frames(2);
        Assert.Equal("Level1", Engine.scene);
        player.transform.position = new Vector3(0, 0, -2);
        portal.SetActive(true);
        Frames(2);
        Assert.Equal("Level2", Engine.scene);
    }

    [Fact]
    public void OnlyAWallHidesModelAndShadowUntilParting()
    {
        // Order matters here. At -2.8 the player touches the PortalWall, at 2.8 the Wall, and at 0
        // it parts from the Wall, which sends the exit.
        foreach (var z in new[] { -2.8f, 2.8f, 0 })
        {
            player.transform.position = new Vector3(0, 0, z);
            Frames(1);
            Assert.All(new[] { model, shadow }, o => Assert.Equal(z != 2.8f, o.activeSelf));
        }
    }

    [Fact]
    public void LoadingScreenLoadsTheLevelAfterFourSeconds()
    {
        Start();
        // The first frame only switches to Loading. 38 frames (3.8 s) is still too early, and 44
        // frames is past the switch.
        Frames(38);
        Assert.Equal("Loading", Engine.scene);
        Frames(6);
        Assert.Equal("Level1", Engine.scene);
    }

    [Fact]
    public void EscapeOrClosePauseTogglesTheMenuAndHoldsThePlayer()
    {
        foreach (var close in new[] { "ClosePause", "Escape" })
        {
            Frames(1, "Escape");
            // With the player inactive the engine runs none of its scripts, so W, A and Mouse0 do
            // nothing.
            Frames(3, "W A Mouse0");
            Assert.True(pauseMenu.activeSelf && !player.activeSelf && !Shots().Any());
            Frames(1, close);
            Assert.True(!pauseMenu.activeSelf && player.activeSelf);
        }
    }

    [Fact]
    public void QuitTheGameEndsTheGame()
    {
        Frames(1, "QuitTheGame");
        Assert.True(Application.quitting);
    }
}
