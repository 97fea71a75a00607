// The start: does the engine's part for the two scenes of src/ and plays one session that reaches
// every job, printing what each step shows on screen or changes.
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

UnityEngine.Random.InitState(2026);
Start(0);

// 1. The records screen, and back.
Menu.Click(3);
RunUntil(() => Records.gameObject.activeSelf);
Run(1);
Say("Records: " + Records.RecordsText.text.Trim().Replace(Environment.NewLine, "  "));
Records.Click(1);
Run(2);
Say("Records Click(1): menu shown again: " + Menu.gameObject.activeSelf);

// 2. Play, the level list, level 1.
Menu.Click(1);
RunUntil(() => Levels.gameObject.activeSelf);
Say($"Play: logo at y {Menu.Logo.transform.position.y:0}, level list shown, lives {Help_Script.Cnt_Hp}");
Levels.Click(1);
Run(2);
SayLevel();
Say($"Music: {Music.Sounds[Music.Select_Sound].name} at volume {Music.GetComponent<AudioSource>().volume}");

// 3. Launch, the paddle, a paddle hit off centre.
Launch();
Say($"Jump: ball velocity {Ball.GetComponent<Rigidbody2D>().velocity}, timeScale {Time.timeScale}");
Input.SetAxis("Horizontal", 1);
Run(90);
Input.SetAxis("Horizontal", 0);
Say($"Horizontal held right: paddle stops at x {Paddle.transform.position.x} (Border {Paddle.Border})");
// The ball comes down 40 right of the paddle's centre.
Ball.transform.position = Paddle.transform.position + new Vector3(40, 20);
Collide(Ball, Paddle.gameObject);
Say($"Ball meets the paddle 40 right of centre: velocity {Ball.GetComponent<Rigidbody2D>().velocity}");

// 4. Level 1 holds cube_0 blocks only: one hit.
HitBlock(Generation.Cn.transform.GetChild(0).gameObject);

// 5. Bonuses: one caught, one let fall.
RunUntil(() => FallingBonus() != null);
var bonus = FallingBonus();
Say($"A {bonus.tag} falls from {bonus.transform.position} at {bonus.GetComponent<Rigidbody2D>().velocity}");
RunUntil(() => bonus.transform.position.y <= Paddle.transform.position.y + 16);
Collide(Paddle, bonus);
Say($"Paddle catches it: lives {Help_Script.Cnt_Hp}, {Ball.ScoreText.text}, paddle size {Paddle.GetComponent<RectTransform>().sizeDelta}, Border {Paddle.Border}");
RunUntil(() => FallingBonus() != null);
bonus = FallingBonus();
RunUntil(() => bonus.transform.parent == null);
Say($"A {bonus.tag} let fall is removed below y -106: {bonus.transform.position}");

// 6. Three lost balls end the game.
LoseAll();
Help_Script.LoadRecords();
Say($"Records file: {string.Join(", ", Help_Script.Records)}; music volume {Music.GetComponent<AudioSource>().volume}");

// 7. Next after a loss restarts level 1; every block broken; Next goes to level 2.
NextLevel.Click();
Run(2);
SayLevel();
Launch();
while (Help_Script.Cnt_Blocks > 0)
    Collide(Ball, Generation.Cn.transform.GetChild(0).gameObject);
Say($"{Ball.Complete_Loose.text}: {Ball.ScoreText.text}, Now_Score {PlayerPrefs.GetInt("Now_Score")}");
NextLevel.Click();
Run(2);
SayLevel();

// 8. To the menu; level 3 has a block of each kind; to the menu again and Exit.
LoseAll();
InMenu.Click();
Run(2);
Say("InMenu: menu shown: " + Menu.gameObject.activeSelf);
Menu.Click(1);
RunUntil(() => Levels.gameObject.activeSelf);
Levels.Click(3);
Run(2);
SayLevel();
Launch();
foreach (var kind in new[] { "cube_5", "cube_1", "cube_6", "cube_0" })
    HitBlock(Blocks().First(b => b.GetComponent<Image>().sprite.name == kind));
LoseAll();
InMenu.Click();
Run(2);
Menu.Click(2);
Run(1);
Say("Exit: Application.Quit, the run ends: " + Engine.QuitRequested);
return Engine.QuitRequested ? 0 : 1;

static void Say(string line) => Console.WriteLine(line);

static GameObject FallingBonus()
{
    var canvas = Spawner.Canvas_Game.transform;
    for (int i = 0; i < canvas.childCount; i++)
        if (canvas.GetChild(i).gameObject.tag.StartsWith("Bonus"))
            return canvas.GetChild(i).gameObject;
    return null;
}

static void SayLevel() =>
    Say($"Level {Help_Script.Select_Level}: {Generation.Cn.transform.childCount} blocks under Cn, Cnt_Blocks {Help_Script.Cnt_Blocks}, " +
        $"life icons shown {Ball.HP.Count(h => h.activeSelf)}, {Ball.ScoreText.text}, timeScale {Time.timeScale}");

static void HitBlock(GameObject block)
{
    var before = block.GetComponent<Image>().sprite.name;
    Collide(Ball, block);
    var after = block.transform.parent == null ? "destroyed" : block.GetComponent<Image>().sprite.name;
    Say($"Ball hits a {before} block: {after}, {Ball.ScoreText.text}, Cnt_Blocks {Help_Script.Cnt_Blocks}");
}

static void LoseAll()
{
    while (Help_Script.Cnt_Hp > 0)
    {
        LoseBall();
        Say($"Ball lost: lives {Help_Script.Cnt_Hp}, life icons shown {Ball.HP.Count(h => h.activeSelf)}, ball back at {Ball.transform.position}, timeScale {Time.timeScale}");
    }
    Say($"{Ball.Complete_Loose.text}; {Ball.LooseText.text}; end canvas shown: {Ball.Canvas_EndGame.activeSelf}");
}
