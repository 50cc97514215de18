/*
 * Moves an enemy diagonally at speeds chosen by which mesh child it has; when it comes within 1
 * unit in x of the player it may fire once, then veers back the other way, speeding up and
 * spinning. Update resets the state whenever the mesh is inactive, so reactivating it starts a
 * fresh pass. The mesh and collider are hidden after the enemy enters and then leaves the screen.
 */
using UnityEngine;

public class ToroidScript : MonoBehaviour {
	private GameObject ToroidMesh;
	private GameObject LinkPlayer;
	private bool isOut = false;
	public float SpeedX = 1;
	public float SpeedZ = -2;
	private float Dist = 1;
	private float OutSpeed = 1;
	private float RotSpeed = 1;
	private float OutSpeedVar = 1.1f;
	private float OutSpeedMax = 5;
	
	private Vector3 OriginalRot;
	private	bool isFrameIn = false;
	private	bool isFrameOut = false;
	private EnemyScript LinkEnemyScript;
	private XeviousScript LinkXeviousScript;

	void Start () {
		this.LinkPlayer = Camera.main.GetComponent<PlayerScript> ().Player;
		this.LinkEnemyScript = Camera.main.GetComponent<EnemyScript> ();
		this.LinkXeviousScript = Camera.main.GetComponent<XeviousScript> ();

		// A "ToroidMesh" or "JaraMesh" child selects the tuning; the sign of SpeedX sends the
		// enemy toward x = 0 from whichever side it spawns.
		if(this.transform.FindChild ("ToroidMesh")){
			this.ToroidMesh = this.transform.FindChild ("ToroidMesh").gameObject;
			this.RotSpeed = 1;
			this.SpeedZ = -2;
			this.OutSpeedVar = 1.5f;
			this.OutSpeedMax = 5;
			if(this.transform.position.x > 0){
				this.SpeedX = -1;
			}else{
				this.SpeedX = 1;
			}
		}else if(this.transform.FindChild ("JaraMesh")){
			this.ToroidMesh = this.transform.FindChild ("JaraMesh").gameObject;
			this.RotSpeed = 1.2f;
			this.SpeedZ = -4;
			this.OutSpeedVar = 1.1f;
			this.OutSpeedMax = 4;
			if(this.transform.position.x > 0){
				this.SpeedX = -2;
			}else{
				this.SpeedX = 2;
			}
		}
		
		// Jitter of up to 0.1 on each speed so enemies spawned together do not move in lockstep.
		float x = Random.Range(-0.1f,0.1f);
		float y = Random.Range(-0.1f,0.1f);
		this.SpeedX += x;
		this.SpeedZ += y;

		this.OriginalRot = this.ToroidMesh.transform.eulerAngles;
	}
	
	void Update () {
		// Resetting here means that reactivating the mesh alone starts a clean run with OutSpeed
		// back at 1 and the original rotation.
		if(this.ToroidMesh.activeSelf == false){
			this.isOut = false;
			this.isFrameIn = false;
			this.isFrameOut = false;
			this.ToroidMesh.transform.eulerAngles = this.OriginalRot;
			this.OutSpeed = 1;
			return;
		}
		if(this.LinkEnemyScript.isOutOfScreen(transform.position,0f)==false && this.isFrameIn==false && this.isFrameOut == false){
			this.isFrameIn = true;
		}
		if(this.LinkEnemyScript.isOutOfScreen(transform.position,0.1f)==true && this.isFrameIn==true && this.isFrameOut == false){
			this.isFrameOut = true;
			this.ToroidMesh.SetActive(false);
			GetComponent<SphereCollider>().enabled = false;
		}

		float PlayerDist = this.gameObject.transform.position.x - this.LinkPlayer.transform.position.x;
		if(Mathf.Abs(PlayerDist) < Dist && this.isOut == false && this.LinkEnemyScript.isOutOfScreen(transform.position,-0.1f)==false){
			this.isOut = true;
			// Random.Range(0, Level) returns 0 to Level-1, so the chance of a bullet is 3/Level
			// above Level 3, e.g. one half at Level 6; at Level 3 or lower it always fires.
			int i = Random.Range(0,this.LinkXeviousScript.Level);
			if(i < 3){
				Camera.main.GetComponent<EnemyScript> ().SetStartEnemyBullet(transform.position);
			}
		}

		// 移動
		if(this.isOut == true){
			Vector3 TransPos = transform.position;
			// Subtracting reverses the x direction; OutSpeed grows by OutSpeedVar each frame, not
			// each second, e.g. at 1.5 it passes the cap of 5 on the fourth frame (1.5^4 is about
			// 5.06).
			TransPos.x -= Time.deltaTime * SpeedX * this.OutSpeed;
			TransPos.z += Time.deltaTime * SpeedZ * 1.5f;
			transform.position = TransPos;

			Vector3 TransRot = ToroidMesh.transform.eulerAngles;
			TransRot.z -= Time.deltaTime * 600 * SpeedX * RotSpeed;
			ToroidMesh.transform.eulerAngles = TransRot;
			this.OutSpeed *= this.OutSpeedVar;
			if(this.OutSpeed > this.OutSpeedMax){
				this.OutSpeed = this.OutSpeedMax;
			}
		}else{
			Vector3 TransPos = transform.position;
			TransPos.x += Time.deltaTime * SpeedX;
			TransPos.z += Time.deltaTime * SpeedZ;
			transform.position = TransPos;
		}
	}
}
