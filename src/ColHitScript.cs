using UnityEngine;

//AndorGenesisのコアに爆弾が当たったかを見る用のスクリプト
public class ColHitScript : MonoBehaviour {
	//当たった時に立つ(AndorGenesisが消す)
	public bool isHit;
	//一度だけ当たるようにする用のフラグ(AndorGenesisが消す)
	public bool isOnce;

	void OnTriggerEnter (Collider other) {
		if(!isOnce && (other.name == "PlayerBom" || other.name == "Bom")){
			isHit = true;
			isOnce = true;
		}
	}
}
