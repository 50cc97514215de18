using UnityEngine;

//Zakatoの出現を制御する用のスクリプト
public class ZakatoScript : MonoBehaviour {
	//プレイヤーに向かって飛ぶ用のフラグ
	public bool isToPlayer;
	//手前に速く流れる用のフラグ
	public bool isFrontMove;

	//AirEnemyScriptに動きを決めさせてから表示する
	public void SetZakato () {
		GetComponent<AirEnemyScript>().SetAndoreZakato();
		GetComponent<AirEnemyScript>().SetActive();
	}
}
