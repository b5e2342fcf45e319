// The engine's part: creates the objects of the levels TitleScreen and FirstLevel in code, runs
// frames of 1/30 s and turns typed commands into the player's mouse and keys.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main registers both level builders, loads TitleScreen and runs one frame so its components get
/// Start and a first OnGUI before the first prompt, then passes each console line to Command until
/// input ends. Command stores a clicked button text or a pressed button in Engine's static fields
/// and runs one frame, since that frame reads them and Engine.Frame clears them at its end. A move
/// shifts the Player-tagged object and also runs a frame, while look reports without advancing
/// time.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 30;
    const string Usage = "commands: click <button text> | press Fire1 | move <x> <z> | wait <seconds> | look";

    public static void Main()
    {
        RegisterLevels();
        Engine.Load("TitleScreen");
        Engine.Frame(FrameTime);
        Console.WriteLine(Usage);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line);
        }
    }

    public static void RegisterLevels()
    {
        // Engine.Load runs a builder after removing the old scene's objects, so each builder must
        // create everything its level uses.
        Engine.Levels["TitleScreen"] = () =>
        {
            GUITitle title = new GameObject("Title").AddComponent<GUITitle>();
            title.GUIHud = new GUISkin();
            title.gameTitle = new Texture();
        };
        Engine.Levels["FirstLevel"] = FirstLevel;
    }

    static void FirstLevel()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerInfo>();
        player.AddComponent<ThirdPersonCharacterAttack>();
        player.AddComponent<CharacterController>();
        Fist(player).AddComponent<PlayerWeapon>();

        GameObject enemy = new GameObject("Enemy", null, true) { tag = "Enemy" };
        enemy.AddComponent<EnemyInfo>();
        enemy.AddComponent<EnemyStimulus>();
        enemy.AddComponent<EnemyAttack>();
        enemy.AddComponent<EnemyAnimation>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<CharacterController>();
        Fist(enemy).AddComponent<EnemyWeapon>();

        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.player = player;
        manager.enemyPrefab = enemy;
        manager.enemyCreateParticles = new GameObject("Particles", null, true);

        GameObject gui = new GameObject("GUI");
        GUIHUD hud = gui.AddComponent<GUIHUD>();
        hud.GUIHud = new GUISkin();
        hud.playerMugShot = new Texture2D();
        gui.AddComponent<GUIGameOver>().GUIHud = hud.GUIHud;
    }

    /// <summary>
    /// A trigger half a unit in front of its owner: with bodies of radius 0.5 it reaches one 1.2
    /// units away, not one that stops 1.4 away.
    /// </summary>
    static GameObject Fist(GameObject owner)
    {
        GameObject fist = new GameObject("Fist", owner);
        fist.transform.localPosition = new Vector3(0, 0, 0.5f);
        Collider collider = fist.AddComponent<Collider>();
        collider.radius = 0.2f;
        // Engine.Touch skips pairs where neither collider is a trigger, so without this the fist
        // would report no contact with a body.
        collider.isTrigger = true;
        return fist;
    }

    public static void Command(string line)
    {
        // Splitting at the first space only keeps a button text such as Play Game whole; an empty
        // line leaves words[0] empty and falls to the usage text.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "click":
                    Engine.clicked = argument;
                    Wait(FrameTime);
                    break;
                case "press":
                    Engine.pressed = argument;
                    Wait(FrameTime);
                    break;
                case "move":
                    // "move 3 0" gives {3, 0}; a missing number throws IndexOutOfRangeException
                    // and a non-number FormatException, both caught below.
                    float[] offset = argument.Split(' ').Select(float.Parse).ToArray();
                    // A null from FindWithTag throws NullReferenceException here, which the catch
                    // turns into the usage text.
                    GameObject.FindWithTag("Player").transform.position += new Vector3(offset[0], 0, offset[1]);
                    Wait(FrameTime);
                    break;
                case "wait":
                    Wait(float.Parse(argument));
                    break;
                case "look":
                    Look();
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            Console.WriteLine(Usage);
        }
    }

    static void Wait(float seconds)
    {
        // The wait is rounded to whole frames: 0.1 s runs 3, 5.1 s runs 153, and under half a
        // frame runs none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    static void Look()
    {
        // Engine.drawn holds the last frame's GUI text and look runs no frame, so this shows what
        // the previous command left.
        Console.WriteLine("GUI: " + string.Join(" | ", Engine.drawn) + "; time scale " + Time.timeScale);
        foreach (GameObject o in Engine.scene)
        {
            Animation animation = o.GetComponent<Animation>();
            // Only states created so far are enumerated; an object without Animation prints no
            // clip part.
            string clips = animation == null ? "" : " playing " + string.Join(" ", animation.Cast<AnimationState>().Where(s => animation.IsPlaying(s.name)).Select(s => s.name));
            Console.WriteLine(o.name + " at " + o.transform.position + clips);
        }
    }
}
