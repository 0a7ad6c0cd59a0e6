// The start: plays the engine's part. It builds scene "Main" in code with the Inspector values,
// runs frames from typed keys and prints the scene after each input line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // The builder is stored under the scene name so that LoadScene, and any later reload of
        // "Main", clears the Engine and calls it again, giving fresh objects each time.
        Engine.scenes["Main"] = BuildMain;
        SceneManager.LoadScene("Main");
        // The first print shows the scene as built, before any frame has run, so no Start has been
        // called yet.
        Print();
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
                Print();
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                // An empty line or a missing frame count indexes past the end of words, a
                // non-number fails int.Parse, and an unknown key name fails Enum.Parse; in each
                // case the usage text is printed and the scene is not printed again.
                Console.WriteLine("Type keys and frames (W 50, W+D 10, Space 1, - 30), respawn or restart.");
            }
        }
    }

    // "W+D 10" holds the keys for ten frames, "- 30" holds none; respawn and restart click the buttons.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The UI object is looked up afresh for each line because restart rebuilds the scene and
        // the old UI object is gone.
        GameObject ui = Engine.Objects().First(g => g.name == "UI");
        if (words[0] == "respawn") ui.GetComponent<Resp>().IsClick();
        else if (words[0] == "restart") ui.GetComponent<restartGame>().isClick();
        else
        {
            int frames = int.Parse(words[1]);
            // Keys are joined by + and matched ignoring case, so "space" works too; "-" adds no
            // key, so "- 30" only lets time pass.
            foreach (string key in words[0].Split('+').Where(k => k != "-")) Engine.keys.Add(Enum.Parse<KeyCode>(key, true));
            // Each frame advances 0.02 s of game time, so "W 50" holds W for one second.
            for (int i = 0; i < frames; i++) Engine.Frame();
            // The keys are released after the run so the next line starts with none held.
            Engine.keys.Clear();
        }
    }

    static void Print()
    {
        // Prefabs have been removed from roots, so they are not printed.
        foreach (GameObject root in Engine.roots) Print(root.transform, "");
        Console.WriteLine();
    }

    static void Print(Transform t, string indent)
    {
        Console.WriteLine($"{indent}{t.gameObject.name} {t.position} {t.rotation}");
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
    }

    public static void BuildMain()
    {
        // The ground is 1 unit thick and centred at y -0.5, so its top is at y 0, where the tank,
        // crates and skeleton stand.
        GameObject ground = Make("Ground", V(0, -0.5f, 0), V(100, 1, 100));
        ground.AddComponent<Land>();
        ground.AddComponent<BoxCollider>();

        // The explosion prefab's Animator sends ToDestroy to each copy one second after that copy
        // starts.
        GameObject explosion = Prefab(Make("Explosion", V(0, 0, 0), V(3, 3, 3)));
        Animator clip = explosion.AddComponent<Animator>();
        clip.clipEvent = "ToDestroy";
        clip.clipLength = 1;
        GameObject ball = Prefab(Make("Cannonball", V(0, 0, 0), V(0.3f, 0.3f, 0.3f)));
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>();
        iadro iadro = ball.AddComponent<iadro>();
        // The ball points at the sphereExplov on the explosion prefab; copying a ball does not
        // copy that prefab, so every ball copy still points at the same one.
        iadro.visualExp = explosion.AddComponent<sphereExplov>();
        iadro.EXPL_Forse = 300;
        iadro.EXPL_Radius = 4;
        iadro.Up_EXPL_Force = 1;
        GameObject money = Prefab(Make("Money", V(0, 0, 0), V(1, 1, 1)));
        // The crate prefab is kept out of the scene and is what Resp respawns; the second call
        // makes the crate that is actually in the scene, at the same spot. At y 1 with size 2, its
        // bottom rests on the ground top at y 0.
        GameObject cratePrefab = Prefab(Crate("Crate", V(0, 1, -6), money));
        Crate("Crate", V(0, 1, -6), money);
        // EmptyCrate stands at z 6, on the other side of the tank, and has no money to drop.
        Crate("EmptyCrate", V(0, 1, 6), null);

        // A height of 1 at y 0.5 puts the tank on the ground.
        GameObject tank = Make("Tank", V(0, 0.5f, 0), V(2, 1, 3));
        tank.tag = "Player";
        tank.AddComponent<BoxCollider>();
        tank.AddComponent<CenterOfMassForObj>().massCenter = V(0, -0.3f, 0);
        // The gun is a child of the tank, 2.5 units to its -z side, so it moves and turns with the
        // tank.
        shot gun = Make("Gun", V(0, 1, -2.5f), V(0.3f, 0.3f, 1), tank).AddComponent<shot>();
        gun.prefab = iadro;
        gun.forse = -100;
        Upravlenie1 drive = tank.AddComponent<Upravlenie1>();
        // The Rigidbody is added to the tank, and that same body is handed to the drive script.
        drive.rig = tank.AddComponent<Rigidbody>();
        drive.torque = 3;
        drive.forwAndBack = 10;
        drive.Shot = gun;
        // The wheels sit at x ±1 and z ±1 under the tank, two on each side.
        drive.leftKolesa = new[] { Wheel("WheelL1", -1, -1, tank), Wheel("WheelL2", -1, 1, tank) };
        drive.rightKolesa = new[] { Wheel("WheelR1", 1, -1, tank), Wheel("WheelR2", 1, 1, tank) };

        GameObject skeleton = Make("Skeleton", V(4, 0, -20), V(1, 2, 1));
        Skeletron skeletron = skeleton.AddComponent<Skeletron>();
        skeletron.place = Prefab(Make("Marker", V(0, 0, 0), V(1, 1, 1)));
        skeletron.speed = 2;
        skeletron.speedOfRotate = 90;
        skeleton.AddComponent<Animator>();
        // Both zones are square triggers under the skeleton, 10 and 20 units wide.
        Zone("GoZone", 10, skeleton).forGo = true;
        Zone("FadeZone", 20, skeleton).forFade = true;

        // The camera starts 8 units up and 10 units behind, and follows the tank.
        Make("Camera", V(0, 8, 10), V(1, 1, 1)).AddComponent<FollowCamera>().player = tank;
        GameObject ui = Make("UI", V(0, 0, 0), V(1, 1, 1));
        ui.AddComponent<Resp>().cub = cratePrefab;
        ui.AddComponent<restartGame>();
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static GameObject Make(string name, Vector3 position, Vector3 size, GameObject parent = null)
    {
        // Scale is set first, then the parent, then the position. The position setter turns the
        // given world point into a local one under the parent, so the position passed to Make is a
        // world position.
        var go = new GameObject(name);
        go.transform.localScale = size;
        go.transform.parent = parent?.transform;
        go.transform.position = position;
        return go;
    }

    static GameObject Prefab(GameObject go)
    {
        // Removing the object from roots takes it and its children out of Objects(), so the Engine
        // never starts, updates or collides it, while it can still be used as a source for
        // Instantiate.
        Engine.KeepOut(go);
        return go;
    }

    // Four pieces in a 2x2x2 crate; the bottom two touch the ground.
    static GameObject Crate(string name, Vector3 position, GameObject money)
    {
        GameObject crate = Make(name, position, V(2, 2, 2));
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<CanBroke>().money = money;
        // Offsets of ±0.5 in x and y with 1x1x2 pieces fill the 2x2x2 crate; for a crate at y 1,
        // the bottom pieces span y 0 to 1 and touch the ground.
        foreach (var (x, y) in new[] { (-0.5f, -0.5f), (0.5f, -0.5f), (-0.5f, 0.5f), (0.5f, 0.5f) })
        {
            GameObject piece = Make("Piece", position + V(x, y, 0), V(1, 1, 2), crate);
            // Rigidbody.Step skips kinematic bodies, so the pieces stay in place.
            piece.AddComponent<Rigidbody>().isKinematic = true;
            piece.AddComponent<MustDisappear>().time = 1;
        }
        return crate;
    }

    static Transform Wheel(string name, float x, float z, GameObject tank) => Make(name, V(x, 0.3f, z), V(0.3f, 0.6f, 0.6f), tank).transform;

    static skeletonsZones Zone(string name, float size, GameObject skeleton)
    {
        GameObject zone = Make(name, skeleton.transform.position + V(0, 1, 0), V(size, 2, size), skeleton);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        return zone.AddComponent<skeletonsZones>();
    }
}
