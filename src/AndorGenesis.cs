/*
 * Runs a flying fortress made of a centre core, four corner cores and, with isHachi, four more.
 * SetMove starts the Move00 animation when the fortress comes within the screen margin, shows its
 * parts and counts up XeviousScript.AndorSound. While the fortress isn't stopped, it copies
 * MoveObj's pose every frame. SetBrakeCore scores each core that has been hit; once every outer
 * core reports isOnce, it flags the centre as hit, and breaking the centre freezes the fortress,
 * silences its shots and starts the crystal and break effects. After 3 seconds of movement, the
 * fortress hides itself when it leaves the screen or its animation nearly ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

//=========================================================================================
public class AndorGenesis : MonoBehaviour {
	//-----------------------------------------------
	public GameObject CoreC;//中
	public ParticleSystem CEffObj;
	public ParticleSystem CrystalEffObj;
	
	public GameObject CoreRF;//右前
	public ParticleSystem RFEffObj;
	public GameObject CoreRB;
	public ParticleSystem RBEffObj;
	
	public GameObject CoreLF;
	public ParticleSystem LFEffObj;
	public GameObject CoreLB;
	public ParticleSystem LBEffObj;
	//-----------------------------------------------
	public bool isHachi;
	public GameObject CoreD;
	public ParticleSystem DEffObj;
	public GameObject CoreU;
	public ParticleSystem UEffObj;
	public GameObject CoreR;
	public ParticleSystem REffObj;
	public GameObject CoreL;
	public ParticleSystem LEffObj;
	//-----------------------------------------------
	public GameObject BodyObj;
	//-----------------------------------------------
	Color col = new Color(1,1,1,1);
	public Material ColorChangeMat;
	public Color ChangeColorA;
	public Color ChangeColorB;
	//-----------------------------------------------
	public bool isHachidoriColor;
	public Material HachiDoriMat;
	//-----------------------------------------------
	private float v;
	private bool isMove;
	/// <summary>
	/// Set when the centre core breaks; it stops the colour pulsing and the following of MoveObj.
	/// </summary>
	private bool isStop;
	public GameObject MoveObj;
	public Animator anim;
	private AnimatorStateInfo currentState;
	//-----------------------------------------------
	EnemyScript LinkEnemyScript;
	PlayerScript LinkPlayer;
	XeviousScript LinkXeviousScript;
	//-----------------------------------------------
	public bool isNextSet;
	/// <summary>
	/// Makes the isNextSet restart run once, until SetReset clears this flag.
	/// </summary>
	private bool isNextSetOnce;
	MapScript LinkMapScript;
	//-----------------------------------------------
	public bool islocalRotation;
	public GameObject KageObj;
	//-----------------------------------------------
	public float ActiveOffset;
	public float MapScriptActiveFalseOffset;
	//-----------------------------------------------
	public bool isCrystalEffMove;
	Vector3 OriCrystalEffPos;
	public bool isDontMove;
	public bool isNotCrystalEff;

	public bool isBreakEff;
	public ParticleSystem[] BreakEffObj;
	//-----------------------------------------------
	public GameObject EffRootObj;
	//-----------------------------------------------
	public bool isNotSound;
	//-----------------------------------------------
	float ActiveMoveTimer;
	Vector3 OriMovePos = Vector3.zero;
	//-----------------------------------------------
	void Start () {
		LinkEnemyScript = Camera.main.GetComponent<EnemyScript>();
		LinkPlayer = Camera.main.GetComponent<PlayerScript>();
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
		LinkMapScript = Camera.main.GetComponent<MapScript>();
		// CrystalEffObj and MoveObj must be assigned, and their positions are recorded before
		// SetReset moves MoveObj back.
		OriCrystalEffPos = CrystalEffObj.gameObject.transform.position;
		OriMovePos = MoveObj.transform.localPosition;

		// SetReset hides every part, so the fortress stays invisible until SetMove shows it.
		SetReset();
	}
	//-----------------------------------------------
	void Update () {
		if(LinkPlayer.isGamestart){
			//アンドロ-の移動
			SetMove();
		}
		
		// The centre is checked before the outer cores, so a centre hit flagged by the last outer
		// core is handled on the next frame. The centre scores 4000 and each outer core 1000.
		SetBrakeCore(CoreC, CEffObj, true, 4000);//真ん中
		SetBrakeCore(CoreLB, LBEffObj, false, 1000);
		SetBrakeCore(CoreLF, LFEffObj, false, 1000);
		SetBrakeCore(CoreRB, RBEffObj, false, 1000);
		SetBrakeCore(CoreRF, RFEffObj, false, 1000);
		if(isHachi){
			SetBrakeCore(CoreU, UEffObj, false, 1000);
			SetBrakeCore(CoreD, DEffObj, false, 1000);
			SetBrakeCore(CoreR, REffObj, false, 1000);
			SetBrakeCore(CoreL, LEffObj, false, 1000);
		}
		
		if(!isStop && isMove){
			ChangeColor();
		}
		
		if(!isStop){
			if(!isDontMove){
				// The animation moves MoveObj, and this object follows its world position.
				transform.position = MoveObj.transform.position;
				if(islocalRotation){
					transform.localRotation = MoveObj.transform.localRotation;
					if(KageObj != null){
						Vector3 p = transform.position;
						// The shadow sits at a fixed y of -1, offset 1.25 in x and -1.25 in z from
						// the body.
						p.y = -1;
						p.x += 1.25f;
						p.z += -1.25f;
						KageObj.transform.position = p;
					}
				}
			}

			if(isCrystalEffMove){
				Vector3 p = transform.position;
				// The crystal effect follows the body horizontally but keeps its starting height.
				p.y = OriCrystalEffPos.y;
				CrystalEffObj.gameObject.transform.position = p;
			}
		}
		
		if(isMove){
			if(anim.speed != 0){
				ActiveMoveTimer += Time.deltaTime;
				currentState = anim.GetCurrentAnimatorStateInfo(0);
				// && binds tighter than ||, so this reads as (off screen by 0.4+ActiveOffset and
				// timer > 3) or (normalizedTime > 0.99 and timer > 3); at 2.5 s, neither case
				// fires.
				if(LinkEnemyScript.isOutOfScreen(transform.position, 0.4f+ActiveOffset) && ActiveMoveTimer > 3 || currentState.normalizedTime > 0.99f && ActiveMoveTimer > 3){
					SetActiveObj(false);

					// Undoes the count added in SetMove.
					LinkXeviousScript.AndorSound--;
					LinkXeviousScript.SetStopBossSound();
					if(!isDontMove){
						// An isDontMove fortress belongs to a DaibaScript two parents up and stops
						// that script's animation instead of telling MapScript.
						Camera.main.GetComponent<MapScript>().SetBreakAndor(false);
					}else{
						transform.parent.parent.gameObject.GetComponent<DaibaScript>().StopAnimSpeed();
					}
					// Because the check above requires a non-zero speed, this block does not run
					// again.
					anim.speed = 0;
				}
			}
		}
		// Once Sindo passes 60, an isNextSet fortress is placed at local z 85 on its parent,
		// rewound and reset; SetMove then shows it again when it comes on screen.
		if(isNextSet && isNextSetOnce == false && LinkMapScript.Sindo > 60){
			isNextSetOnce = true;
			transform.parent.localPosition = new Vector3(0, 0, 85);
			anim.Play("Move00", -1, 0f);
			SetResetAndor();
			LinkMapScript.SetBreakAndor(true);
			transform.position = MoveObj.transform.position;
		}
	}
	//-----------------------------------------------
	void SetBrakeCore (GameObject core, ParticleSystem eff, bool stop, int Score) {
		// The hit is consumed and the core hidden, so each core scores once unless its isHit is
		// set again.
		if(core.GetComponent<ColHitScript>().isHit){
			core.GetComponent<ColHitScript>().isHit = false;
			core.SetActive(false);
			
			eff.Play();
			
			// The Score value also picks the kind of core: 1000 means an outer core with the
			// ground-break sound, and any other value is the centre, which also counts AndorSound
			// down.
			if(Score == 1000){
				LinkXeviousScript.SetPlayGroundEnemyBreakSound();
			}else{
				LinkXeviousScript.SetAndorGenesisBreakSound();

				LinkXeviousScript.AndorSound--;
				LinkXeviousScript.SetStopBossSound();
			}
			
			if(core.name == "CCore"){
				StartCoroutine(SetCrysta());
				if(isBreakEff){
					StartCoroutine(SetBreakEff());
				}
			}else{
				//すべての突起が破壊されたら
				bool b = false;
				// b stays true only while every outer core reports isOnce: four cores, or eight
				// with isHachi.
				b = CoreLB.GetComponent<ColHitScript>().isOnce;if(b){b = CoreLF.GetComponent<ColHitScript>().isOnce;}
				if(b){b = CoreRB.GetComponent<ColHitScript>().isOnce;}if(b){b = CoreRF.GetComponent<ColHitScript>().isOnce;}
				if(isHachi){
					if(b){b = CoreU.GetComponent<ColHitScript>().isOnce;}
					if(b){b = CoreD.GetComponent<ColHitScript>().isOnce;}
					if(b){b = CoreR.GetComponent<ColHitScript>().isOnce;}
					if(b){b = CoreL.GetComponent<ColHitScript>().isOnce;}
				}
				
				if(b){
					// The next Update then breaks the centre without the player hitting it.
					CoreC.GetComponent<ColHitScript>().isHit = true;
				}
			}
			
			// stop is true only for the centre core's call.
			if(stop){
				isStop = true;
				ColorChangeMat.color = ChangeColorB;
				if(isHachidoriColor){
					HachiDoriMat.color = ChangeColorB;
				}
				SetShot(false);
				CoreLB.GetComponent<ColHitScript>().isOnce = true;
				CoreLF.GetComponent<ColHitScript>().isOnce = true;
				CoreRB.GetComponent<ColHitScript>().isOnce = true;
				CoreRF.GetComponent<ColHitScript>().isOnce = true;
				if(isHachi){
					CoreU.GetComponent<ColHitScript>().isOnce = true;
					CoreD.GetComponent<ColHitScript>().isOnce = true;
					CoreR.GetComponent<ColHitScript>().isOnce = true;
					CoreL.GetComponent<ColHitScript>().isOnce = true;
				}
				// With speed 0 the leave check never passes, so after the centre breaks the parts
				// are hidden only by SetBreakEff, when isBreakEff is set.
				anim.speed = 0;
			}
			//-----
			LinkXeviousScript.Score += Score;
		}
	}
	//-----------------------------------------------
	IEnumerator SetBreakEff () {
		// Three seconds after the centre breaks, hides every part and plays each BreakEffObj; an
		// empty array plays nothing.
		yield return new WaitForSeconds(3);
		SetActiveObj(false);
		LinkXeviousScript.SetGampBreakSound();
		for(int i = 0; i < BreakEffObj.Length; i++){
			BreakEffObj[i].Play();
		}
	}
	//-----------------------------------------------
	IEnumerator SetCrysta () {
		yield return new WaitForSeconds(0.5f);
		if(!isDontMove){
			Camera.main.GetComponent<MapScript>().SetBreakAndor(false);
			if(!isNotCrystalEff){
				CrystalEffObj.Play();
			}
		}else{
			transform.parent.parent.gameObject.GetComponent<DaibaScript>().StopAnimSpeed();
		}
	}
	//-----------------------------------------------
	void SetShot (bool b) {
		// Each core needs a child named ShotPos that carries a GroundShot.
		CoreLB.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
		CoreLF.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
		CoreRB.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
		CoreRF.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
		
		if(isHachi){
			CoreD.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
			CoreU.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
			CoreR.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
			CoreL.transform.FindChild("ShotPos").gameObject.GetComponent<GroundShot>().isShot = b;
		}
	}
	//-----------------------------------------------
	void ChangeColor () {
		// v swings between 0 and 1 with a period of π seconds (about 3.14 s); at t=0 it is 0.5,
		// halfway between ChangeColorA and ChangeColorB.
		v = (Mathf.Sin(Time.time * 2) + 1)/2;
		
		col.r = Mathf.Lerp (ChangeColorA.r, ChangeColorB.r, v);
		col.g = Mathf.Lerp (ChangeColorA.g, ChangeColorB.g, v);
		col.b = Mathf.Lerp (ChangeColorA.b, ChangeColorB.b, v);
		ColorChangeMat.color = col;
		
		if(isHachidoriColor){
			// HachiDoriMat holds ChangeColorA steadily while pulsing and is switched to
			// ChangeColorB when the centre breaks.
			HachiDoriMat.color = ChangeColorA;
		}
	}
	//-----------------------------------------------
	void SetResetAndor () {
		SetActiveObj(false);
		
		CoreC.GetComponent<ColHitScript>().isOnce = false;
		CoreLB.GetComponent<ColHitScript>().isOnce = false;
		CoreLF.GetComponent<ColHitScript>().isOnce = false;
		CoreRB.GetComponent<ColHitScript>().isOnce = false;
		CoreRF.GetComponent<ColHitScript>().isOnce = false;
		if(isHachi){
			CoreU.GetComponent<ColHitScript>().isOnce = false;
			CoreD.GetComponent<ColHitScript>().isOnce = false;
			CoreR.GetComponent<ColHitScript>().isOnce = false;
			CoreL.GetComponent<ColHitScript>().isOnce = false;
		}
		
		isMove = false;
		MoveObj.transform.localPosition = OriMovePos;
		isStop = false;
		SetShot(true);
		ActiveMoveTimer = 0f;
	}
	//-----------------------------------------------
	public void SetReset () {
		SetResetAndor();
		// Also re-arms the isNextSet restart, which itself calls only SetResetAndor and so cannot
		// repeat.
		isNextSetOnce = false;
	}
	//-----------------------------------------------
	void SetActiveObj (bool b) {
		CoreC.SetActive(b);
		CoreLB.SetActive(b);
		CoreLF.SetActive(b);
		CoreRB.SetActive(b);
		CoreRF.SetActive(b);
		if(isHachi){
			CoreU.SetActive(b);
			CoreD.SetActive(b);
			CoreR.SetActive(b);
			CoreL.SetActive(b);
		}
		BodyObj.SetActive(b);
		if(EffRootObj != null){
			EffRootObj.SetActive(b);
		}
	}
	//-----------------------------------------------
	void SetMove() {
		// isMove limits this to once per appearance; AndorSound goes up even when the boss sound
		// is skipped because of isNotSound or a player that isn't moving.
		if(!LinkEnemyScript.isOutOfScreen(transform.position, 0.35f+ActiveOffset) && !isMove){
			ActiveMoveTimer = 0f;
			anim.Play("Move00", -1, 0f);
			anim.speed = 1;
			SetActiveObj(true);
			isMove = true;
			if(LinkPlayer.isPlayerMove && !isNotSound){
				LinkXeviousScript.SetPlayBossSound();
			}
			
			LinkXeviousScript.AndorSound++;

		}
	}
}
