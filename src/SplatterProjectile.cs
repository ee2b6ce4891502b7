/*
 * Ends a projectile on its first collision: the Rigidbody is removed so it stops moving, the child
 * particle systems are stopped, and the object is destroyed one second later.
 */
using UnityEngine;
using System.Collections;

public class SplatterProjectile : MonoBehaviour
{
	public GameObject particlesPrefab;
	public float offsetDistance = 0.01f;
	
	void OnCollisionEnter( Collision data )
    {
		var contact = data.contacts[0];
		
		// Without a Rigidbody the object no longer moves under physics.
		Destroy( rigidbody );
		StartCoroutine( EndRoutine() );
	}
	
	IEnumerator EndRoutine()
	{
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
		foreach (var particle in particles)
		{
			// Stop halts emission; the one-second wait gives particles already emitted time to
			// play out before the object goes.
			particle.Stop();
		}
		yield return new WaitForSeconds( 1f );
		Destroy( this.gameObject );
	}
}
