/*
 * Moves an enemy straight toward the player's position, sampled on its first active frame, until
 * it is within 4 units in z of the player; then it turns ObjRot through 180 degrees, fires one
 * bullet halfway and flies off along a random forward vector. Without ObjRot it skips the turn and
 * the shot. SetInOut hides the mesh and collider after the enemy has entered and left the screen,
 * and SetReset clears the state and restores ObjRot's angle for reuse.
 */
using UnityEngine;

public class TorkanScript : MonoBehaviour {
	private GameObject LinkPlayer;
	private EnemyScript LinkEnemyScript;

	public GameObject ObjMesh;
	public GameObject ObjRot;
	private Vector3 PlayerVec = Vector3.zero;
	private Vector3 OutVec = Vector3.zero;
	private	bool isFrameIn = false;
	private	bool isFrameOut = false;

	private bool isOut = false;
	private bool isMove = false;
	private Vector3 OriginalRot;
	private bool isShot = false;


	void Start () {
		this.LinkPlayer = Camera.main.GetComponent<PlayerScript> ().Player;
		this.LinkEnemyScript = Camera.main.GetComponent<EnemyScript> ();
		if(this.ObjRot != null){
			this.OriginalRot = ObjRot.transform.localEulerAngles;
		}
	}

	void Update () {
		if(this.ObjMesh.activeSelf == false){
			return;
		}
		if(this.isMove == false){
			// 初回処理プレイヤーの方向ベクトルを取得する
			this.isMove = true;
			this.PlayerVec = this.LinkPlayer.transform.position - this.transform.position;
			this.PlayerVec.y = 0;
			this.PlayerVec = this.PlayerVec.normalized;

			// Integer Random.Range gives -2 to 2, so the exit heads toward +z at one of five
			// sideways slants, normalized before being scaled by 15.
			float x = Random.Range(-2,3);
			this.OutVec = new Vector3(x,0f,1);
			this.OutVec = this.OutVec.normalized;

		}else{
			// バックの位置を取得でイン・アウト判定
			this.SetInOut();

			// プレイヤーの奥まで移動したらアウトベクトルに変更する
			float PlayerDist = this.gameObject.transform.position.z - this.LinkPlayer.transform.position.z;
			if(PlayerDist < 4f){
				this.isOut = true;
			}

			if(this.isOut == true){
				if(this.ObjRot != null){
					// 回転
					Vector3 TransRot = ObjRot.transform.localEulerAngles;
					// At 480 degrees per second, clamped at 180, the turn takes about 0.375 s;
					// movement resumes only once it reaches 180.
					if(TransRot.y < 180){
						TransRot.y += Time.deltaTime * 60 * 8;
						if(TransRot.y > 180){
							TransRot.y = 180;
						}
						ObjRot.transform.localEulerAngles = TransRot;

						if(this.isShot == false){
							// isShot limits firing to one bullet per pass, on the first frame past
							// 90 degrees.
							if(TransRot.y > 90){
								Camera.main.GetComponent<EnemyScript> ().SetStartEnemyBullet(transform.position);
								this.isShot = true;
							}
						}

					}else{
						// 移動
						Vector3 TransPos = transform.position;
						TransPos +=  this.OutVec* Time.deltaTime * 15;
						transform.position = TransPos;
					}
				}else{
					// 回転オブジェクトが無ければそのまま移動
					transform.position += this.OutVec* Time.deltaTime * 15;
				}
			}else{
				// 移動
				Vector3 TransPos = transform.position;
				TransPos +=  this.PlayerVec* Time.deltaTime * 10;
				transform.position = TransPos;
			}
		}
	}

	private void SetInOut(){
		// The exit check needs an entry first, so an enemy spawned off screen is not hidden before
		// it shows; isFrameOut makes the hide happen once.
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
		if(this.ObjRot != null){
			this.ObjRot.transform.localEulerAngles = this.OriginalRot;
		}
	}
}
