using UnityEngine;

// On the Map's object tagged "ui".
public class UI_map : MonoBehaviour {
	// Called just before the Map is left for a battle.
	public void BattleStart () {
		gameObject.active = false;
	}
}
