using UnityEngine;

public class fc_bonustrigger : MonoBehaviour {

	
	/// <summary>
	/// Bonus enemies change to TRANSITION on their second and later trigger entries, but never
	/// while dying or already transitioning.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if((other != null)&&(other.gameObject.tag == "Enemy") ){
			// An object tagged Enemy is expected to carry fc_enemy.
			fc_enemy enemy	= other.gameObject.GetComponent(typeof(fc_enemy)) as fc_enemy;
			if(enemy.isBonus == true){					// enemy is bonus animal, increment hit counter to check if full bonus is completed
				enemy.hitBonusTrigger++;
				if(enemy.hitBonusTrigger>1 && enemy.GetState()!=(int)enemyState.DYING && enemy.GetState()!=(int)enemyState.TRANSITION){
					enemy.SetState((int)enemyState.TRANSITION);
				}
			}
		}
	}
}
