// Each test builds its scene and sends Start, Update and OnCollisionEnter through the example's
// host. The stand-in's scene and Time are static, so all tests stay in this one class and run one
// at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class ScriptTests
{
    readonly StringWriter log = new StringWriter();

    public ScriptTests()
    {
        // Without this, objects left by earlier tests would still get Start and Update and appear
        // in the Frame results.
        GameObject.live.Clear();
        // Debug.Log writes to Console, so everything the scripts log collects here for the log
        // asserts.
        Console.SetOut(log);
    }

    /// <summary>A frame of 0.05 s, which the ticker's 0.1 s counts down to exactly 0.</summary>
    static GameObject[] Frame() => Program.Frame(0.05f);

    static TickerManager StartedTicker(float spawnTime)
    {
        TickerManager ticker = Ticker(spawnTime);
        SendToAll("Start");
        return ticker;
    }

    /// <summary>The nozzle rows that the pixels stand at, and each one's name.</summary>
    static string[] Emitted(TickerManager ticker, GameObject[] pixels)
    {
        // FindIndex gives -1 when no nozzle shares the pixel's position, so a stray pixel shows up
        // as "-1Name" and fails the compare.
        return pixels.Select(pixel => Array.FindIndex(ticker.nozzles,
            nozzle => nozzle.transform.position.Equals(pixel.transform.position)) + pixel.name).ToArray();
    }

    [Fact]
    public void TickerPlaysItsColumnsInTurnAndLoops()
    {
        TickerManager ticker = StartedTicker(0.1f);

        Assert.Equal(new[] { "0Blue", "1Blue", "2Blue", "3Blue", "4Blue" }, Emitted(ticker, Frame()));
        Assert.Empty(Frame());
        Assert.Empty(Frame());
        // After the first column, two frames add nothing before the next column plays. That column
        // puts Blue only on rows 0 and 4.
        Assert.Equal(new[] { "0Blue", "4Blue" }, Emitted(ticker, Frame()));

        // With both at zero every frame plays one column, so the loop below plays columns 2 to 4.
        ticker.spawnTime = 0f;
        ticker.timer = 0f;
        for (int column = 2; column < 5; column++)
            Frame();
        Assert.Empty(Frame());
        // Column 5 adds no pixels, yet pixelIndex still moves on to 6.
        Assert.Equal(6, ticker.pixelIndex);
        for (int column = 6; column <= 180; column++)
            Frame();
        // Columns 6 to 180 bring the index round to 0, so 181 columns make one loop.
        Assert.Equal(0, ticker.pixelIndex);
        // Column 0 plays again, five pixels, as on the first frame.
        Assert.Equal(5, Frame().Length);
    }

    [Fact]
    public void PausedTickerHoldsAndRestartRewinds()
    {
        TickerManager ticker = StartedTicker(0.1f);
        Frame();

        ticker.isPlaying = false;
        Assert.Empty(Frame());
        Assert.Empty(Frame());
        Assert.Equal(1, ticker.pixelIndex);
        // While paused, neither the column nor the timer moves.
        Assert.Equal(0.1f, ticker.timer);

        // After the restart the third frame plays column 0 again.
        ticker.TickerRestart();
        Frame();
        Frame();
        Assert.Equal(new[] { "0Blue", "1Blue", "2Blue", "3Blue", "4Blue" }, Emitted(ticker, Frame()));
    }

    [Fact]
    public void SetPixelsAfterStartChangesWhatPlays()
    {
        TickerManager ticker = StartedTicker(0f);
        // With spawnTime 0, the first frame plays this changed column: a single Yellow pixel on
        // row 2.
        ticker.SetPixels(0, new[] { false, false, true, false, false }, ticker.pixelPrefabs[3]);

        Assert.Equal(new[] { "2Yellow" }, Emitted(ticker, Frame()));
    }

    [Fact]
    public void NozzleSpawnsAPixelMovingAlongItsUp()
    {
        var nozzle = new GameObject("Nozzle").AddComponent<nosel1>();
        nozzle.transform.position = new Vector3(1f, 2f, 3f);
        nozzle.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        GameObject prefab = Prefab("Pixel");
        prefab.GetComponent<Rigidbody>().mass = 4f;

        nozzle.SpawnPixel(prefab);

        GameObject pixel = Assert.Single(GameObject.live, gameObject => gameObject.name == "Pixel");
        Assert.Equal(nozzle.transform.position, pixel.transform.position);
        Assert.Equal(nozzle.transform.rotation, pixel.transform.rotation);
        Vector3 velocity = pixel.GetComponent<Rigidbody>().velocity;
        // Euler(0, 0, 90) turns up (0, 1, 0) into (-1, 0, 0), so a speed of 5 along up reads as x
        // = -5.
        Assert.Equal(-5f, velocity.x, 4);
        Assert.Equal(0f, velocity.y, 4);
        Assert.Equal(0f, velocity.z, 4);
        // Instantiate clones the components, so the velocity lands on the copy and the prefab
        // stays at rest.
        Assert.Equal(default(Vector3), prefab.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void LauncherFiresElevenProjectilesAlongShotPos()
    {
        var launcher = new GameObject("Launcher");
        Push push = launcher.AddComponent<Push>();
        push.projectile = Prefab("Projectile").GetComponent<Rigidbody>();
        push.projectile.mass = 2f;
        push.shotPos = new GameObject("ShotPos").transform;
        push.shotPos.rotation = Quaternion.Euler(-30f, 0f, 0f);
        push.shotPos.position = new Vector3(1f, 2f, 3f);
        SendToAll("Start");

        for (int frame = 1; frame <= 11; frame++) {
            GameObject shot = Assert.Single(Frame());
            Assert.Equal(push.shotPos.position, shot.transform.position);
            Vector3 velocity = shot.GetComponent<Rigidbody>().velocity;
            Assert.Equal(0f, velocity.x, 4);
            Assert.Equal(5f, velocity.y, 4);
            // Euler(-30, 0, 0) turns forward into (0, 0.5, 0.866), so these values are a speed of
            // 10 along shotPos.forward.
            Assert.Equal(8.6603f, velocity.z, 4);
        }
        Assert.Empty(Frame());
        // Twelve frames ran, eleven firing and one empty, and the log must hold exactly twelve
        // "True" lines.
        Assert.Equal(Enumerable.Repeat("True", 12), log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void CollisionWithTheFlagSwitchesFireCubeOff()
    {
        var launcher = new GameObject("Launcher");
        Push push = launcher.AddComponent<Push>();
        launcher.AddComponent<PixelFlag>();
        push.amountShot = 11; // done firing, so no projectile is needed

        launcher.SendMessage("OnCollisionEnter", new Collision(new GameObject("Projectile")));
        Frame();

        Assert.False(push.FireCube);
        Assert.Equal("False", log.ToString().Trim());
    }

    [Fact]
    public void DestroyerRemovesWhatHitsIt()
    {
        var destroyer = new GameObject("Destroyer");
        destroyer.AddComponent<GameObjectDestroyer1>();
        var projectile = new GameObject("Projectile");

        destroyer.SendMessage("OnCollisionEnter", new Collision(projectile));

        // The projectile is gone and only the destroyer remains in the scene.
        Assert.Equal(new[] { destroyer }, GameObject.live);
        Assert.Equal("its working", log.ToString().Trim());
    }
}
