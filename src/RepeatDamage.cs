/*
 * Re-enables this object's collider after startdelay seconds, then every repeatdelay seconds, each
 * time it is enabled, until DamageCancel stops it.
 */
using UnityEngine;

public class RepeatDamage : MonoBehaviour {
	public float startdelay = 0.5f;
	public float repeatdelay = 0.2f;
	
	private Collider mycollider;
	
	void Awake () {
		mycollider = collider;
	}
	 
	void OnEnable() {
		CancelInvoke();
		InvokeRepeating("ColliderClick", startdelay, repeatdelay);
    }
    
    public void DamageCancel() {
		CancelInvoke();
    }
	
	public void ColliderClick () {
		mycollider.enabled = true;
	}
}
