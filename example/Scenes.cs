/*
 * Builds the menu and game scenes in code, wiring the src/ scripts to their child objects, prefabs
 * and starting numbers. It also offers the helpers that drive frames, input and collisions. Start
 * hands both builders to Engine and loads one scene, and any later load a script requests through
 * SceneManager calls the same builders, so each scene's static fields point at the objects of its
 * last build. Run and RunUntil step frames, while Collide, Launch and LoseBall play the part of
 * the physics and the player between them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code from the scripts of src/ as the engine would load them:
/// scene 0 the menu, scene 1 the game. The example and the tests start the game through here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each builder reassigns only its own scene's fields, so the fields of the scene not loaded
    /// keep pointing at objects that Engine.Load has dropped from the frame loop.
    /// </summary>
    public static StartGame Menu;
    public static Select_Levels Levels;
    public static Records_Btn Records;
    public static Generation_Game Generation;
    public static Ball_Control Ball;
    public static Player_Control Paddle;
    public static Spawn_Bonus Spawner;
    public static Bg_Sound Music;
    public static Loose_Btn InMenu;
    public static Loose_Btn NextLevel;

    /// <summary>Loads scene n and runs its first frame.</summary>
    public static void Start(int n)
    {
        // This is set on every call, so a test can start either scene with no earlier setup, and
        // any scene load a script requests goes through this same array.
        Engine.Scenes = new Action[] { BuildMenu, BuildGame };
        Engine.Load(n);
        // This first frame runs Start on every active script of the new scene.
        Run(1);
    }

    public static void Run(int frames)
    {
        // Each frame is 1/60 s, multiplied by Time.timeScale, so while timeScale is 0 bodies do
        // not move and repeating invokes do not count down.
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    /// <summary>Runs frames until done holds, for at most ten minutes of frames.</summary>
    public static void RunUntil(Func<bool> done)
    {
        // done is checked before each frame, so no frame runs if the state is already reached. The
        // limit of 36000 frames at 1/60 s is the ten minutes, counted in unscaled frames.
        for (int i = 0; !done(); i++)
        {
            if (i == 36000)
                throw new TimeoutException("the awaited state never came");
            Engine.Frame();
        }
    }

    /// <summary>The blocks under Cn.</summary>
    public static List<GameObject> Blocks() =>
        Enumerable.Range(0, Generation.Cn.transform.childCount).Select(i => Generation.Cn.transform.GetChild(i).gameObject).ToList();

    /// <summary>Delivers a collision of target with other, as the physics would, and runs a frame.</summary>
    public static void Collide(MonoBehaviour target, GameObject other)
    {
        // This calls OnCollisionEnter2D on the target object's scripts directly, with no overlap
        // test, so positions matter only to what the handler reads. The frame that follows lets
        // any Destroy take effect.
        target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Run(1);
    }

    /// <summary>Presses Jump for one frame.</summary>
    public static void Launch()
    {
        // GetButtonDown sees the button during the next frame only, because each frame clears the
        // pressed buttons at its end.
        Input.PressButton("Jump");
        Run(1);
    }

    /// <summary>Launches the ball if it is parked, sends it down as the top wall would, and lets it fall past the paddle.</summary>
    public static void LoseBall()
    {
        // Launching first puts the ball in play. The straight-down velocity then replaces whatever
        // it had, and the wait ends when Ball_Active turns false, or throws at the RunUntil limit.
        if (!Ball.Ball_Active)
            Launch();
        Ball.GetComponent<Rigidbody2D>().velocity = Vector2.down * Ball.Speed;
        RunUntil(() => !Ball.Ball_Active);
    }

    static void BuildMenu()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // The camera is 800 pixels wide; J1 checks the logo's slide against a sixth of this width.
        camera.AddComponent<Camera>().pixelWidth = 800;
        var menu = new GameObject("Canvas_Menu");
        Menu = menu.AddComponent<StartGame>();
        Menu.Speed = 2;
        Menu.Logo = Child("Logo", menu, 100);
        Menu.Play_Btn = Child("Play_Btn", menu, 0);
        Menu.Records_Btn = Child("Records_Btn", menu, -40);
        Menu.Exit_Btn = Child("Exit_Btn", menu, -80);
        // Canvas_Levels and Canvas_Records are top-level objects, not children of the menu, so
        // hiding the menu does not hide them. While inactive, their scripts get no Start or
        // Update.
        Menu.Canvas_Levels = new GameObject("Canvas_Levels");
        Menu.Canvas_Levels.SetActive(false);
        Levels = Menu.Canvas_Levels.AddComponent<Select_Levels>();
        Menu.Canvas_Records = new GameObject("Canvas_Records");
        Menu.Canvas_Records.SetActive(false);
        Records = Menu.Canvas_Records.AddComponent<Records_Btn>();
        Records.RecordsText = Child("RecordsText", Menu.Canvas_Records, 0).AddComponent<Text>();
    }

    static void BuildGame()
    {
        // Help is created first, and the frame walks objects in creation order, so Help_Script's
        // Start runs before the other scripts' Start in the first frame.
        new GameObject("Help").AddComponent<Help_Script>();
        var canvas = new GameObject("Canvas_Game");
        Generation = canvas.AddComponent<Generation_Game>();
        Generation.Cn = Child("Cn", canvas, 0);
        // The prefabs come in the order cube_0, cube_6, cube_1, cube_5, and Engine.Asset keeps
        // them out of the frame loop.
        Generation.Blocks = new[] { "cube_0", "cube_6", "cube_1", "cube_5" }.Select(Block).ToArray();
        var scoreText = Child("ScoreText", canvas, 100).AddComponent<Text>();

        var player = new GameObject("Player");
        // The RectTransform must be added before the position is set, because it replaces the
        // plain Transform and starts at zero, which would lose a position set earlier.
        player.AddComponent<RectTransform>();
        player.transform.position = new Vector3(0, -90);
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<AudioSource>();
        Paddle = player.AddComponent<Player_Control>();
        Paddle.Speed = 3;
        Paddle.ScoreText = scoreText;
        Paddle.OnHp = new AudioClip { name = "OnHp" };

        var ball = new GameObject("Ball");
        // The ball starts 20 above the paddle's centre.
        ball.transform.position = new Vector3(0, -70);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<AudioSource>();
        Ball = ball.AddComponent<Ball_Control>();
        Paddle.Bl = Ball;
        Ball.Speed = 100;
        Ball.Player = player;
        Ball.ScoreText = scoreText;
        // The ball gets the sprites of the first three prefabs, cube_0, cube_6 and cube_1 in that
        // order; cube_5 is not among them.
        Ball.Block = Generation.Blocks.Take(3).Select(b => b.GetComponent<Image>().sprite).ToArray();
        // These are three life icons at x -180, -160 and -140, all hidden here; J5 expects all
        // three to be shown once the game starts.
        Ball.HP = new[] { -180, -160, -140 }.Select(x => Child("HP", canvas, 100, x)).ToArray();
        foreach (var icon in Ball.HP)
            icon.SetActive(false);
        Ball.Hit = new AudioClip { name = "Hit" };
        Ball.Point = new AudioClip { name = "Point" };
        Ball.Loose = new AudioClip { name = "Loose" };
        Ball.OffHp = new AudioClip { name = "OffHp" };

        // The end canvas starts inactive, and its text and button children are inactive in the
        // hierarchy along with it.
        Ball.Canvas_EndGame = new GameObject("Canvas_EndGame");
        Ball.Canvas_EndGame.SetActive(false);
        Ball.Complete_Loose = Child("Complete_Loose", Ball.Canvas_EndGame, 40).AddComponent<Text>();
        Ball.LooseText = Child("LooseText", Ball.Canvas_EndGame, 0).AddComponent<Text>();
        InMenu = Child("InMenu_Btn", Ball.Canvas_EndGame, -40, -60).AddComponent<Loose_Btn>();
        NextLevel = Child("Next_Level_Btn", Ball.Canvas_EndGame, -40, 60).AddComponent<Loose_Btn>();

        Spawner = new GameObject("Spawner").AddComponent<Spawn_Bonus>();
        Spawner.Speed = 60;
        Spawner.Canvas_Game = canvas;
        // The bonuses are Bonus_HP, Bonus_Big and Bonus_Small, and the tests pick them by indexes
        // 0, 1 and 2.
        Spawner.Bonuses = new[] { "Bonus_HP", "Bonus_Big", "Bonus_Small" }.Select(Bonus).ToArray();

        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        Music = music.AddComponent<Bg_Sound>();
        Music.Sounds = new[] { new AudioClip { name = "Music_1" }, new AudioClip { name = "Music_2" } };
        Music.bl = Ball;
    }

    /// <summary>
    /// Positions are in world space and SetParent keeps them, so x and y are where the child sits
    /// whatever its parent's position.
    /// </summary>
    static GameObject Child(string name, GameObject parent, float y, float x = 0)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.position = new Vector3(x, y);
        return child;
    }

    static GameObject Block(string sprite)
    {
        // A copy made by Instantiate carries the Block tag and its own Image, whose sprite it
        // shares with this prefab.
        var block = Engine.Asset(new GameObject("Block") { tag = "Block" });
        block.AddComponent<Image>().sprite = new Sprite { name = sprite };
        return block;
    }

    static GameObject Bonus(string tag)
    {
        // The tag equals the name, so every copy carries it. The Rigidbody2D and Delete_Bonus are
        // cloned into each Instantiate copy, and the script starts unstarted in the copy.
        var bonus = Engine.Asset(new GameObject(tag) { tag = tag });
        bonus.AddComponent<Rigidbody2D>();
        bonus.AddComponent<Delete_Bonus>();
        return bonus;
    }
}
