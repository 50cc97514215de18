/*
 * Moves an enemy toward the player's position, sampled once, until the scrolling map brings it
 * within a randomized distance; then it turns back, firing while its mesh spins, and curves away.
 * Update runs only while ObjMesh is active; SetInOut hides the mesh and disables the collider once
 * the enemy has entered and then left the screen. SetReset clears the state and draws a new
 * trigger distance so the object can be reused. isBlack gives a faster approach, a slower retreat
 * and a shot every time.
 */
using UnityEngine;

public class TerraziScript : MonoBehaviour {
	private GameObject LinkPlayer;
	private EnemyScript LinkEnemyScript;
	private MapScript LinkMapScript;

	public GameObject ObjMesh;
	private Vector3 PlayerVec = Vector3.zero;
	private Vector3 OutVec = Vector3.zero;
	private Vector3 OutPlayerVec = Vector3.zero;
	private	bool isFrameIn = false;
	private	bool isFrameOut = false;
	private bool isOut = false;
	private float PlayerDist = 4f;
	private bool isMove = false;
	private bool isShot = false;
	private float Timer = 0f;
	public bool isBlack = false;


	void Start () {
		this.LinkPlayer = Camera.main.GetComponent<PlayerScript> ().Player;
		this.LinkEnemyScript = Camera.main.GetComponent<EnemyScript> ();
		this.LinkMapScript = Camera.main.GetComponent<MapScript> ();
	}
	
	void Update () {
		if(this.ObjMesh.activeSelf == false){
			return;
		}
		if(this.isMove == false){
			this.isMove = true;
			// Direction sampled on the first active frame and flattened to the ground plane; later
			// frames reuse it.
			this.PlayerVec = this.LinkPlayer.transform.position - this.transform.position;
			this.PlayerVec.y = 0;
			this.PlayerVec = this.PlayerVec.normalized;

			this.OutVec = this.PlayerVec;

			float x = Random.Range(-1f,1f);
			// Deceleration vector: z = -1 reverses the approach over time while x adds a random
			// sideways drift.
			this.OutPlayerVec = new Vector3(x,0f,-1);

		}else{
			// バックの位置を取得でイン・アウト判定
			this.SetInOut();

			// マップ移動位置と自身の位置で出現判定する
			float PlayerDist = this.gameObject.transform.position.z - this.LinkMapScript.MapPos;
			// SetReset draws the threshold from -1 to 6, so enemies turn at different points along
			// the map.
			if(PlayerDist < this.PlayerDist){
				this.isOut = true;
			}
			
			if(this.isOut == true){
				Vector3 TransRot = ObjMesh.transform.localEulerAngles;
				// Only angles from 180 to 360 spin and fire; at 120 degrees per second that takes
				// 1.5 s, then the angle wraps to 0 and this branch is skipped from then on.
				if(TransRot.y < 360 && TransRot.y >= 180){
					TransRot.y += Time.deltaTime * 60 * 2;
					if(TransRot.y > 360){
						TransRot.y = 0;
					}
					ObjMesh.transform.localEulerAngles = TransRot;
					if(TransRot.y > 180){
						if(this.isShot == true){
							this.Timer += Time.deltaTime;
							if(this.Timer > 0.2f){
								this.Timer = 0f;
								this.isShot = false;
							}
						}else{
							// Integer Random.Range excludes its upper bound, giving 0, 1 or 2, so
							// two shots in three fire, spaced by the 0.2 s timer; isBlack forces 0
							// and always fires.
							int i = Random.Range(0,3);
							if(this.isBlack == true){
								i = 0;
							}
							if(i <= 1){
								Camera.main.GetComponent<EnemyScript> ().SetStartEnemyBullet(transform.position);
							}
							this.isShot = true;
						}
					}
				}else{
				}

				// 移動
				Vector3 TransPos = transform.position;
				float SPEEDZ = 4f;
				if(this.isBlack == true){
					SPEEDZ = 2f;
				}
				// OutVec starts as PlayerVec and loses OutPlayerVec times speed each second, e.g.
				// with SPEEDZ 4 its z part drops by 4 per second, so the enemy slows, stops and
				// reverses.
				OutVec -= OutPlayerVec * Time.deltaTime * SPEEDZ;
				TransPos +=  OutVec* 0.1f;	
				transform.position = TransPos;
			}else{
				// 移動
				float SPEEDZ = 8f;
				if(this.isBlack == true){
					SPEEDZ = 12f;
				}
				
				Vector3 TransPos = transform.position;
				TransPos +=  this.PlayerVec* Time.deltaTime * SPEEDZ;
				transform.position = TransPos;
			}
		}
	}

	private void SetInOut(){
		if(this.LinkEnemyScript.isOutOfScreen(transform.position,0f)==false && this.isFrameIn==false && this.isFrameOut == false){
			this.isFrameIn = true;
		}
		if(this.LinkEnemyScript.isOutOfScreen(transform.position,0.1f)==true && this.isFrameIn==true && this.isFrameOut == false){
			this.isFrameOut = true;
			this.ObjMesh.SetActive(false);
			GetComponent<SphereCollider>().enabled = false;
		}
	}
	public void SetReset(){
		this.isOut = false;
		this.isFrameIn = false;
		this.isFrameOut = false;
		this.isMove = false;
		this.isShot = false;
		this.Timer = 0f;
		this.PlayerDist = Random.Range(-1f,6f); 
	}
}
