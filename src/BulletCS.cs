/*
 * Bullet that destroys itself on entering any trigger, or once its accumulated lifetime passes
 * maxLifetime; Init restarts the timer.
 */
using UnityEngine;


[AddComponentMenu("ControlFreak-Demos-CS/BulletCS")]
public
class BulletCS : MonoBehaviour {
	
	GunCS gun;

	float lifetime;
	public float maxLifetime = 5.0f;
	
	public void Init(GunCS gun) {
		this.gun = gun;
		lifetime = 0.0f;
	}
	
	void FixedUpdate() {
		if( (lifetime += Time.deltaTime) > maxLifetime )
			Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider objectHit) {
		Destroy(gameObject);
	}
}
