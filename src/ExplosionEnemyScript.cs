using UnityEngine;

//GroundEnemyが砕けたかを持つ用のスクリプト
public class ExplosionEnemyScript : MonoBehaviour {
	public bool isBreak;

	public void SetReset () {
		isBreak = false;
	}
}
