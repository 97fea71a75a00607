/*
 * xUnit tests that play the menu and game scenes frame by frame through the Scenes helpers,
 * checking what the scripts show, store and change. The constructor resets the shared statics, the
 * input axis and the records file before each test. Game skips the menu by setting the level, the
 * lives and the carried score, then loading the game scene directly. WriteRecords and
 * RecordsOnDisk write and read the records file as a count followed by ints. Tests J1 to J10
 * follow one job each; the rest cover the records table, bonuses and Next after the last level.
 */
using UnityEngine.UI;

// The scripts keep their state in static fields, as in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly string RecordsFile = Path.Combine(Application.dataPath, "User_Data", "save.arc");

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. The directory is
    /// created first because File.Delete throws on a missing directory, though not on a missing
    /// file.
    /// </summary>
    public GameTests()
    {
        UnityEngine.Random.InitState(1);
        Input.SetAxis("Horizontal", 0);
        PlayerPrefs.SetInt("Now_Score", 0);
        Engine.QuitRequested = false;
        Directory.CreateDirectory(Path.GetDirectoryName(RecordsFile));
        File.Delete(RecordsFile);
        // Records starts as five zeros, which J6 expects to find beside its one saved score.
        Help_Script.Records = new int[5];
    }

    static void Game(int level, int score = 0)
    {
        // These are set before Start(1), so the game scene's scripts read them in their first
        // frame.
        Help_Script.Select_Level = level;
        Help_Script.Cnt_Hp = 3;
        PlayerPrefs.SetInt("Now_Score", score);
        Start(1);
    }

    static void WriteRecords(int count, params int[] records)
    {
        using var writer = new BinaryWriter(File.Create(RecordsFile));
        // The count is written apart from the values, so a test can write a count that disagrees
        // with how many values follow; every value is a 32-bit int.
        writer.Write(count);
        foreach (var record in records)
            writer.Write(record);
    }

    static int[] RecordsOnDisk()
    {
        // This reloads from the file, so the result shows what was saved rather than what is held
        // in memory.
        Help_Script.LoadRecords();
        return Help_Script.Records;
    }

    static GameObject Spawned(int bonus)
    {
        // The copy is parented to the game canvas, where FallingBonus and J8 look for bonuses; its
        // script gets Start in the next frame.
        var copy = UnityEngine.Object.Instantiate(Spawner.Bonuses[bonus]);
        copy.transform.SetParent(Spawner.Canvas_Game.transform);
        return copy;
    }

    static Vector2 BallVelocity => Ball.GetComponent<Rigidbody2D>().velocity;
    static Vector2 PaddleSize => Paddle.GetComponent<RectTransform>().sizeDelta;

    [Fact]
    public void J1_MenuSlidesToTheLevelListOrRecordsAndExitQuits()
    {
        // Now_Score is preset to 9 so the check below shows that the menu's first frame resets it
        // to 0.
        PlayerPrefs.SetInt("Now_Score", 9);
        Start(0);
        Assert.Equal((1, 0), (Time.timeScale, PlayerPrefs.GetInt("Now_Score")));
        Menu.Click(1);
        Run(1);
        Assert.Equal(3, Help_Script.Cnt_Hp);
        // One frame after Play, the level list is still hidden while the logo slides. It shows
        // later, once the logo is above 800 / 6, about 133, having started at 100, and the menu is
        // hidden.
        Assert.False(Levels.gameObject.activeSelf);
        RunUntil(() => Levels.gameObject.activeSelf);
        Assert.True(Menu.Logo.transform.position.y > 800 / 6);
        Assert.False(Menu.gameObject.activeSelf);

        Start(0);
        Menu.Click(3);
        Run(2);
        // A second Records click two frames in is expected to stop the slide: 300 frames leave the
        // logo in place and the records hidden. A third click starts it again.
        Menu.Click(3);
        var logo = Menu.Logo.transform.position;
        Run(300);
        Assert.Equal(logo, Menu.Logo.transform.position);
        Assert.False(Menu.Canvas_Records.activeSelf);
        Menu.Click(3);
        RunUntil(() => Menu.Canvas_Records.activeSelf);

        Start(0);
        // With both clicks made before any frame runs, exactly one of the two screens ends up
        // shown.
        Menu.Click(1);
        Menu.Click(3);
        RunUntil(() => !Menu.gameObject.activeSelf);
        Assert.NotEqual(Levels.gameObject.activeSelf, Menu.Canvas_Records.activeSelf);

        // Exit sets QuitRequested at once, without running a frame.
        Menu.Click(2);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J2_RecordsScreenListsTheFileAndClickOneGoesBack()
    {
        WriteRecords(5, 50, 40, 30, 20, 10);
        Start(0);
        Menu.Click(3);
        RunUntil(() => Records.gameObject.activeSelf);
        // The Records script starts in the frame after its canvas turns active, so one more frame
        // fills in the text.
        Run(1);
        var nl = Environment.NewLine;
        Assert.Equal($"1. 50{nl}2. 40{nl}3. 30{nl}4. 20{nl}5. 10{nl}", Records.RecordsText.text);
        var screen = Records;
        // Click(2) is expected to do nothing, so Records still holds the same object. Click(1)
        // loads scene 0 at the end of the frame, and the rebuild assigns a new Records.
        screen.Click(2);
        Run(1);
        Assert.Same(screen, Records);
        screen.Click(1);
        Run(1);
        Assert.NotSame(screen, Records);
        Assert.True(Menu.gameObject.activeSelf);
    }

    [Fact]
    public void J3_LevelButtonSetsTheLevelAndLoadsTheGame()
    {
        Start(0);
        var list = Levels;
        // Level 7 does not exist, so the list stays. Level 4 needs two frames: the load happens at
        // the end of the first, and the second runs the new scene's Start, which lays out the 22
        // blocks.
        list.Click(7);
        Run(1);
        Assert.Same(list, Levels);
        list.Click(4);
        Run(2);
        Assert.Equal(4, Help_Script.Select_Level);
        Assert.Equal(22, Generation.Cn.transform.childCount);
    }

    [Theory]
    [InlineData(1, 50)]
    [InlineData(2, 34)]
    [InlineData(3, 40)]
    [InlineData(4, 22)]
    [InlineData(5, 34)]
    [InlineData(6, 30)]
    public void J4_LevelPlacesCntBlocksInMirroredPairs(int level, int count)
    {
        Game(level);
        var blocks = Blocks().Select(b => b.transform.position).ToList();
        Assert.Equal(count, blocks.Count);
        Assert.Equal(count, Help_Script.Cnt_Blocks);
        // Each block needs a partner with the opposite x and the same y, within 0.01; a block at x
        // 0 is its own partner.
        Assert.All(blocks, p => Assert.Contains(blocks, q => Math.Abs(p.x + q.x) < 0.01 && Math.Abs(p.y - q.y) < 0.01));
    }

    [Fact]
    public void J5_BallLaunchesBouncesOffThePaddleAndStepsBlocksDown()
    {
        Game(3, score: 7);
        // The game stays paused until Jump launches the ball straight up at Speed.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Score: 7", Ball.ScoreText.text);
        Assert.All(Ball.HP, icon => Assert.True(icon.activeSelf));
        Launch();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector2(0, Ball.Speed), BallVelocity);

        Ball.transform.position = Paddle.transform.position + new Vector3(40, 20);
        Collide(Ball, Paddle.gameObject);
        Assert.True(BallVelocity.x > 0 && BallVelocity.y > 0);
        // Hit off centre, the ball leaves up and to the right at the same speed, to three
        // decimals.
        Assert.Equal(Ball.Speed, MathF.Sqrt(BallVelocity.x * BallVelocity.x + BallVelocity.y * BallVelocity.y), 3);

        var block = Blocks().First(b => b.GetComponent<Image>().sprite.name == "cube_5");
        // cube_5 steps down to cube_1, then cube_6, then cube_0, and then breaks. Starting from 7,
        // the score rises by 15, 10, 5 and 1 to end at 38, and Cnt_Blocks falls from 40 to 39.
        foreach (var (sprite, score) in new[] { ("cube_1", 22), ("cube_6", 32), ("cube_0", 37) })
        {
            Collide(Ball, block);
            Assert.Equal(sprite, block.GetComponent<Image>().sprite.name);
            Assert.Equal("Score: " + score, Ball.ScoreText.text);
        }
        Collide(Ball, block);
        Assert.Equal("Score: 38", Ball.ScoreText.text);
        Assert.DoesNotContain(block, Blocks());
        Assert.Equal(39, Help_Script.Cnt_Blocks);
    }

    [Fact]
    public void J6_LostBallsEndTheGameAndTheLastBlockWins()
    {
        Game(1, score: 12);
        var start = Ball.transform.position;
        for (int lives = 2; lives >= 0; lives--)
        {
            // Each loss hides icon HP[lives], so icons 2, 1 and 0 go in turn; it also returns the
            // ball to its start and pauses the game.
            LoseBall();
            Assert.Equal(lives, Help_Script.Cnt_Hp);
            Assert.False(Ball.HP[lives].activeSelf);
            Assert.Equal(lives, Ball.HP.Count(icon => icon.activeSelf));
            Assert.Equal(start, Ball.transform.position);
            Assert.Equal(0, Time.timeScale);
        }
        Assert.Equal("You loose", Ball.Complete_Loose.text);
        Assert.True(Ball.Canvas_EndGame.activeSelf);
        Assert.Equal("Your score: 12", Ball.LooseText.text);
        // The score 12 enters the table that the constructor zeroed.
        Assert.Equal(new[] { 12, 0, 0, 0, 0 }, RecordsOnDisk());

        Game(1, score: 5);
        Launch();
        // Forcing one block left makes the next hit win level 1, and the carried score of 5 gains
        // 1 for that cube_0 block.
        Help_Script.Cnt_Blocks = 1;
        Collide(Ball, Blocks()[0]);
        Assert.Equal("Level1 complete", Ball.Complete_Loose.text);
        Assert.Equal(6, PlayerPrefs.GetInt("Now_Score"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void J7_PaddleFollowsTheAxisUpToBorderWhileTheBallIsInPlay()
    {
        Game(1);
        var start = Paddle.transform.position;
        Input.SetAxis("Horizontal", 1);
        Run(5);
        // Before launch, holding the axis moves nothing.
        Assert.Equal(start, Paddle.transform.position);
        Launch();
        Run(1);
        // The Launch frame itself does not move the paddle. The next frame moves it by Speed times
        // the axis, which is 3.
        Assert.Equal(start.x + Paddle.Speed, Paddle.transform.position.x);
        Run(200);
        // The paddle may pass Border by at most one step before it is held there. At axis -0.5
        // that step is 1.5, on the left side.
        Assert.InRange(Paddle.transform.position.x, Paddle.Border, Paddle.Border + Paddle.Speed);
        Input.SetAxis("Horizontal", -0.5f);
        Run(400);
        Assert.InRange(Paddle.transform.position.x, -Paddle.Border - Paddle.Speed / 2, -Paddle.Border);
        LoseBall();
        Run(1);
        Assert.Equal(start, Paddle.transform.position);
    }

    [Fact]
    public void J8_BonusesSpawnAfterEightSecondsFallAndAreCaughtOrRemoved()
    {
        Game(1);
        Launch();
        // 470 frames are about 7.8 s of play and 490 are about 8.2 s, so the spawn is expected to
        // begin between them.
        Run(470);
        Assert.Equal(-1, Spawner.Spawn_Active);
        Run(20);
        Assert.NotEqual(-1, Spawner.Spawn_Active);
        RunUntil(() => Spawner.IsSpawning);
        Run(1);
        var canvas = Spawner.Canvas_Game.transform;
        // The newest child of the canvas is the bonus just spawned, at y 106 and falling at Speed.
        var bonus = canvas.GetChild(canvas.childCount - 1).gameObject;
        Assert.StartsWith("Bonus_", bonus.tag);
        Assert.Equal(106, bonus.transform.position.y);
        Assert.Equal(Vector2.down * Spawner.Speed, bonus.GetComponent<Rigidbody2D>().velocity);
        RunUntil(() => bonus.transform.parent == null);
        // The bonus is removed once it is below -106, within one frame's fall of Speed / 60, which
        // is 1.
        Assert.InRange(bonus.transform.position.y, -106 - Spawner.Speed / 60, -106);

        var caught = Spawned(1);
        Collide(Paddle, caught);
        Assert.Null(caught.transform.parent);
        // Catching Bonus_Big sets the paddle to 250 by 32.
        Assert.Equal(new Vector2(250, 32), PaddleSize);
    }

    [Fact]
    public void J9_MusicPlaysAtNineTenthsAndMutesAtTheEnd()
    {
        Game(1);
        // One of the two clips plays at volume 0.9, and losing the last life sets the volume to 0.
        Assert.InRange(Music.Select_Sound, 0, 1);
        Assert.Equal(0.9f, Music.GetComponent<AudioSource>().volume);
        Help_Script.Cnt_Hp = 1;
        LoseBall();
        Assert.Equal(0, Music.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void J10_EndButtonsGoToTheMenuRestartOrAdvance()
    {
        Game(2);
        Help_Script.Cnt_Hp = 1;
        LoseBall();
        NextLevel.Click();
        Run(2);
        // Next after a loss restarts level 1 with 3 lives, 50 blocks and a score of 0.
        Assert.Equal((1, 3, 50), (Help_Script.Select_Level, Help_Script.Cnt_Hp, Help_Script.Cnt_Blocks));
        Assert.Equal("Score: 0", Ball.ScoreText.text);

        Launch();
        Help_Script.Cnt_Blocks = 1;
        Collide(Ball, Blocks()[0]);
        NextLevel.Click();
        Run(2);
        // Next after a win goes to level 2 with its 34 blocks and keeps the score of 1.
        Assert.Equal((2, 34), (Help_Script.Select_Level, Help_Script.Cnt_Blocks));
        Assert.Equal("Score: 1", Ball.ScoreText.text);

        InMenu.Click();
        Run(1);
        Assert.True(Menu.gameObject.activeSelf);
    }

    [Fact]
    public void SaveRecords_InsertsOnceAtItsPlaceAndKeepsTheTableForALowScore()
    {
        // 12 goes in after 20 and pushes 1 off the end, and ten more frames add no second copy.
        // Later, a score of 3, equal to the lowest record, leaves the table unchanged.
        WriteRecords(5, 20, 10, 5, 3, 1);
        Help_Script.LoadRecords();
        Game(1, score: 12);
        Help_Script.Cnt_Hp = 1;
        LoseBall();
        Run(10);
        Assert.Equal(new[] { 20, 12, 10, 5, 3 }, RecordsOnDisk());

        Game(1, score: 3);
        Help_Script.Cnt_Hp = 1;
        LoseBall();
        Assert.Equal(new[] { 20, 12, 10, 5, 3 }, RecordsOnDisk());
    }

    [Fact]
    public void LoadRecords_KeepsRecordsOnACorruptFileAndTakesAnyLength()
    {
        // The count sets the table's length, here three. A count of 4 with only three values, a
        // count of -1, and a two-byte file each leave the last good table in place.
        WriteRecords(3, 9, 8, 7);
        Help_Script.LoadRecords();
        Assert.Equal(new[] { 9, 8, 7 }, Help_Script.Records);
        foreach (var count in new[] { 4, -1 })
        {
            WriteRecords(count, 1, 2, 3);
            Help_Script.LoadRecords();
            Assert.Equal(new[] { 9, 8, 7 }, Help_Script.Records);
        }
        File.WriteAllBytes(RecordsFile, new byte[] { 1, 0 });
        Help_Script.LoadRecords();
        Assert.Equal(new[] { 9, 8, 7 }, Help_Script.Records);
    }

    [Fact]
    public void Bonuses_AddALifeOrPointsAndStepThePaddleSizeUntilTheBallIsLost()
    {
        Game(1);
        // Bonus_HP adds a life and shows its icon when lives are below 3; at 3 lives it adds 10
        // points instead.
        Help_Script.Cnt_Hp = 2;
        Ball.HP[2].SetActive(false);
        Collide(Paddle, Spawned(0));
        Assert.Equal(3, Help_Script.Cnt_Hp);
        Assert.True(Ball.HP[2].activeSelf);
        Collide(Paddle, Spawned(0));
        Assert.Equal(3, Help_Script.Cnt_Hp);
        Assert.Equal("Score: 10", Ball.ScoreText.text);

        Launch();
        var sizes = new List<(Vector2, float)>();
        // The bonuses run Big, Big, Small, Small, Small. A second Big keeps the big size, and each
        // Small steps down one size, from big to normal to small, then stays there; each size has
        // its own Border.
        foreach (var bonus in new[] { 1, 1, 2, 2, 2 })
        {
            Collide(Paddle, Spawned(bonus));
            sizes.Add((PaddleSize, Paddle.Border));
        }
        var (normal, big, small) = ((new Vector2(145, 32), 114f), (new Vector2(250, 32), 100f), (new Vector2(90, 32), 120f));
        Assert.Equal(new[] { big, big, normal, small, small }, sizes);
        // While small, the collider is 83 by 32, and losing the ball brings back the normal size
        // and Border.
        Assert.Equal(new Vector2(83, 32), Paddle.GetComponent<BoxCollider2D>().size);
        LoseBall();
        Run(1);
        Assert.Equal(normal, (PaddleSize, Paddle.Border));
    }

    [Fact]
    public void LooseBtn_NextAfterLevelSixGoesToTheMenu()
    {
        // After level 6, Next is expected to bring up the menu within one frame.
        Game(6);
        NextLevel.Click();
        Run(1);
        Assert.True(Menu.gameObject.activeSelf);
    }
}
