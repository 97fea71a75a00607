/*
 * Drops random bonuses into the game canvas. A repeating timer decides whether to spawn and which
 * bonus to use. Update then performs the spawn on the next frame through the IsSpawning flag.
 */
using UnityEngine;

public class Spawn_Bonus : MonoBehaviour {

    public GameObject[] Bonuses;
    public bool IsSpawning;
    public int Select_Bonus;
    public int Spawn_Active;
    public float Speed;
    public GameObject Canvas_Game;

    void Start ()
    {
        IsSpawning = false;
        // The first roll happens after 8 seconds, then every 3 seconds.
        InvokeRepeating("TimeForSpawn", 8f, 3f);
        Spawn_Active = -1;
    }

    void Update()
    {
        if (IsSpawning)
        {
            Spawn();
        }
    }

    void TimeForSpawn()
    {
        // The integer Random.Range excludes its upper bound, so this gives 1–29 and a spawn
        // happens on 7 of 29 rolls. The bonus index is 0–2, so Bonuses needs three entries.
        Spawn_Active = Random.Range(1, 30);
        if (Spawn_Active < 8)
        {
            Select_Bonus = Random.Range(0, 3);
            IsSpawning = true;
        }
    }

    private void Spawn()
    {
        GameObject bonus = Instantiate(Bonuses[Select_Bonus]);
        float rand = Random.Range(-1.2f, 1.2f) * 100;
        bonus.transform.SetParent(Canvas_Game.transform);
        bonus.transform.localScale = Vector3.one;
        // The bonus starts at y 106 with x between -120 and 120 and falls at Speed. Delete_Bonus
        // removes it once it is below -106.
        bonus.transform.position = new Vector3(rand, 106, 0);
        bonus.GetComponent<Rigidbody2D>().velocity = Vector2.down * Speed;
        IsSpawning = false;
    }
}
