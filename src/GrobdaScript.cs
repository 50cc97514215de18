using UnityEngine;

//GroundEnemyが砕けたかを持つ用のスクリプト
public class GrobdaScript : MonoBehaviour {
	//GroundEnemyが加える得点
	public int Score;
	public bool isBreak;

	public void SetReset () {
		isBreak = false;
	}
}
