/*
 * Destroys the game object of whatever collides with this object's collider.
 */
using UnityEngine;

public class Killzone : MonoBehaviour 
{
	void OnCollisionEnter(Collision col) 
	{
		Destroy(col.gameObject);
	}
}
