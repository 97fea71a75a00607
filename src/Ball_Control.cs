/*
 * Runs the ball for one breakout round. The round stays paused until Jump launches the ball. The
 * ball's bounce off the paddle depends on where it hits, and blocks are scored and downgraded by
 * their sprite. Lost lives, level completion and the high-score table are handled here too. Lives,
 * level, blocks left and records are static fields on Help_Script, and Score is static so
 * Player_Control can add to it. The running score carries between scenes through the "Now_Score"
 * PlayerPrefs key: it is written when a level is completed and read back in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball_Control : MonoBehaviour {
    public bool Ball_Active;
    public bool EndGame;
    public int Speed;
    public GameObject Player;
    public GameObject Canvas_EndGame;
    static public int Score;
    public Text ScoreText;
    public Text LooseText;
    public Text Cnt_HpText;
    public Text Complete_Loose;
    public Sprite[] Block;
    public GameObject[] HP;
    public Vector3 StartBallPos;
    public Vector3 StartPlPos;
    public AudioClip Hit;
    public AudioClip Point;
    public AudioClip Loose;
    public AudioClip OffHp;
    public bool IsSaving;
    private void Start ()
    {
        Ball_Active = false;
        // A time scale of 0 freezes physics until the first launch. Update still runs while
        // paused, so the Jump check in Update can start the round.
        Time.timeScale = 0;
        Score = PlayerPrefs.GetInt("Now_Score");
        ScoreText.text = "Score: " + Score;
        StartBallPos = transform.position;
        StartPlPos = Player.transform.position;
        EndGame = false;
        IsSaving = false;
        Player.GetComponent<AudioSource>().volume = 0.8f;
        // Only the first Cnt_Hp life icons are shown, so HP needs at least that many entries.
        for (int i = 0; i < Help_Script.Cnt_Hp; i++)
        {
            HP[i].SetActive(true);
        }
    }
	
	private void Update ()
    {
        if ((!EndGame) && (Input.GetButtonDown("Jump")) && (!Ball_Active))
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.up * Speed;
            Ball_Active = !Ball_Active;
            EndGame = false;
            Canvas_EndGame.SetActive(false);
            Time.timeScale = 1;
        }

        // If the ball falls more than 3 units below the paddle, a life is lost. The ball and
        // paddle go back to the positions recorded in Start and stay paused until the next Jump.
        if (transform.position.y < Player.transform.position.y - 3)
        {
            Time.timeScale = 0;
            Ball_Active = false;
            transform.position = StartBallPos;
            Player.transform.position = StartPlPos;
            Help_Script.Cnt_Hp--;
            // Cnt_Hp is decremented first so that it equals the index of the icon to hide: going
            // from 3 lives to 2 hides HP[2].
            HP[Help_Script.Cnt_Hp].SetActive(false);
            GetComponent<AudioSource>().PlayOneShot(OffHp);
            if (Help_Script.Cnt_Hp == 0)
            {
                EndGame = true;                
                Complete_Loose.text = "You loose";
                GetComponent<AudioSource>().PlayOneShot(Loose);
            }
        }

        // Losing and completing a level both set EndGame, and this block then runs every frame.
        // Passing IsSaving means only the first frame can insert the score into the records.
        if (EndGame)
        {
            Player.GetComponent<AudioSource>().volume = 0;
            Canvas_EndGame.SetActive(true);
            LooseText.text = "Your score: " + Score;
            Save_Records(IsSaving);
            IsSaving = true;
        }
	}

    /// <summary>
    /// Inserts Score into Records, treated as sorted highest first, at the first entry strictly
    /// lower than it. The entries after that shift down one and the last is dropped. Example: with
    /// {50,40,30,20,10} and Score 35, i is 2, the shift gives {50,40,30,30,20}, and slot 2 becomes
    /// 35, giving {50,40,35,30,20}. A score lower than every entry is not stored. Setting flag
    /// stops later slots from taking the score as well.
    /// </summary>
    private void Save_Records(bool flag)
    {
        for (int i = 0; i < Help_Script.Records.Length; i++)
        {
            if ((!flag) && (Help_Script.Records[i] < Score))
            {
                if (i < Help_Script.Records.Length-1)
                {
                    for (int j = Help_Script.Records.Length-2; j >= i; j--)
                    {
                        Help_Script.Records[j + 1] = Help_Script.Records[j];
                    }
                }
                flag = true;
                Help_Script.Records[i] = Score;
                Help_Script.SaveRecords();
            }
        }
        IsSaving = true;
    }

    /// <summary>
    /// Returns the ball's horizontal offset from the paddle centre as a fraction of the paddle
    /// width: 0 in the middle, about ±0.5 at the edges.
    /// </summary>
    private float hitFactor(Vector2 ballPos, Vector2 playerPos, float playerWidth)
    {
        return (ballPos.x - playerPos.x) / playerWidth;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name == "Player")
        {
            float x = hitFactor(transform.position, col.transform.position, col.collider.bounds.size.x);
            // Example: a ball 30 units right of centre on a 143-wide collider gives x ≈ 0.21, so
            // it leaves up and slightly right. Normalizing keeps the speed equal to Speed at any
            // angle.
            Vector2 dir = new Vector2(x, 1).normalized;
            GetComponent<Rigidbody2D>().velocity = dir * Speed;
            GetComponent<AudioSource>().PlayOneShot(Hit);
        }

        if (col.gameObject.tag == "Block")
        {
            // Block type is read from the sprite name. Hits on cube_6, cube_1 or cube_5 add points
            // and swap the sprite to a Block entry; only cube_0 blocks are removed and counted.
            // These are separate ifs that re-read the name, so a swapped sprite is tested again by
            // the checks below it.
            if (col.gameObject.GetComponent<Image>().sprite.name == "cube_0")
            {
                Score++;
                Help_Script.Cnt_Blocks--;
                Destroy(col.gameObject);
            }

            if (col.gameObject.GetComponent<Image>().sprite.name == "cube_6")
            {
                Score += 5;
                col.gameObject.GetComponent<Image>().sprite = Block[0];
            }

            if (col.gameObject.GetComponent<Image>().sprite.name == "cube_1")
            {
                Score += 10;
                col.gameObject.GetComponent<Image>().sprite = Block[1];
            }

            if (col.gameObject.GetComponent<Image>().sprite.name == "cube_5")
            {
                Score += 15;
                col.gameObject.GetComponent<Image>().sprite = Block[2];
            }

            // Reaching 0 blocks pauses the game and stores Score for the next level's Start.
            if (Help_Script.Cnt_Blocks == 0)
            {
                EndGame = true;
                Time.timeScale = 0;
                Ball_Active = false;
                Complete_Loose.text = "Level" + Help_Script.Select_Level + " complete";
                PlayerPrefs.SetInt("Now_Score", Score);
            }
            ScoreText.text = "Score: " + Score;
            GetComponent<AudioSource>().PlayOneShot(Point);
        }
    }
}
