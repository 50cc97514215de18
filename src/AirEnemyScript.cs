/*
 * Start records the start position and mesh rotation, then calls ResetEnemy. Until the enemy is
 * active, Update polls SetMove, which activates it when it comes within the screen margin of 0.1,
 * or, for isAnimSindo enemies, when MapScript.SindoF reaches the set threshold; Zakato types pass
 * activation to ZakatoScript.SetZakato instead. After activation, the flags choose the motion: a
 * steady drift toward -z, a slower drift for mega, or a straight line toward where the player was
 * at activation. AirEnemyBreak hides the mesh, adds Score and disables the colliders, and
 * ResetEnemy restores everything so the object can be reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

//=========================================================================================
public class AirEnemyScript : MonoBehaviour {
	//-----------------------------------------------
	public ParticleSystem AirEnemyParticle;
	public GameObject AirEnemyMesh;
	/// <summary>
	/// Captured in Start and written back by ResetEnemy.
	/// </summary>
	Vector3 OriginalPos;
	Vector3 MeshOriginalRot;
	//-----------------------------------------------
	EnemyScript LinkEnemyScript;
	MapScript LinkMapScript;
	XeviousScript LinkXeviousScript;
	//-----------------------------------------------
	private bool isMove;
	/// <summary>
	/// Gates the movement toward the player; after a break it stays true for one more second
	/// (SetMoveFalse), so the enemy keeps drifting during that time.
	/// </summary>
	private bool isSetMove;
	/// <summary>
	/// One-shot flag that makes the aim at the player happen once, on the first SetMoveToPlayer
	/// after activation; the enemy is never re-aimed.
	/// </summary>
	private bool isToPlayerStart;
	public bool isMoveToPlayer;
	Vector3 toPlayerVec = Vector3.zero;
	public float MoveSpeed;
	/// <summary>
	/// Added to the player's position before aiming; for example, (0,0,1) aims one unit ahead in z.
	/// </summary>
	public Vector3 MoveToPlayerOffset = Vector3.zero;
	private GameObject LinkPlayer;
	public bool isFrontMove;
	//-----------------------------------------------
	public bool isZakatoType;
	public bool isBacuraPlus;								//バキュラー＋
	//-----------------------------------------------
	public int Score;
	public float AnimSindo = -1;
	private bool isAniMove = true;
	//-----------------------------------------------
	public bool isAnimSindo;
	public float AnimSindoOffset;
	//-----------------------------------------------
	public GameObject AnimObj;
	//-----------------------------------------------
	public bool isNotActive;
	/// <summary>
	/// Keeps the Inspector value of isNotActive so that ResetEnemy can restore it.
	/// </summary>
	private bool OriNotActive;
	//-----------------------------------------------
	public bool isNpcSol;
	public GameObject NpcSolMesh;
	public bool isMegaBacura;
	//-----------------------------------------------
	void Start () {
		// Needs PlayerScript, EnemyScript, MapScript and XeviousScript on the main camera.
		LinkPlayer = Camera.main.GetComponent<PlayerScript>().Player;
		LinkEnemyScript = Camera.main.GetComponent<EnemyScript>();
		LinkMapScript = Camera.main.GetComponent<MapScript>();
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
		
		OriginalPos = transform.localPosition;
		if(AirEnemyMesh != null){
			MeshOriginalRot = AirEnemyMesh.transform.localEulerAngles;
			AirEnemyMesh.gameObject.SetActive(false);
		}
		
		OriNotActive = isNotActive;
		
		// Must come after OriginalPos and OriNotActive are stored, because ResetEnemy restores
		// from them.
		ResetEnemy();
	}
	//-----------------------------------------------
	void Update () {
		if(!isMove){
			SetMove();
		}
		
		if(isMoveToPlayer){
			SetMoveToPlayer();
		}
		
		if(isFrontMove){
			SetFrontMove();
		}
		
		if(isMegaBacura){
			SetMegaBacuraMove();
		}
	}
	//-----------------------------------------------
	public void AirEnemyBreak () {
		// The sound, particle and score only apply when a mesh exists; the colliders are disabled
		// either way, so a broken enemy cannot be hit again.
		if(AirEnemyMesh != null){
			LinkXeviousScript.SetAirEnemyBreakSound();
			AirEnemyMesh.gameObject.SetActive(false);
			if(AirEnemyParticle != null){
				AirEnemyParticle.Play();
			}
			Camera.main.GetComponent<XeviousScript>().Score += Score;
		}
		if(gameObject.GetComponent<SphereCollider>() != null){
			gameObject.GetComponent<SphereCollider>().enabled = false;
		}
		if(gameObject.GetComponent<BoxCollider>() != null){
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		
		// An object named SpecialFlagMesh adds one Zanki and is switched off entirely.
		if(gameObject.name == "SpecialFlagMesh"){
			Camera.main.GetComponent<XeviousScript>().Zanki++;
			Camera.main.GetComponent<XeviousScript>().SetPlaySpecialFlagSound();
			gameObject.SetActive(false);
		}
		
		if(isMoveToPlayer){
			StartCoroutine(SetMoveFalse());
		}
	}
	//-----------------------------------------------
	IEnumerator SetMoveFalse(){
		yield return new WaitForSeconds(1);
		isSetMove = false;
	}
	//-----------------------------------------------
	public void SetAndoreZakato () {
		if(isZakatoType){
			// Chases the player when the current stage's isAndoreGenesis entry is true or
			// ZakatoScript.isToPlayer is set; otherwise it drifts forward at speed 1.
			if(LinkMapScript.isAndoreGenesis[LinkMapScript.CurrentStage] || GetComponent<ZakatoScript>().isToPlayer){
				isFrontMove = false;
				isMoveToPlayer = true;
				MoveToPlayerOffset = new Vector3(0, 0, 1);
				MoveSpeed = 3;
			}else{
				isFrontMove = true;
				isMoveToPlayer = false;
				MoveToPlayerOffset = Vector3.zero;
				MoveSpeed = 1;
			}
		}
	}
	//-----------------------------------------------
	public void ResetEnemy () {
		isMove = false;
		isSetMove = false;
		isAniMove = true;

		isNotActive = OriNotActive;
		
		transform.localPosition = OriginalPos;
		if(AirEnemyMesh != null){
			AirEnemyMesh.transform.localEulerAngles = MeshOriginalRot;
			AirEnemyMesh.gameObject.SetActive(false);
		}
		
		if(gameObject.GetComponent<SphereCollider>() != null){
			gameObject.GetComponent<SphereCollider>().enabled = true;
		}
		if(gameObject.GetComponent<BoxCollider>() != null){
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// Each optional sibling behaviour is reset only if it is present.
		if(GetComponent<TorkanScript>()){
			GetComponent<TorkanScript>().SetReset();
		}
		if(GetComponent<KapiScript>()){
			GetComponent<KapiScript>().SetReset();
		}
		if(GetComponent<TerraziScript>()){
			GetComponent<TerraziScript>().SetReset();
		}
		if(GetComponent<BacuraScript>()){
			GetComponent<BacuraScript>().SetReset();
		}
		if(GetComponent<AirAnimScript>()){
			GetComponent<AirAnimScript>().SetReset();
		}
	}
	//-----------------------------------------------
	void SetMove () {
		if(!isNotActive){
			if(!isAnimSindo){
				if(isZakatoType){
					if(!LinkEnemyScript.isOutOfScreen(transform.position, 0.1f) && !isMove){
						GetComponent<ZakatoScript>().SetZakato();
					}
				}else if(isBacuraPlus){
					if(!LinkEnemyScript.isOutOfScreen(transform.position, 0.1f) && !isMove){
						SetActive();
					}
				}else{
					if(!LinkEnemyScript.isOutOfScreen(transform.position, 0.1f) && !isMove){
						SetActive();
					}
				}
			}else{
				// isAniMove acts as an arm: Sindo must read 0 first, and then the first frame
				// SindoF reaches AnimSindo+AnimSindoOffset activates the enemy. For example,
				// AnimSindo 12 with offset 0.5 activates at SindoF 12.5 or above.
				if(LinkMapScript.Sindo == 0 && isAniMove){
					isAniMove = false;
				}
				
				if(LinkMapScript.SindoF >= AnimSindo+AnimSindoOffset && !isAniMove){
					isAniMove = true;
					SetActive();
				}
			}
		}
	}
	//-----------------------------------------------
	public void SetActive () {
		if(AirEnemyMesh != null){
			AirEnemyMesh.gameObject.SetActive(true);
		}
		isMove = true;
		isSetMove = true;
		isToPlayerStart = true;
		if(isNpcSol){
			NpcSolMesh.SetActive(true);
			// Turns the NpcSol parent's collider back on and moves that parent onto this enemy.
			NpcSolMesh.transform.parent.gameObject.GetComponent<SphereCollider>().enabled = true;
			NpcSolMesh.transform.parent.position = transform.position;
		}
	}
	//-----------------------------------------------
	void SetFrontMove () {
		if(isMove){
			Vector3 p = transform.position;
			// Moves 1 unit per second toward -z, or 6 in total when ZakatoScript.isFrontMove is
			// set.
			p.z -= Time.deltaTime * 1;
			if(GetComponent<ZakatoScript>() && GetComponent<ZakatoScript>().isFrontMove){
				p.z -= Time.deltaTime * 5;
			}
			transform.position = p;
		}
	}
	//-----------------------------------------------
	void SetMegaBacuraMove () {
		if(isMove){
			Vector3 p = transform.position;
			p.z -= Time.deltaTime * 0.5f;
			transform.position = p;
		}
	}
	//-----------------------------------------------
	void SetMoveToPlayer() {
		if(isToPlayerStart){
			isToPlayerStart = false;
			// Normalized so that MoveSpeed is in units per second; if the target coincides with
			// the enemy, the vector is zero and the enemy stays put.
			toPlayerVec = LinkPlayer.transform.position + MoveToPlayerOffset - transform.position;
			toPlayerVec = toPlayerVec.normalized;
		}
		
		if(isSetMove){
			Vector3 p = transform.position;
			p += toPlayerVec * Time.deltaTime * MoveSpeed;
			transform.position = p;
		}
	}
}
