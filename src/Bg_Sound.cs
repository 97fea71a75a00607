/*
 * Plays one of two background clips, chosen at random, once at start, and mutes it when the ball
 * script reports the game has ended.
 */
using UnityEngine;

public class Bg_Sound : MonoBehaviour {
    public AudioClip[] Sounds;
    public int Select_Sound;
    public Ball_Control bl;
    void Start ()
    {
        // The integer Random.Range excludes the upper bound, so this gives 0 or 1.
        Select_Sound = Random.Range(0, 2);
        GetComponent<AudioSource>().PlayOneShot(Sounds[Select_Sound]);
        GetComponent<AudioSource>().volume = 0.9f;
    }
	
	void Update ()
    {
	    if (bl.EndGame)
        {
            GetComponent<AudioSource>().volume = 0;
        }
	}
}
