/*
 * Drives a spinning obstacle. Update turns the child mesh named "Bacura" and moves the root in one
 * of four modes chosen by isReverse, isMeteo and isBlack in that order, or a default mode when
 * none is set. Breakable ones also drift toward -z while BulletMove raises BreakPoint on each hit.
 * At 16 hits SetBreakBacura hides the mesh, shows one PowObj and adds score, and while the mesh is
 * hidden Update flings the root along a curve for up to 10 seconds. After 15 + ActiveTimerOffset
 * seconds the mesh is hidden. SetReset puts the object back at the local position saved in Awake.
 */
using UnityEngine;

public class BacuraScript : MonoBehaviour {

	//バキュラの回転を制御する用のベクター
	Vector3 BacuraRot;
	//バキュラの元の場所を入れるバックアップ用のベクター
	Vector3 OriBacuraPos;
	//子オブジェクトに変更したバキュラ本体にアクセスするための変数
	GameObject BacuraMesh;
	//表示されている時間を計るタイマー
	float Timer;
	//バキュラが砕ける用のフラグ
	public bool isBreak;
	//バキュラが砕けるまでの被弾数
	public int BreakPoint;
	//バキュラが砕けた時に出てくるオブジェクト
	public GameObject[] PowObj;
	//こっちははてな型クリスタルの方
	public GameObject PowSheoniteObj;
	//バキュラが砕けた後の挙動用のフラグ
	bool isPowObj;
	//バキュラが砕けた後移動するとき用のタイマー
	float MoveTime;
	//バキュラの砕けた後の挙動に使う
	Vector3 OriginalRot;
	//このスクリプトにスタートでアクセス出来るようにしとかないと死ぬ
	XeviousScript LinkXeviousScript;
	//自分の向きに沿って移動させる用のフラグ
	public bool isMoveLocal;
	//元の位置にそのまま再登場させる用のフラグ
	public bool isOriPos;
	//空白地帯の誰かさんバキュラ的なスペシャルアタック用のフラグ
	public bool isReverse;
	//ロボット軍団の波状攻撃用のメテオバキュラ用フラグ
	public bool isMeteo;
	//バキュラが非表示になるまでの時間をズラす用の変数
	public float ActiveTimerOffset;
	//メテオバキュラの速度をランダム変更する時に使うやつ
	public bool isMeteoSpeedRandom;
	//ブラックバキュラになる用
	public bool isBlack;
	
	//砕けるバキュラが手前に流れてくる速度
	public float BreakSpeed = 1;
	//砕けた後に横へ流れる向き(右側にいる時は反転する)
	float MoveRight = 1;
	//回転のスピードを変更する為の変数
	float RotSpeed = 1;
	//反転バキュラを後退させる用の速度
	float ReverseSpeed = 1;
	//メテオバキュラを飛ばす時の速度早くするとビュンビュン行くよ
	public float MeteoSpeed = 3;
	
	void Awake () {
		// This is stored before Start so that SetReset always returns to the placed position, not
		// to wherever the object has moved.
		OriBacuraPos = transform.localPosition;
	}
	
	void Start () {
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
		BacuraMesh = transform.FindChild ("Bacura").gameObject;
		BacuraRot = BacuraMesh.transform.eulerAngles;
		OriginalRot = transform.eulerAngles;

		if(isBreak){
			PowSheoniteObj = GameObject.Find("PowSheonite");
		}
	}

	void Update () {
		//非表示中は砕けた後の吹っ飛び挙動
		if(BacuraMesh.activeSelf == false){
			// Counters are cleared while the mesh is hidden, so a re-shown mesh starts with a
			// fresh lifetime and no hits.
			Timer = 0;
			BreakPoint = 0;
			ReverseSpeed = 1.0f;
			if(isPowObj){
				if(MoveTime < 10){
					MoveTime += Time.deltaTime;
					Vector3 v = new Vector3(-1,0,2);
					Vector3 r = new Vector3(2,0,1);
					v = v.normalized;
					Vector3 p = transform.position;
					// The speed factor 4 - 2*MoveTime is 4 at the start, 0 at 2 seconds, and then
					// negative, so the piece moves back along v.
					p += ((Time.deltaTime*v)*((4f-(MoveTime*2f))));
					p += ((Time.deltaTime*r)*Mathf.Sin(MoveTime) * 1) * MoveRight;
					transform.position = p;
					Vector3 rot = transform.eulerAngles;
					// The spin is 100*(10-MoveTime) degrees per second, for example 1000 at the
					// start, easing to 0 at 10 seconds; a RotSpeed of 0.2 makes it a fifth of
					// that.
					rot.y += Time.deltaTime*100* ((10f-MoveTime)) * RotSpeed;
					transform.eulerAngles = rot;
				}
			}
		}else{
			Timer += Time.deltaTime;
			//反転バキュラの後退速度調整ゾーン
			if(isReverse){
				if(Timer > 8){
					// After 8 seconds ReverseSpeed drops by 1 per second from 1 until it reaches
					// -3. The -z motion below therefore turns into +z motion around 9 seconds.
					ReverseSpeed -= Time.deltaTime;
					if(ReverseSpeed < -3){
						ReverseSpeed = -3;
					}
				}
				float backSpeed = ReverseSpeed;
				if(backSpeed < -1.5f){
					backSpeed = -1.5f;
				}
				Vector3 rot = BacuraRot;
				rot.x += Time.deltaTime*-200*backSpeed;
				BacuraRot = rot;
				BacuraMesh.transform.eulerAngles = BacuraRot;
				transform.position += (-Vector3.forward*Time.deltaTime*1.5f)*ReverseSpeed;
			}else if(isMeteo){
				Vector3 rot = BacuraRot;
				// With the default MeteoSpeed of 3, asioSpeed is 1.5, so the mesh spins at 300
				// degrees per second; it never spins slower than 200.
				float asioSpeed = MeteoSpeed / 2;
				if(asioSpeed < 1){
					asioSpeed = 1;
				}
				rot.x += Time.deltaTime*-200* asioSpeed;
				BacuraRot = rot;
				BacuraMesh.transform.eulerAngles = BacuraRot;
				if(isMoveLocal){
					transform.position += ((-transform.forward)*Time.deltaTime*1.5f)*MeteoSpeed;
				}else{
					transform.position += (-Vector3.forward * Time.deltaTime * 1.5f) * MeteoSpeed;
				}
			}else if(isBlack){
				Vector3 rot = BacuraRot;
				rot.x += Time.deltaTime*-400;
				BacuraRot = rot;
				BacuraMesh.transform.eulerAngles = BacuraRot;
				transform.position += (-transform.forward)*Time.deltaTime*3;
			}else{
				Vector3 rot = BacuraRot;
				rot.x += Time.deltaTime*-200;
				BacuraRot = rot;
				BacuraMesh.transform.eulerAngles = BacuraRot;
				if(isMoveLocal){
					transform.position += (-transform.forward)*Time.deltaTime*1.5f;
				}
			}
			
			if(isBreak){
				Vector3 pos = transform.position;
				pos.z -= Time.deltaTime*BreakSpeed;
				transform.position = pos;
				
				if(BreakPoint >= 16){
					SetBreakBacura();
				}
			}
		}
		//規定時間で非表示にするシステム
		if(Timer > 15 + ActiveTimerOffset)
		{
			// Timer only grows while the mesh is shown, so the lifetime counts visible time alone.
			Timer = 0;
			BacuraMesh.gameObject.SetActive (false);
		}
	}

	//被弾数が溜まったバキュラを砕く
	void SetBreakBacura(){
		BacuraMesh.SetActive(false);
		GetComponent<AirEnemyScript>().AirEnemyParticle.Play();
		LinkXeviousScript.SetAirEnemyBreakSound();
		// Index 1 of PowObj is chosen only when PlayerNum is 2 and GalagaPowUp is set; it also
		// slows the fling spin.
		if(LinkXeviousScript.PlayerNum==2 && LinkXeviousScript.GalagaPowUp){
			SetPowOb (1);
			RotSpeed = 0.2f;
		}else{
			SetPowOb (0);
			RotSpeed = 1;
		}
		Camera.main.GetComponent<XeviousScript>().Score += 1000;
		isPowObj = true;
		// A piece right of x=0 drifts sideways to the left, so pieces move away from the centre.
		if (transform.position.x > 0) {
			MoveRight = -1;
		}
	}

	/// <summary>
	/// This stops the fling, adds 500 and hides every PowObj.
	/// </summary>
	public void GetPowUp(){
		isPowObj = false;
		Camera.main.GetComponent<XeviousScript>().Score += 500;
		SetPowOb (-1);
	}
	
	public void SetReset(){
		Vector3 SetPos = OriBacuraPos;
		if(isOriPos == false){
			SetPos.z += Random.Range(1f,-1f);
			SetPos.x += Random.Range(1f,-1f);
		}
		if(isMeteo && isMeteoSpeedRandom){
			MeteoSpeed = Random.Range(4f,8f);
		}
		transform.position = SetPos;
		transform.localPosition = SetPos;
		if(isBreak){
			BreakPoint = 0;
			isPowObj = false;
			MoveTime = 0;
			MoveRight = 1;
			SetPowOb(-1);
			transform.eulerAngles = OriginalRot;
		}
	}
	
	/// <summary>
	/// All entries are hidden first, so at most one stays shown; a value of -1 only hides them.
	/// </summary>
	void SetPowOb(int b){
		if(PowObj[0] != null){
			for (int a=0;a< PowObj.Length;a++)
			{
				PowObj[a].SetActive(false);

			}
		}
		if(b>-1){
			PowObj [b].SetActive (true);
		}
	}
}
