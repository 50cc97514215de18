using UnityEngine;

//GroundEnemyが砕けたかを持つ用のスクリプト
public class SolbaraScript : MonoBehaviour {
	public bool isBreak;

	public void SetReset () {
		isBreak = false;
	}
}
