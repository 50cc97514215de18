using UnityEngine;

//敵の弾と画面外判定を管理する用のスクリプト
public class EnemyScript : MonoBehaviour {
	//地上の敵が弾を撃つ間隔(秒)
	public float GroundEnemyBulletSpeed = 0.5f;
	//クレーターを持ち上げる量
	public float CraterOffSetY;
	//敵の弾(シーンに並べておいたものを使い回す)
	public GameObject[] EnemyBulletObj;
	//弾の種類ごとの見た目
	public Material[] BulletMat;
	//弾の速度
	public float BulletSpeed = 4f;
	//ホーミング弾が曲がる強さ
	public float HomingPower = 1.5f;
	private Vector3[] BulletVec;
	private float[] BulletSpeedScale;
	private bool[] isHoming;
	private PlayerScript LinkPlayerScript;

	void Start () {
		LinkPlayerScript = Camera.main.GetComponent<PlayerScript>();
		BulletVec = new Vector3[EnemyBulletObj.Length];
		BulletSpeedScale = new float[EnemyBulletObj.Length];
		isHoming = new bool[EnemyBulletObj.Length];
		for(int i = 0; i < EnemyBulletObj.Length; i++){
			EnemyBulletObj[i].SetActive(false);
		}
	}

	void Update () {
		for(int i = 0; i < EnemyBulletObj.Length; i++){
			if(!EnemyBulletObj[i].activeSelf) continue;
			Vector3 pos = EnemyBulletObj[i].transform.position;
			//ホーミング弾は自機の方へ少しずつ向きを変える
			if(isHoming[i]){
				Vector3 toPlayer = (LinkPlayerScript.Player.transform.position - pos).normalized;
				BulletVec[i] = (BulletVec[i] + toPlayer * Time.deltaTime * HomingPower).normalized;
			}
			pos += BulletVec[i] * Time.deltaTime * BulletSpeed * BulletSpeedScale[i];
			EnemyBulletObj[i].transform.position = pos;
			if(isOutOfScreen(pos, 0.05f)){
				EnemyBulletObj[i].SetActive(false);
			}
		}
	}

	//画面の外(marginだけ広げた枠の外)ならtrue
	public bool isOutOfScreen (Vector3 pos, float margin) {
		Vector3 v = Camera.main.WorldToViewportPoint(pos);
		return v.x < -margin || v.x > 1 + margin || v.y < -margin || v.y > 1 + margin;
	}

	//posから自機に向けて1発撃つ
	public void SetStartEnemyBullet (Vector3 pos) {
		ShotEnemyBullet(pos, LinkPlayerScript.Player.transform.position, 1f, 0, false, 1f);
	}

	//fromからtoに向けて1発撃つ(speedは速度の倍率、typeは見た目の番号、sizeは大きさ)
	public void ShotEnemyBullet (Vector3 from, Vector3 to, float speed, int type, bool homing, float size) {
		for(int i = 0; i < EnemyBulletObj.Length; i++){
			if(EnemyBulletObj[i].activeSelf) continue;
			EnemyBulletObj[i].transform.position = from;
			EnemyBulletObj[i].transform.localScale = Vector3.one * size;
			EnemyBulletObj[i].renderer.material = BulletMat[type];
			BulletVec[i] = (to - from).normalized;
			BulletSpeedScale[i] = speed;
			isHoming[i] = homing;
			EnemyBulletObj[i].SetActive(true);
			return;
		}
	}
}
