/*
 * On any collision, finds the colliders within radius on the chosen layers. Each one that has both
 * OnHit and Rigidbody gets Explode and is pushed outward; then the blast effect spawns and this
 * object destroys itself.
 */
using UnityEngine;

public class TriggerFX_fire : MonoBehaviour {

	public LayerMask layer;

	public float power;
	public float radius;

	void OnCollisionEnter(Collision other)
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, radius, layer);

		for (int i=0; i<colliders.Length; i++) 
		{
			if(colliders[i].GetComponent<OnHit>() && colliders[i].GetComponent<Rigidbody>())
			{
				colliders[i].GetComponent<OnHit>().Explode();
				colliders[i].GetComponent<Rigidbody>().AddExplosionForce(power, transform.position, radius);
			}
		}
		FXManager.instance.BulletExplode(transform.position);
		Destroy(gameObject);
	}
}
