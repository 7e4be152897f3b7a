using UnityEngine;
using System;

[Serializable]
public class PlayerScript : MonoBehaviour {
	public Int32 health = 100;
	
	// Receives the "PlayerDamage" message that EnemyScript.Attack sends.
	public virtual void PlayerDamage( Int32 damage ) {
		health -= damage;
	}
}
