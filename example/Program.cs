/*
 * Runs the game's scripts outside the Unity player: Main builds the title scene, sends it the
 * messages its buttons would send, then builds the game scene and steps it through a boss fight,
 * printing state after each phase. Title and Game wire up the objects and fields the scripts read
 * through Add, Child, PlayerCamera and Gun, and the tests build their scenes with the same calls.
 * A script added to a scene runs Start only on the next Engine.Frame.
 */
using System.Linq;
using UnityEngine;
using Console = System.Console;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part, which Unity plays for the game: builds the scenes it would load and runs
/// frames on the stand-ins in stubs/. The stand-ins carry no images: missing art stays blank.
/// </summary>
static class Program
{
    /// <summary>
    /// Seconds per frame; an eighth is exact in binary floating point, so Time.time stays an exact
    /// sum and Run(3f) is exactly 24 frames.
    /// </summary>
    public const float Step = 0.125f;

    static void Main()
    {
        screenmanager title = Title();
        // One frame first, so the title scripts' Start has run before the messages below reach
        // them.
        Engine.Frame(Step);
        title.gameObject.SendMessage("StartTrans");
        Console.WriteLine("title: joe plays {0}, billy plays {1}", title.joe.animation.playing, title.billy.animation.playing);
        title.gameObject.SendMessage("StartGame");
        // The game scene exists only once Game() builds it, so Main stops if StartGame did not
        // load "01-Game"; LoadLevel only marks the title's unkept root objects destroyed.
        if (Application.loadedLevelName != "01-Game") return;
        scr_bossManager boss = Game();
        Run(3f);
        Console.WriteLine("{0}: game infos {1}", Application.loadedLevelName, Found<gameInfo>().Length);
        foreach (scr_horse horse in Found<scr_horse>())
            Console.WriteLine("horse at y {0:0.0}", horse.transform.position.y);
        boss.InitializeFight();
        Status("fight", boss);
        // ImmunityOn is true through the intro; the intro test sees it false 5.25 seconds after
        // InitializeFight, so this loop runs five or six times.
        while (boss.ImmunityOn())
        {
            Run(1f);
            Status("countdown", boss);
        }
        Swipe(new Vector2(300, 100), new Vector2(200, 100));
        Status("player 1 swipe", boss);
        for (int i = 0; i < 3; i++)
        {
            Run(1f);
            Status("speed change", boss);
        }
        boss.Player1Fire();
        boss.Player2Fire();
        Status("fire", boss);
        // Health is not clamped, so from 100 the loop takes three 40-point hits, leaving 60, then
        // 20, then -20, which ends it.
        while (boss.player2Camera.GetComponent<scr_playerStats>().currentHealth > 0)
        {
            boss.Player2Damage(40f);
            Status("player 2 damage", boss);
        }
        // Frame clears keyDown at its end, so exactly this one frame sees Escape.
        Input.keyDown = KeyCode.Escape;
        Engine.Frame(Step);
        Console.WriteLine("escape: quit {0}", Application.quitCalled);
    }

    public static void Run(float seconds)
    {
        // The count is Round(seconds / Step): 0.75 gives 6 frames and 1.5 gives 12, while 0.05
        // gives 0.4 and runs no frame.
        for (int i = 0; i < System.Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    /// <summary>
    /// One finger down at from for a frame, then at to for a frame, then lifted.
    /// </summary>
    public static void Swipe(Vector2 from, Vector2 to)
    {
        // Touches stay set until replaced; the tests check the refill right after Swipe returns,
        // so the swipe is acted on in the second frame, and the empty array is seen only by a
        // later frame.
        Input.touches = new[] { new Touch { fingerId = 1, position = from } };
        Engine.Frame(Step);
        Input.touches = new[] { new Touch { fingerId = 1, position = to } };
        Engine.Frame(Step);
        Input.touches = new Touch[0];
    }

    public static T[] Found<T>()
    {
        // Destroyed objects and prefab templates with their children are left out; results follow
        // object creation order, then component order.
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    public static scr_horse_player Horse()
    {
        return Found<scr_horse_player>().FirstOrDefault();
    }

    public static tk2dAnimatedSprite Sprite(GameObject avatar, string path)
    {
        // FindChild walks the slash path one child name per level and yields null at the first
        // missing name, so a wrong path throws here.
        return avatar.transform.FindChild(path).GetComponent<tk2dAnimatedSprite>();
    }

    public static tk2dBaseSprite[] Countdowns()
    {
        return Found<scr_countdown>().Select(c => c.GetComponent<tk2dBaseSprite>()).ToArray();
    }

    public static string Clips()
    {
        // PlayDelayed sets isPlaying at once and nothing shown clears it, so each clip played
        // stays listed in its object's creation order, e.g. "count whip whip"; the clipless music
        // is skipped.
        return string.Join(" ", Found<AudioSource>().Where(a => a.isPlaying && a.clip != null).Select(a => a.clip.name));
    }

    static void Status(string step, scr_bossManager boss)
    {
        Console.WriteLine("{0}: countdown [{1}], music {2:0.00}, immune {3}, reloaders {4} {5}, bullets {6} {7}, x {8:0} {9:0}, clips [{10}], health {11} {12}, game over {13}, bandit {14}, train {15}",
            step, string.Join(" ", Countdowns().Select(c => c.spriteId)),
            boss.music.volume, boss.ImmunityOn(), boss.P1gun.GetReloader().IsActive(), boss.P2gun.GetReloader().IsActive(),
            boss.P1gun.bullets, boss.P2gun.bullets, boss.trainObject.transform.position.x, Horse().transform.position.x,
            Clips(),
            boss.player1Camera.GetComponent<scr_playerStats>().currentHealth, boss.player2Camera.GetComponent<scr_playerStats>().currentHealth,
            scr_deathScene.Instance.IsGameOver(), Sprite(Horse().gameObject, "horse sprite/bandit/bandit sprite").playing, Sprite(boss.trainBoss, "sprite").playing);
    }

    /// <summary>
    /// The title scene: a screenmanager with joe and billy, and a gameInfo.
    /// </summary>
    public static screenmanager Title()
    {
        screenmanager manager = Add<screenmanager>("screenmanager");
        manager.joe = Add<Animation>("joe").gameObject;
        manager.billy = Add<Animation>("billy").gameObject;
        Add<gameInfo>("gameInfo");
        return manager;
    }

    /// <summary>
    /// The scene "01-Game": the players' halves of the screen, their guns, the horses and the bosses.
    /// </summary>
    public static scr_bossManager Game()
    {
        Add<gameInfo>("gameInfo");
        targetingcomputer computer = Add<targetingcomputer>("targetingcomputer");
        // Player one gets the lower half of a 1280 by 720 screen and player two the upper;
        // Contains includes only the lower edge, so a touch at y 100 is player one's and y 500
        // player two's.
        computer.playerOne = PlayerCamera(new Rect(0, 0, 1280, 360));
        computer.playerTwo = PlayerCamera(new Rect(0, 360, 1280, 360));
        Add<scr_deathScene>("death scene");
        scr_bossManager boss = Add<scr_bossManager>("boss manager");
        boss.player1Camera = computer.playerOne;
        boss.player2Camera = computer.playerTwo;
        boss.P1gun = Gun(computer.playerOne);
        boss.P2gun = Gun(computer.playerTwo);

        scr_horseSpawner spawner = Add<scr_horseSpawner>("horse spawner");
        // The prefab flag keeps this template and its enemy child out of FindObjectsOfType and
        // frames; Instantiate's Copy duplicates its components field by field, and its children.
        spawner.horse = new GameObject("horse") { prefab = true };
        spawner.horse.AddComponent<scr_horse>();
        Add<scr_enemy_base>("enemy", spawner.horse.transform);
        spawner.spurtLimit = new GameObject("spurt limit").transform;
        spawner.speedVariation = 0.2f;
        spawner.playerCamera = computer.playerOne;
        spawner.horseParent = new GameObject("horses").transform;
        spawner.spawnPoint = new GameObject("spawn point").transform;
        spawner.spawnPoint.position = new Vector3(700, 150, 0);
        spawner.yVariation = 40f;

        boss.trainBoss = new GameObject("train");
        boss.trainBoss.transform.position = new Vector3(-1000, 0, 0);
        boss.trainObject = boss.trainBoss.AddComponent<scr_trainengine>();
        boss.trainBoss.AddComponent<scr_train_player>();
        Add<tk2dAnimatedSprite>("sprite", boss.trainBoss.transform).gameObject.AddComponent<Animation>();
        boss.horseBoss = new GameObject("horse boss") { prefab = true };
        boss.horseBoss.AddComponent<scr_horse_player>();
        Add<tk2dAnimatedSprite>("bandit sprite", Child("bandit", Child("horse sprite", boss.horseBoss.transform))).gameObject.AddComponent<Animation>();
        boss.horseSpawn = new Vector3(-400, 400, 0);

        boss.countdown = new GameObject("countdown") { prefab = true };
        boss.countdown.AddComponent<tk2dBaseSprite>().Collection = new tk2dSpriteCollectionData { spriteNames = new[] { "3", "2", "1", "Draw" } };
        boss.countdown.AddComponent<Animation>();
        boss.countdown.AddComponent<scr_countdown>();
        boss.music = Add<AudioSource>("music");
        boss.sndCount = new AudioClip { name = "count" };
        boss.sndWhip = new AudioClip { name = "whip" };
        return boss;
    }

    static Camera PlayerCamera(Rect rect)
    {
        Camera camera = Add<Camera>("camera");
        camera.pixelRect = rect;
        camera.gameObject.AddComponent<scr_playerStats>();
        return camera;
    }

    static gunControls Gun(Camera camera)
    {
        gunControls gun = Add<gunControls>("gun");
        gun.reloader = gun.gameObject.AddComponent<scr_gunReloader>();
        scr_swipeHandler swipe = gun.gameObject.AddComponent<scr_swipeHandler>();
        swipe.playersCamera = camera;
        swipe.reloader = gun.reloader;
        return gun;
    }

    static Transform Child(string name, Transform parent)
    {
        // The constructor registers the object in GameObject.all; setting parent also adds it to
        // the parent's children, which FindChild and InScene follow, while a null parent leaves a
        // root.
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        return child;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Child(name, parent).gameObject.AddComponent<T>();
    }
}
