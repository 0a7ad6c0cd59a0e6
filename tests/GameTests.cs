/*
 * Checks the game end to end: each test starts from a freshly loaded "Main" scene, drives it with
 * Program.Run lines just as typed input would, and then inspects objects found by name in the
 * Engine's lists. Frame counts are reckoned against the 0.02 s step, so 25 frames are half a
 * second of game time. Because the Engine keeps its state in static fields, every test relies on
 * the constructor's reload to wipe out what earlier tests left behind.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test builds the example's scene and runs frames through the stand-in, as the program does.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reload runs before every test.
    /// </summary>
    public GameTests()
    {
        Engine.scenes["Main"] = Program.BuildMain;
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// First throws when no object in the scene has the name; prefabs are never found, since they
    /// are out of roots.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects().First(g => g.name == name);

    static int Count(string name) => Engine.Objects().Count(g => g.name == name);

    [Fact]
    public void WAndSPushTheTankAndDAndATurnIt()
    {
        Transform tank = Find("Tank").transform;
        // Ten frames of W must move the tank toward negative z.
        Program.Run("W 10");
        Assert.True(tank.position.z < 0);
        Program.Run("S 30");
        // Thirty frames of S outweigh the ten frames of W, leaving the velocity toward positive z.
        Assert.True(Find("Tank").GetComponent<Rigidbody>().velocity.z > 0);
        Program.Run("D 10");
        // The y part of the rotation quaternion shows the turn about the vertical axis: D gives a
        // positive turn, and holding A for twice as long must carry it past zero.
        Assert.True(tank.rotation.y > 0);
        Program.Run("A 20");
        Assert.True(tank.rotation.y < 0);
    }

    [Fact]
    public void WheelsSpinWithTheTanksSpeed()
    {
        Program.Run("W 10");
        // Driving forward, the left and right wheels are expected to spin in opposite local
        // directions.
        Assert.True(Find("WheelL1").transform.localRotation.y < 0);
        Assert.True(Find("WheelR1").transform.localRotation.y > 0);
    }

    [Fact]
    public void HeldSpaceFiresOneBallPerHalfSecond()
    {
        // Turning first lets the test check that the ball leaves along the turned gun, toward
        // negative x.
        Program.Run("D 30");
        // 25 frames are half a second, so only one ball is expected; two more frames must bring
        // the second.
        Program.Run("Space 25");
        Assert.Equal(1, Count("Cannonball(Clone)"));
        Assert.True(Find("Cannonball(Clone)").GetComponent<Rigidbody>().velocity.x < 0);
        Program.Run("Space 2");
        Assert.Equal(2, Count("Cannonball(Clone)"));
    }

    [Fact]
    public void BallBlowsUpTheCrateWhoseBlastThenRemovesItself()
    {
        // One frame with Space fires a ball, and three idle frames are expected to carry it into
        // the crate 6 units ahead.
        Program.Run("Space 1");
        Program.Run("- 3");
        Assert.Equal(0, Count("Cannonball(Clone)"));
        Assert.Equal(0, Count("Crate"));
        Assert.Equal(1, Count("Money(Clone)"));
        // The crate is gone, so its pieces are looked for among the scene roots, each with a
        // collider and a moving body.
        var pieces = Engine.roots.Where(g => g.name == "Piece").ToList();
        Assert.Equal(4, pieces.Count);
        foreach (GameObject piece in pieces)
        {
            Assert.NotNull(piece.GetComponent<BoxCollider>());
            Assert.True(piece.GetComponent<Rigidbody>().velocity.magnitude > 0);
        }
        Assert.Equal(1, Count("Explosion(Clone)"));
        // 51 more frames pass the explosion's one-second clip, after which the explosion has
        // removed itself.
        Program.Run("- 51");
        Assert.Equal(0, Count("Explosion(Clone)"));
    }

    [Fact]
    public void OnlyPiecesThatTouchLandVanishAfterTheirTime()
    {
        Program.Run("Space 1");
        Program.Run("- 3");
        // The last loose piece is moved onto the tank's top face, so it touches the tank rather
        // than the ground.
        GameObject onTank = Engine.roots.Last(g => g.name == "Piece");
        onTank.transform.position = Find("Tank").transform.position + new Vector3(0, 0.5f, 0);
        // 45 frames (0.9 s) are under the pieces' one-second time, so all four remain; ten more
        // frames pass it, two pieces vanish, and the one on the tank is kept.
        Program.Run("- 45");
        Assert.Equal(4, Engine.roots.Count(g => g.name == "Piece"));
        Program.Run("- 10");
        Assert.Equal(2, Engine.roots.Count(g => g.name == "Piece"));
        Assert.Contains(onTank, Engine.roots);
    }

    [Fact]
    public void CrateWithoutMoneyDropsNone()
    {
        // Sixty frames of D turn the tank so that its shot reaches EmptyCrate instead.
        Program.Run("D 60");
        Program.Run("Space 1");
        Program.Run("- 3");
        Assert.Equal(0, Count("EmptyCrate"));
        Assert.Equal(0, Count("Money(Clone)"));
    }

    [Fact]
    public void SkeletonChasesOnlyThePlayerBetweenItsZones()
    {
        Skeletron skeleton = Find("Skeleton").GetComponent<Skeletron>();
        // A crate, not the player, is put inside the skeleton's zones: the skeleton must neither
        // get ready nor move, while one marker copy is still expected.
        Find("Crate").transform.position = new Vector3(4, 1, -20);
        Program.Run("- 5");
        Assert.Equal(1, Count("Marker(Clone)"));
        Assert.False(skeleton.readyToKill);
        Assert.Equal(-20, skeleton.transform.position.z);

        // At z -16 the tank is 4 units from the skeleton, inside the 10-wide GoZone.
        Find("Tank").transform.position = new Vector3(0, 0.5f, -16);
        Program.Run("- 20");
        Assert.Equal("to go", skeleton.GetComponent<Animator>().trigger);
        Assert.True(skeleton.transform.position.z > -20);
        Assert.True(skeleton.transform.rotation.y < 0);

        // At z 20 the tank has left both zones; after one frame to react, the skeleton must stay
        // where it is.
        Find("Tank").transform.position = new Vector3(0, 0.5f, 20);
        Program.Run("- 1");
        Vector3 stopped = skeleton.transform.position;
        Program.Run("- 10");
        Assert.Equal("to stop", skeleton.GetComponent<Animator>().trigger);
        Assert.Equal(stopped, skeleton.transform.position);
    }

    [Fact]
    public void CameraKeepsItsHeightAboveThePlayerAndItsTilt()
    {
        Transform tank = Find("Tank").transform, camera = Find("Camera").transform;
        Quaternion tilt = Quaternion.Euler(30, 0, 10);
        // The tilt is set before any frame runs, so the test can see the camera keep it.
        camera.rotation = tilt;
        Program.Run("- 1");
        tank.position += new Vector3(0, 3, 0);
        Program.Run("- 1");
        // The camera starts at y 8 above a tank at 0.5, a gap of 7.5 that must still hold, to
        // three decimals, after the tank rises by 3.
        Assert.Equal(7.5f, camera.position.y - tank.position.y, 3);
        // Comparing the printed forms rounds to two decimals, so tiny float differences do not
        // fail the test.
        Assert.Equal(tilt.ToString(), camera.rotation.ToString());
    }

    [Fact]
    public void CentreOfMassIsSetAtStart()
    {
        // One frame is enough to run every script's Start.
        Program.Run("- 1");
        Assert.Equal(-0.3f, Find("Tank").GetComponent<Rigidbody>().centerOfMass.y);
    }

    [Fact]
    public void RespawnSpawnsAFreshCrate()
    {
        Program.Run("respawn");
        // Respawn copies the crate prefab, and the copy must bring its four pieces with it.
        Assert.Equal(4, Find("Crate(Clone)").transform.childCount);
    }

    [Fact]
    public void RestartPutsTheSceneBack()
    {
        // Holding W and Space moves the tank and fires before restart reloads the scene.
        Program.Run("W+Space 10");
        Program.Run("restart");
        Assert.Equal(new Vector3(0, 0.5f, 0), Find("Tank").transform.position);
        Assert.Equal(0, Count("Cannonball(Clone)"));
        Assert.Equal(1, Count("Crate"));
    }
}
