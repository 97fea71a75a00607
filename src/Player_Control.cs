/*
 * Moves the paddle and applies falling bonuses. While Ball_Control reports the ball in play,
 * horizontal input moves the paddle within ±Border. Otherwise the paddle is held at its start
 * position at normal size. There are three sizes (small, normal, big), each setting the
 * RectTransform size, collider size and border together. The current size is recognised by
 * comparing sizeDelta against them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Control : MonoBehaviour {
    /// <summary>
    /// Input accumulates into this tracked position, which is written to the transform each frame
    /// while the ball is in play.
    /// </summary>
    private Vector3 PlayerPosition;
    public float Speed;
    public Ball_Control Bl;
    public Text ScoreText;
    public Vector2 X;
    public Vector2 ColSize;
    public Vector2 XBig;
    public Vector2 XSmall;
    public Vector2 ColXMax;
    public Vector2 ColXMin;
    public float Border;
    public AudioClip OnHp;
    void Start ()
    {
        PlayerPosition = transform.position;
        // Normal size is 145 wide with a 143 collider and border 114. Big is 250/237 with border
        // 100, and small is 90/83 with border 120, so a wider paddle stops sooner.
        Border = 114f;
        X = new Vector2(145, 32);
        ColSize = new Vector2(143, 32);
        XBig = new Vector2(250, 32);
        XSmall = new Vector2(90, 32);
        ColXMin = new Vector2(83, 32);
        ColXMax = new Vector2(237, 32);
        GetComponent<RectTransform>().sizeDelta = X;
        GetComponent<BoxCollider2D>().size = ColSize;
        GetComponent<BoxCollider2D>().offset = Vector2.zero;
    }

    void Update ()
    {
        if (Bl.Ball_Active)
        {
            float x = Input.GetAxis("Horizontal");
            if (x > 0f)
            {
                // The limit is checked against the current position before stepping.
                if (transform.position.x < Border)
                {
                    PlayerPosition.x += x * Speed;
                }
            }

            if (x < 0f)
            {
                if (transform.position.x  > -1f*Border)
                {
                    PlayerPosition.x += x * Speed;
                }
            }
            transform.position = PlayerPosition;
        }
        else
        {
            // Resetting the tracked position here makes the next move start from the start
            // position, not from where the paddle was when the life was lost.
            PlayerPosition = Bl.StartPlPos;
            GetComponent<RectTransform>().sizeDelta = X;
            GetComponent<BoxCollider2D>().size = ColSize;
            GetComponent<BoxCollider2D>().offset = Vector2.zero;
            Border = 114f;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Bonus_HP")
        {
            // Below 3 lives, a life is restored and the icon at the new count minus one is shown
            // (going from 2 to 3 shows HP[2]). At 3 lives the bonus gives 10 points instead.
            if (Help_Script.Cnt_Hp < 3)
            {
                Help_Script.Cnt_Hp++;
                Bl.HP[Help_Script.Cnt_Hp - 1].SetActive(true);
            }
            else
            {
                Ball_Control.Score += 10;
                ScoreText.text = "Score: " + Ball_Control.Score;
                Debug.Log("YeS!");
            }
                GetComponent<AudioSource>().PlayOneShot(OnHp);
                Destroy(coll.gameObject);
        }

        if (coll.gameObject.tag == "Bonus_Big")
        {
            // Bonus_Big steps the paddle from small to normal or normal to big; an already big
            // paddle stays big. Bonus_Small does the reverse.
            if (GetComponent<RectTransform>().sizeDelta == XSmall)
            {
                GetComponent<RectTransform>().sizeDelta = X;
                GetComponent<BoxCollider2D>().size = ColSize;
                GetComponent<BoxCollider2D>().offset = Vector2.zero;
                Border = 114f;
            }
            else if (GetComponent<RectTransform>().sizeDelta == X)
            {
                GetComponent<RectTransform>().sizeDelta = XBig;
                GetComponent<BoxCollider2D>().size = ColXMax;
                GetComponent<BoxCollider2D>().offset = Vector2.zero;
                Border = 100f;
            }
            Destroy(coll.gameObject);
        }

        if (coll.gameObject.tag == "Bonus_Small")
        {
            if (GetComponent<RectTransform>().sizeDelta == XBig)
            {
                GetComponent<RectTransform>().sizeDelta = X;
                GetComponent<BoxCollider2D>().size = ColSize;
                GetComponent<BoxCollider2D>().offset = Vector2.zero;
                Border = 114f;
            }
            else if (GetComponent<RectTransform>().sizeDelta == X)
            {
                GetComponent<RectTransform>().sizeDelta = XSmall;
                GetComponent<BoxCollider2D>().size = ColXMin;
                GetComponent<BoxCollider2D>().offset = Vector2.zero;
                Border = 120f;
            }
            Destroy(coll.gameObject);
        }
    }
}
