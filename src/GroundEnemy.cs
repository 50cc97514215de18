/*
 * Runs one ground enemy through a fixed cycle: it stays hidden, starts moving when it scrolls on
 * screen or when MapScript.SindoF passes MoveSindo, fires bullets through EnemyScript on a timed
 * random roll, and breaks when a bomb trigger touches it. Shared state lives in scripts on the
 * main camera. EnemyScript gives the bullet interval, the screen test and the crater offset,
 * XeviousScript holds Level and Score, and MapScript gives Sindo and SindoF. An optional SolObj
 * rises out of the ground through SetSol before that kind of enemy can shoot or be destroyed.
 * ResetEnemy, also called by Start, restores every flag and child object to the hidden starting
 * state.
 */
using UnityEngine;
using System.Collections;

public class GroundEnemy : MonoBehaviour
{
	public SphereCollider SphereCol;
		
	public GameObject MeshObj;
		
	public ParticleSystem EffObj;
	
	public GameObject CraterObj;
	
	/// <summary>
	/// Set as soon as a break starts. Until ResetEnemy clears it, later triggers and
	/// SetBreakTrigger cannot break the enemy or add score again.
	/// </summary>
	bool isOnce;
	
	EnemyScript LinkEnemyScript;
	
	public GameObject AttackMatObj;
	
	public Texture[] AttackTex;
		
	GameObject LinkPlayer;
		
	float Distance;
	
	/// <summary>
	/// True once this interval's shot roll has run. Update clears it only when Timer passes
	/// GroundEnemyBulletSpeed, so there is at most one roll per interval.
	/// </summary>
	bool isShot;
	
	public bool isShotbullet = true;
	
	bool isMove;
	
	public GameObject ShotPos;
	
	public LayerMask mask;
		
	Animator anim;
	
	public bool isAmin;
	
	public bool isAminAll;
	
	public int ScorePoint;
	
	XeviousScript LinkXeviousScript;
	
	MapScript LinkMapScript;
	
	public GameObject SolObj;
	
	public GameObject SolKageObj;
	
	public Texture[] SolKageTex;
	
	bool isSetSol;
	
	public GameObject SpecialFlag;
	
	bool ActivSpecialFlag;
	
	float Timer;
	
	/// <summary>
	/// Written by isGroundShot and SetRayPlayerPlane and read as the muzzle point (hit.point) by
	/// the shooting methods, so a raycast must run just before each shot.
	/// </summary>
	Ray ray;
	RaycastHit hit;
	
	/// <summary>
	/// When non-zero, this replaces XeviousScript.Level in the fire-chance roll.
	/// </summary>
	public int levelOffset;
	
	/// <summary>
	/// -1 means no Sindo gate for the animation. This value is only consulted when isAminAll is set
	/// and AnimSindoF is -1.
	/// </summary>
	public int AnimSindo = -1;
	
	public float AnimSindoF = -1f;
	
	float MeshObjTimer = 0;
	
	Vector3 OriSolpos = Vector3.zero;
	
	public bool isDaiba;
	
	/// <summary>
	/// Seconds after moving before an enemy without an Animator hides its mesh. The default is 18,
	/// and Start may raise it.
	/// </summary>
	float SetActivFalseTIme = 18;
	
	public bool SolTypeEnemy;
	
	public int SolTime;
	
	/// <summary>
	/// -1 selects the integer SolTime test. Any other value triggers the rise once SindoF reaches
	/// SolTimeF + SolTimeFOffset.
	/// </summary>
	public float SolTimeF = -1f;
	public float SolTimeFOffset;
	
	bool isSolEnemy;
	
	bool isSolEnemyShot;
	
	public float SolHight;
	
	public bool isMoveSindo;
	
	Vector3 OriCraterObjPos = Vector3.zero;
	
	public bool isBossMask;
	public LayerMask BossMask;
	
	public bool isHomingBullet;
	
	public bool isDanmaku;
	public float DanmakuTime;
	public int DanmakuBullet;
	/// <summary>
	/// True while SetShot is running its timed spread. It stops Update from starting another shot
	/// meanwhile.
	/// </summary>
	bool isDanmakuShot;
	/// <summary>
	/// isSolSindSet, isAniMove and isMoveSindoSet are latches. Each is cleared when Sindo reads 0
	/// and set again when its trigger fires, so each trigger can fire only after Sindo has passed
	/// through 0.
	/// </summary>
	bool isSolSindSet = true;
	
	bool isAniMove = true;
	bool isMoveSindoSet = true;
	
	public float MoveSindo = -1f;
	
	public bool isGrobdaS;
	
	public bool isKageMan;
	
	public bool isMotName;
	public string MotName = "TakaashiMot";
	
	public bool isNotActive;
	
	public bool isPosReset;
	
	public bool isSolLocal;
	
	void Start()
	{
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
		LinkMapScript = Camera.main.GetComponent<MapScript>();
		
		SphereCol = GetComponent<SphereCollider>();
		LinkPlayer = Camera.main.GetComponent<PlayerScript>().Player;
		LinkEnemyScript = Camera.main.GetComponent<EnemyScript>();
		
		if(GetComponent<Animator>())
		{
			// The animation is frozen here until Update decides to start it.
			anim = GetComponent<Animator>();
			anim.speed = 0;
		}

		if(SolObj != null)
		{
			OriSolpos = SolObj.transform.localPosition;
		}
		
		// Chooses the hide delay. A GrobdaScript with Score 1500 gets 24. Any other GrobdaScript
		// keeps 18, even when SolObj is set. Otherwise SolObj or the name "DerotaAir" gives 22,
		// and everything else keeps 18.
		if(GetComponent<GrobdaScript>())
		{
			if(GetComponent<GrobdaScript>().Score == 1500)
			{
			SetActivFalseTIme = 24;
			}
		}
		else if(SolObj != null)
		{
			SetActivFalseTIme = 22;
		}
		
		else if(name == "DerotaAir")
		{
			SetActivFalseTIme = 22;
		}
		
		if(CraterObj != null)
		{
			// Remembered so ResetEnemy can undo the height offset that SetBreak adds.
			OriCraterObjPos = CraterObj.transform.localPosition;
		}
		
		ResetEnemy();
	}

	// Update is called once per frame
	void Update()
	{
		if(!isMove)
		{
			if(!isNotActive)
			{
				// isNotActive keeps the enemy hidden until something else changes isMove.
				SetMove();
			}
		}
		else if(!GetComponent<Animator>())
		{
			if(MeshObj != null)
			{
				if(MeshObj.activeSelf)
				{
					if(!isDaiba)
					{
					// Runs only for enemies without an Animator and not marked isDaiba. The mesh
					// hides once the timer exceeds SetActivFalseTIme.
					MeshObjTimer += Time.deltaTime;
			
					if(MeshObjTimer > SetActivFalseTIme)
					{
					MeshObj.SetActive(false);
					}
					}
				}
			}
			
		}
		
		if(isShotbullet)
		{
			Timer += Time.deltaTime;
			
			if(Timer > LinkEnemyScript.GroundEnemyBulletSpeed)
			{
				Timer = 0;
				isShot = false;
			}
			
			// MeshObj is read here, so it must be assigned whenever isShotbullet is true.
			if(!isShot && MeshObj.activeSelf && !isDanmakuShot)
			{
				// Set before the roll, so a failed roll still uses up this interval.
				isShot = true;
				
				int Level = LinkXeviousScript.Level;
			
				if(levelOffset != 0)
				{
					Level = levelOffset;
				}
			
				// The integer Random.Range excludes its max, so "< 2" means the roll returned 1.
				// Level 4 draws from 1 to 3, giving a 1 in 3 chance, while Level 2 always fires.
				// isGroundShot runs only after the roll passes, and it also sets hit for the shot.
				if(Level != 0
					&& Random.Range(1,Level) < 2 && isGroundShot() )
				{
					// With an attack material the shot is delayed by SetShot's texture animation;
					// otherwise it fires at once. SolTypeEnemy objects fire only after SetSol has
					// finished raising them.
					if(AttackMatObj != null)
					{
						if(SolTypeEnemy)
						{
							if(isSolEnemyShot)
							{
								StartCoroutine( SetShot() );
							}
							
						}
						else
						{
						StartCoroutine( SetShot() );
						}
					
					}
					else
					{
						if(SolTypeEnemy)
						{
							if(isSolEnemyShot)
							{
								ShotEnemyBullet();
							}
							
						}
						else
						{
							ShotEnemyBullet();
						}
					}
				}
			}
		}
		
		// Picks one of three start conditions. Without isAminAll the animation starts when on
		// screen. With AnimSindoF and AnimSindo both at -1 it starts immediately. Otherwise it
		// starts when Sindo equals AnimSindo, or SindoF exceeds AnimSindoF, after Sindo has been
		// 0.
		if(GetComponent<Animator>() && !isAmin)
		{
			if(!isAminAll)
			{
				if(!LinkEnemyScript.isOutOfScreen(transform.position,0.1f))
				{
				isAmin = true;
				anim.speed = 1;
				}
			}
			else if(AnimSindoF == -1)
			{
				if(AnimSindo == -1)
				{
				isAmin = true;
				anim.speed = 1;
				}
				else
				{
					if(LinkMapScript.Sindo == 0 && isAniMove)
					{
						isAniMove = false;
					}
					
					if(LinkMapScript.Sindo == AnimSindo && !isAniMove)
					{
						isAniMove = true;
					isAmin = true;
					anim.speed = 1;
					}
				}
			}
			else
			{
				if(LinkMapScript.Sindo == 0f && isAniMove)
				{
					isAniMove = false;
				}
				
				if(LinkMapScript.SindoF > AnimSindoF && !isAniMove)
				{
				
					isAniMove = true;
					
					isAmin = true;
					anim.speed = 1;
				}
			}
		}
		
		// Starts the rise for SolTypeEnemy objects, using the same Sindo latch. isSetSol makes
		// this happen once per reset.
		if(SolTypeEnemy && !isSetSol)
		{
			if(LinkMapScript.Sindo == 0f && isSolSindSet)
			{
				isSolSindSet = false;
			}
			
			if(SolTimeF == -1)
			{
				if(LinkMapScript.Sindo == SolTime && !isSolSindSet)
				{
					StartCoroutine(SetSol());
					isSetSol = true;
					isSolEnemy = true;
					isSolSindSet = true;
				}
			}
			else if(LinkMapScript.SindoF >= SolTimeF + SolTimeFOffset && !isSolSindSet)
			{
					StartCoroutine(SetSol());
					isSetSol = true;
					isSolEnemy = true;
					isSolSindSet = true;
			}
		}
		
	}
	
	void SetMove()
	{
		if(isMoveSindo)
		{
			// This path reads MeshObj without a null check, so MeshObj must be assigned when
			// isMoveSindo is set.
			if(LinkMapScript.Sindo == 0f && isMoveSindoSet)
			{
				isMoveSindoSet = false;
			}
			
			if(LinkMapScript.SindoF >= MoveSindo && !isMoveSindoSet)
			{
				isMoveSindoSet = true;
				
				MeshObj.SetActive(true);
				isMove = true;
				if(SphereCol != null)
				{
					SphereCol.enabled = true;
				}
			}
		}
		else if(!LinkEnemyScript.isOutOfScreen(transform.position,0.1f) && !isMove)
		{
			if(MeshObj != null)
			{
			MeshObj.SetActive(true);
				
				if(SphereCol != null)
				{
			SphereCol.enabled = true;
				}
			}
			
			isMove = true;
			
			if(SpecialFlag != null)
			{
				Vector3 Pos = transform.position;
				// SpecialFlag carriers appear at a random x between -6 and 3.
				Pos.x = Random.Range(-6f,3f);
				transform.position = Pos;
				if(SphereCol != null)
				{
					SphereCol.enabled = true;
				}
			}
		}
	}
	
	IEnumerator SetShot()
	{
		// Five steps share one bullet interval: two texture steps before firing and three after.
		// For example, an interval of 2 gives 0.4 s per step. AttackTex needs at least four
		// entries.
		float WaitTime = LinkEnemyScript.GroundEnemyBulletSpeed / 5;
		Material m = AttackMatObj.renderer.material;
		m.mainTexture = AttackTex[1];
		yield return new WaitForSeconds(WaitTime);
		m.mainTexture = AttackTex[2];
		yield return new WaitForSeconds(WaitTime);
		m.mainTexture = AttackTex[3];
		
		if(isDanmaku)
		{
			isDanmakuShot = true;
			// The player position is captured once, so every bullet of the spread aims at where
			// the player was when it began.
			Vector3 Pos = LinkPlayer.transform.position;
			
			// DanmakuTime is split evenly, so 5 bullets over 1 s are 0.2 s apart. Each bullet
			// rechecks the mesh and isGroundShot, and a count of 0 fires nothing.
			for(int i = 0;i < DanmakuBullet;i++)
			{
				if(MeshObj.activeSelf && isGroundShot() )
				{
					SetRayPlayerPlane();
					ShotEnemyDanmaku(Pos);
				}
				
				yield return new WaitForSeconds(DanmakuTime / DanmakuBullet);
			}
		}
		else
		{
		SetRayPlayerPlane();
		ShotEnemyBullet();
		}
		
		yield return new WaitForSeconds(WaitTime);
		m.mainTexture = AttackTex[2];
		yield return new WaitForSeconds(WaitTime);
		m.mainTexture = AttackTex[1];
		yield return new WaitForSeconds(WaitTime);
		m.mainTexture = AttackTex[0];
		
		isDanmakuShot = false;
	}
	
	void SetRayPlayerPlane()
	{
		// Projects ShotPos to the screen and casts the camera ray through that pixel onto the mask
		// layer. The hit becomes the muzzle point on that plane.
		ray = Camera.main.ScreenPointToRay( Camera.main.WorldToScreenPoint(ShotPos.transform.position) );
		Physics.Raycast(ray, out hit,100f,mask);
	}
	
	/// <summary>
	/// Fires from the muzzle along the direction from the muzzle to pos, rotated by r degrees
	/// around Y. With r = 0 the shot aims straight at pos.
	/// </summary>
	public void SetShotRot(float r,Vector3 pos)
	{
		if(MeshObj.activeSelf && isGroundShot() )
				{
					SetRayPlayerPlane();
					
					Vector3 p = Quaternion.Euler( 0, r, 0) * (pos - hit.point);
					
		LinkEnemyScript.ShotEnemyBullet(hit.point,hit.point + p,1.5f,0,false,0.8f);
				}
	}
	
	void ShotEnemyDanmaku(Vector3 pos)
	{
			LinkEnemyScript.ShotEnemyBullet(hit.point,pos,1.5f,0,false,0.8f);
	}
	
	void ShotEnemyBullet()
	{
		if(isHomingBullet)
		{
			Vector3 Pos = Vector3.right;
			Vector3 Target = Vector3.zero;
			
			float R = 120;
			
	// RandR runs from 0 to 4. Values 1, 2 and 3 give -120, 60 and -60, while 0 and 4 keep 120, so
	// 120 is chosen 2 times in 5.
	int RandR = Random.Range(0,5);
	
	if(RandR == 1)
	{
	R = -120;
	}
	
	if(RandR == 2)
	{
	R = 60;
	}
	
	if(RandR == 3)
	{
	R = -60;
	}
			
			Pos = LinkPlayer.transform.position;

			// The enemy-to-player direction is turned by R around Y and added to the muzzle point
			// to form the target.
			Target = Quaternion.Euler( 0, R, 0) * (Pos - transform.position);


		LinkEnemyScript.ShotEnemyBullet(hit.point,hit.point + Target,1.5f,1,true,1f);
		}
		else
		{
			// A plain shot aims directly at the player's current position.
			LinkEnemyScript.ShotEnemyBullet(hit.point,LinkPlayer.transform.position ,1f,0,false,0.8f);
		}
	}
	
	bool isGroundShot()
	{
		// Returns true only when the ray hits the mask layer more than 4 units from the player and
		// the enemy passes the screen test with a -0.05 margin. When isBossMask is set, any
		// BossMask hit vetoes the shot.
		bool Flag = false;
		
		ray = Camera.main.ScreenPointToRay( Camera.main.WorldToScreenPoint(ShotPos.transform.position) );
		
		if(Physics.Raycast(ray, out hit,100f,mask))
		{
			float Distance = Vector3.Distance(LinkPlayer.transform.position,hit.point);
			
			if(Distance > 4)
			{
			if(!LinkEnemyScript.isOutOfScreen(transform.position,-0.05f))
				{
					Flag = true;
				}
			}
		}
		
		if(isBossMask)
		{
		RaycastHit BossHit;
		if(Physics.Raycast(ray, out BossHit,100f,BossMask))
		{
			Flag = false;
		}
		}
		return Flag;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!isOnce)
		{

// Only objects named "PlayerBom" or "Bom" have any effect.
if(other.name == "PlayerBom" || other.name == "Bom")
{
	
	
	// The first hit reveals SpecialFlag on the ground point under the enemy and resets it. It does
	// not set isOnce or add score.
	if(SpecialFlag != null)
	{
		if(ActivSpecialFlag)
		{
		}
		else
		{
		ActivSpecialFlag = true;
		SpecialFlag.SetActive(true);
		SpecialFlag.GetComponent<AirEnemyScript>().ResetEnemy();
		
	// These locals hide the ray and hit fields, so the shooting state is left untouched.
	Ray ray;
	RaycastHit hit;
	Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
	ray = Camera.main.ScreenPointToRay( pos );
		
	if(Physics.Raycast(ray, out hit,100f,mask))
	{
		SpecialFlag.transform.position = hit.point;
	}
		}
	}
	else if(SolObj != null)
	{
		// The first hit on a non-SolType enemy only starts the rise. Hits are ignored while SolObj
		// is still below y 0 and isSolEnemy is unset; otherwise the enemy breaks and scores.
		if(!isSetSol && !SolTypeEnemy)
		{
			StartCoroutine(SetSol());
			isSetSol = true;
		}
		else if(SolObj.transform.position.y < 0 && !isSolEnemy)
		{
		}
		else
		{
		StartCoroutine(SetBreak());
		isOnce = true;
		
		LinkXeviousScript.Score += ScorePoint;
		}
	}
	else
	{
		// With no SpecialFlag or SolObj the enemy breaks at once. Companion scripts are flagged,
		// and a GrobdaScript's Score replaces ScorePoint.
		StartCoroutine(SetBreak());
		isOnce = true;
		if(GetComponent<BozaLogramScript>())
		{
			GetComponent<BozaLogramScript>().isBreak = true;
		}
	
		if(GetComponent<GrobdaScript>())
		{
			GetComponent<GrobdaScript>().isBreak = true;
		}
		
		if(GetComponent<SolbaraScript>())
		{
			GetComponent<SolbaraScript>().isBreak = true;
		}
		
		if(GetComponent<ExplosionEnemyScript>())
		{
			GetComponent<ExplosionEnemyScript>().isBreak = true;
		}
		
		if(GetComponent<GrobdaScript>())
		{
			LinkXeviousScript.Score += GetComponent<GrobdaScript>().Score;
		}
		else
		{
		LinkXeviousScript.Score += ScorePoint;
		}
	}
}
}
	}
	
	IEnumerator SetSol()
	{
		float Offset = 0f;
		
		if(isSolLocal)
		{
			// With isSolLocal the whole height scale is shifted by the enemy's own y minus 0.1.
			Offset = transform.position.y - 0.1f;
		}
		
		// Raises SolObj at 2 units per second, one step per frame, until it reaches SolHight +
		// Offset.
		while(SolObj.transform.position.y < SolHight + Offset)
		{
			Vector3 Pos = SolObj.transform.position;
			
			Pos.y += Time.deltaTime * 2;
			
			SolObj.transform.position = Pos;
			
			SolKageObj.SetActive(true);
			
		SolKageObj.renderer.material.mainTexture = SolKageTex[0];
		
		// The last threshold passed wins, in 0.1 steps from -1.9 up to 0, which needs 20
		// SolKageTex entries. For example, y = -1.25 passes -1.3 but not -1.2, so entry 6 is
		// shown.
		if(SolObj.transform.position.y > -1.9f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[0];
		}
		
		if(SolObj.transform.position.y > -1.8f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[1];
		}
		
		if(SolObj.transform.position.y > -1.7f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[2];
		}
		
		
		if(SolObj.transform.position.y > -1.6f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[3];
		}
		
		if(SolObj.transform.position.y > -1.5f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[4];
		}
		
		if(SolObj.transform.position.y > -1.4f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[5];
		}
		
		if(SolObj.transform.position.y > -1.3f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[6];
		}
		
		if(SolObj.transform.position.y > -1.2f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[7];
		}
		
		if(SolObj.transform.position.y > -1.1f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[8];
		}
		
		if(SolObj.transform.position.y > -1f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[9];
		}
		
		if(SolObj.transform.position.y > -0.9f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[10];
		}
		
		if(SolObj.transform.position.y > -0.8f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[11];
		}
		
		if(SolObj.transform.position.y > -0.7f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[12];
		}
		
		if(SolObj.transform.position.y > -0.6f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[13];
		}
		
		if(SolObj.transform.position.y > -0.5f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[14];
		}
		
		if(SolObj.transform.position.y > -0.4f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[15];
		}
		
		if(SolObj.transform.position.y > -0.3f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[16];
		}
		
		if(SolObj.transform.position.y > -0.2f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[17];
		}
		
		if(SolObj.transform.position.y > -0.1f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[18];
		}
		
		if(SolObj.transform.position.y >= 0f + Offset)
		{
			SolKageObj.renderer.material.mainTexture = SolKageTex[19];
		}
			
			yield return 0;
		}
		
		// Allows a SolTypeEnemy to shoot. A non-SolType rise grants 2000 score.
		isSolEnemyShot = true;
		
		if(!SolTypeEnemy)
		{
		LinkXeviousScript.Score += 2000;
		}
	}
	
	/// <summary>
	/// Breaks the enemy from outside without adding score. It is ignored once isOnce is set.
	/// </summary>
	public void SetBreakTrigger()
	{
		if(!isOnce)
		{
			StartCoroutine(SetBreak());
			isOnce = true;
			
			if(GetComponent<BozaLogramScript>())
			{
			GetComponent<BozaLogramScript>().isBreak = true;
			}
		}
	}
	
	IEnumerator SetBreak()
	{
		// The short delay lets the hit register before the mesh disappears.
		yield return new WaitForSeconds(0.05f);
		LinkXeviousScript.SetPlayGroundEnemyBreakSound();
		
		MeshObj.SetActive(false);
		
		if(CraterObj != null)
		{
			CraterObj.SetActive(true);
			Vector3 Pos = CraterObj.transform.position;
			
			// Raises the crater by the shared EnemyScript.CraterOffSetY. The offset grows by 0.01
			// per break and wraps to 0 once past 0.05, so craters close together get slightly
			// different heights.
			Pos.y += LinkEnemyScript.CraterOffSetY;
			
			CraterObj.transform.position = Pos;
			
			LinkEnemyScript.CraterOffSetY += 0.01f;
			
			if(LinkEnemyScript.CraterOffSetY > 0.05f)
			{
				LinkEnemyScript.CraterOffSetY = 0;
			}
		}
		
		if(SphereCol != null)
		{
			SphereCol.enabled = false;
		}
		// EffObj must be assigned, because it is played without a check.
		EffObj.Play();
		
		if(GetComponent<Animator>())
		{
			anim.speed = 0;
		}
	}
	
	public void ResetEnemy()
	{
		if(MeshObj != null)
		{
		MeshObj.SetActive(false);
		}
		
		MeshObjTimer = 0;
		
		isOnce = false;
		isShot = false;
		isMove = false;
		isAmin = false;
		isAniMove = true;
		isMoveSindoSet = true;
		isSolSindSet = true;
		
		if(SphereCol != null)
		{
		SphereCol.enabled = false;
		}
		
		if(CraterObj != null)
		{
		CraterObj.SetActive(false);
		}
		
		// Rewinds to a clip chosen by flag priority: isDanmaku, then isKageMan, then isGrobdaS,
		// then isMotName, and otherwise the default clip.
		if(GetComponent<Animator>() && anim != null)
		{
			anim.speed = 0;
			if(isDanmaku)
			{
			anim.Play("Danmove",-1,0f);
			}
			else if(isKageMan)
			{
			anim.Play("ZZMan",-1,0f);
			}
			else if(isGrobdaS)
			{
			anim.Play("GrobdaS",-1,0f);
			}
			
			else if(isMotName)
			{
			anim.Play(MotName,-1,0f);
			}
			else
			{
			anim.Play("Domogram",-1,0f);
			}
		}
		
		if(GetComponent<SolbaraScript>())
		{
			GetComponent<SolbaraScript>().SetReset();
		}
		
		if(GetComponent<GrobdaScript>())
		{
			GetComponent<GrobdaScript>().SetReset();
		}
		
		if(GetComponent<ExplosionEnemyScript>())
		{
		GetComponent<ExplosionEnemyScript>().SetReset();
		}
		
		if(GetComponent<BozaLogramScript>())
		{
		GetComponent<BozaLogramScript>().isBreak = false;
		}
		
		if(SolObj != null)
		{
		SolObj.transform.localPosition = OriSolpos;
		SolKageObj.SetActive(false);
		}
		
		if(AttackMatObj != null)
		{
		AttackMatObj.renderer.material.mainTexture = AttackTex[0];
		}
		
		// Timer and isShotbullet are not reset here, so the shot timer carries over.
		isSetSol = false;
		
		isSolEnemy = false;
		isSolEnemyShot = false;
		
		ActivSpecialFlag = false;
		
		if(SpecialFlag != null)
		{
		SpecialFlag.SetActive(false);
		}
		
		if(CraterObj != null)
		{
			CraterObj.transform.localPosition = OriCraterObjPos;
		}
		
		if(isPosReset)
		{
			// isPosReset returns the enemy to its parent's origin.
			transform.localPosition = Vector3.zero;
		}
	}
}
