using UnityEngine;
using System.Collections;

//自機の状態とショット・爆弾を管理する用のスクリプト
public class PlayerScript : MonoBehaviour {
	//自機
	public GameObject Player;
	public bool isGamestart;
	public bool isMapMove;
	public bool isPlayerMove;
	//1秒間にマップが進む距離
	public float PlayerSpeed = 3;
	//自機の弾(BulletMove)
	public BulletMove[] BulletObj;
	//爆弾の当たり判定("PlayerBom"という名前のコライダー)
	public GameObject BomObj;
	//自機から照準までのずれ
	public Vector3 BomOffset = new Vector3(0, -2, 4);
	//爆弾の当たり判定を出しておく時間
	public float BomTime = 0.1f;

	//空いている弾を自機から撃つ(ボタン用)
	public void SetShot () {
		foreach(BulletMove b in BulletObj){
			if(!b.isMove){
				b.transform.position = Player.transform.position;
				b.isMove = true;
				b.isOnce = false;
				if(b.BulletR != null){
					b.BulletR.SetActive(true);
				}
				if(b.BulletB != null){
					b.BulletB.SetActive(true);
				}
				b.GetComponent<BoxCollider>().enabled = true;
				return;
			}
		}
	}

	//照準の下に爆弾の当たり判定を少しの間出す(ボタン用)
	public void SetBom () {
		BomObj.transform.position = Player.transform.position + BomOffset;
		BomObj.SetActive(true);
		StartCoroutine(CoSetBom());
	}
	IEnumerator CoSetBom () {
		yield return new WaitForSeconds(BomTime);
		BomObj.SetActive(false);
	}
}
