/*
 * Destroys a falling bonus once it drops below y -106, mirroring the height Spawn_Bonus drops it
 * from.
 */
using UnityEngine;

public class Delete_Bonus : MonoBehaviour {
	void Update ()
    {
        if (transform.position.y < -106)
        {
            Destroy(this.gameObject);
        }
	}
}
