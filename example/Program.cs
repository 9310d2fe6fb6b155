// The host's part under the stand-in in stubs/UnityEngine: builds the scene that a Unity scene
// would hold, sends Start once to each object, runs frames and sends collisions where the engine
// would find two objects touching. Everything it prints comes from the scripts running.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static System.Console;

public static class Program
{
    static void Main()
    {
        // The launcher: Push and PixelFlag on one object, a projectile prefab, an aimed shotPos.
        var launcher = new GameObject("Launcher");
        Push push = launcher.AddComponent<Push>();
        launcher.AddComponent<PixelFlag>();
        push.projectile = Prefab("Projectile").GetComponent<Rigidbody>();
        push.shotPos = new GameObject("ShotPos").transform;
        push.shotPos.rotation = Quaternion.Euler(-30f, 0f, 0f);
        var destroyer = new GameObject("Destroyer");
        destroyer.AddComponent<GameObjectDestroyer1>();

        SendToAll("Start");
        var shots = new List<GameObject>();
        for (int frame = 1; frame <= 14; frame++) {
            WriteLine($"frame {frame}, Push logs:");
            foreach (GameObject shot in Frame()) {
                shots.Add(shot);
                WriteLine($"  {shot.name} {shots.Count} fired, velocity {shot.GetComponent<Rigidbody>().velocity}");
            }
        }
        WriteLine("a projectile hits the launcher; Push logs:");
        launcher.SendMessage("OnCollisionEnter", new Collision(shots[0]));
        Frame();
        WriteLine("a projectile hits the destroyer:");
        destroyer.SendMessage("OnCollisionEnter", new Collision(shots[1]));
        WriteLine($"  {shots[1].name} 2 still in the scene: {GameObject.live.Contains(shots[1])}");
        foreach (GameObject gameObject in GameObject.live.ToArray())
            Object.Destroy(gameObject);

        TickerManager ticker = Ticker(0.1f);
        SendToAll("Start");
        WriteLine("the ticker's columns, nozzles[0] on the left:");
        for (int emitted = 0; emitted < 181;) {
            int column = ticker.pixelIndex;
            GameObject[] pixels = Frame();
            if (ticker.pixelIndex == column)
                continue;
            emitted++;
            string dots = new string(ticker.nozzles.Select(nozzle =>
                pixels.Any(pixel => pixel.transform.position.Equals(nozzle.transform.position)) ? '#' : '.').ToArray());
            WriteLine($"{dots} {pixels.FirstOrDefault()?.name}".TrimEnd());
        }
    }

    /// <summary>The ticker: six colour prefabs and five nozzles in a column, nozzles[0] at the top.</summary>
    public static TickerManager Ticker(float spawnTime)
    {
        var ticker = new GameObject("Ticker").AddComponent<TickerManager>();
        ticker.spawnTime = spawnTime;
        ticker.pixelPrefabs = new[] { "Red", "Blue", "Green", "Yellow", "Orange", "Purple" }.Select(Prefab).ToArray();
        ticker.nozzles = Enumerable.Range(0, 5).Select(row => {
            var nozzle = new GameObject("Nozzle");
            nozzle.transform.position = new Vector3(0f, 4 - row, 0f);
            return nozzle.AddComponent<nosel1>();
        }).ToArray();
        return ticker;
    }

    /// <summary>A blank placeholder: a named object with a Rigidbody, kept out of the scene as an asset is.</summary>
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.AddComponent<Rigidbody>();
        Object.Destroy(prefab);
        return prefab;
    }

    public static void SendToAll(string methodName)
    {
        foreach (GameObject gameObject in GameObject.live.ToArray())
            gameObject.SendMessage(methodName, null);
    }

    /// <summary>One frame, 60 a second unless told; returns the objects that it added to the scene.</summary>
    public static GameObject[] Frame(float deltaTime = 1f / 60f)
    {
        GameObject[] before = GameObject.live.ToArray();
        Time.deltaTime = deltaTime;
        SendToAll("Update");
        return GameObject.live.Except(before).ToArray();
    }
}
