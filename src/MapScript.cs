/*
 * Scrolls the map and brings stages in as MapPos advances. During play Update adds PlayerSpeed *
 * deltaTime to MapPos and compares it with 102.4 * (Stage + 1) plus 1.6 for each MoriAndor piece
 * placed so far. While the current stage's isAndoreGenesis flag is set, each crossing places
 * another pooled piece, which moves the threshold on; otherwise Stage advances. A Stage change
 * places the next MapObj, enables that stage's enemy sets, schedules resets for the previous
 * stage's sets, and refreshes the stage and level text. SetStart and SetResetEnemy return
 * everything to its pre-game state.
 */
using UnityEngine;
using System.Collections;

public class MapScript : MonoBehaviour {
	public Material MoriMat;
	private PlayerScript LinkPlayerScript;
	private XeviousScript LinkXeviousScript;
	public GameObject[] MapObj;
	public GameObject[] GroundEnemySet;
	public GameObject[] AirEnemySet;
	public GameObject[] AndorGenesisObj;
	private int Stage;
	private int OldStage = -1;
	private int StageNum;
	public float[] StageOffset;
	public UnityEngine.UI.Text StageText;
	public UnityEngine.UI.Text LevelText;
	public UnityEngine.UI.Text SindoText;
	public int CurrentStage;
	public float MapPos;
	public float SindoF;
	public int Sindo;
	private int OldSindo = -1;
	public Material[] MoriAndorMat;
	public GameObject MoriAndorPrefab;
	public GameObject MoriAndorRoot;
	private GameObject[] MoriAndorObj;
	private int MoriAndorCounter;
	private int MoriAndorObjNum;
	private int MoriAndorMatNum;
	public bool[] isAndoreGenesis;
	private bool[] isAndoreGenesisori;
	public bool[] isStageSyokika;
	public bool[] isGroundSyokika;
	public GameObject PowSheoniteObj;
	public int PowSheoniteStock;
	public bool isLoopStage;
	public Camera[] CameraObj;
	public UnityEngine.UI.Text CamSizeText;

	void Start () {
		LinkPlayerScript = Camera.main.GetComponent<PlayerScript>();
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript> ();
		// With only one map object assigned, a copy is made so that two segments can alternate.
		if (MapObj [1] == null) {
			MapObj [1] = Instantiate (MapObj [0]) as GameObject;
			MapObj [1].transform.SetParent (MapObj [0].transform.root.transform);
		}

		// SetMoriAndor has to run first because it builds the snapshot of isAndoreGenesis that
		// SetStart copies back.
		SetMoriAndor ();
		SetStart ();
	}
	
	void Update () {
		if (LinkPlayerScript.isGamestart) {
			if (LinkPlayerScript.isMapMove) {
				float speed = LinkPlayerScript.PlayerSpeed;
				MapPos += Time.deltaTime * speed;
				MapSindo ();
			} else {
				// While the map is stopped, and before a game, only the texture offset scrolls.
				SetLoopMori ();
			}

			// SetCurrentStage can leave CurrentStage at -1, which is out of range for
			// isAndoreGenesis below.
			if (CurrentStage < 0)
				CurrentStage = 0;
			if (isAndoreGenesis[CurrentStage]) {
				// Example: with Stage 0 and no pieces placed, the threshold is 102.4; after one
				// piece it is 104.0. Pieces keep appearing every 1.6 units, and Stage cannot
				// advance until SetBreakAndor clears the flag.
				if (MapPos >= 102.4f * (Stage + 1) + MoriAndorCounter * 1.6f) {
					MoriAndorObj [MoriAndorObjNum].SetActive (true);
					float offs = 102.4f * (Stage + 1) + MoriAndorCounter * 1.6f;
					Vector3 offsVec = new Vector3 (0.0f, 0.0f, offs);
					MoriAndorObj [MoriAndorObjNum].transform.position = offsVec;
					MoriAndorObj [MoriAndorObjNum].transform.FindChild ("MoriAndor").gameObject.renderer.material = MoriAndorMat [MoriAndorMatNum];
					MoriAndorCounter++;
					MoriAndorObjNum++;
					// The 16 pooled pieces are reused in a ring, and materials cycle on their own
					// counter.
					if (MoriAndorObjNum >= MoriAndorObj.Length)
						MoriAndorObjNum = 0;
					MoriAndorMatNum++;
					if (MoriAndorMatNum >= MoriAndorMat.Length)
						MoriAndorMatNum = 0;
				}
			} else {
				if (MapPos >= 102.4f * (Stage + 1) + MoriAndorCounter * 1.6f) {
					Stage++;
				}
			}

			// After SetStart, OldStage -1 differs from Stage 0. The first update in play therefore
			// places the first segment and moves CurrentStage from 0 to 1, or from a-1 to a after
			// SetCurrentStage(a).
			if (Stage != OldStage) {
				CurrentStage++;
				// Past the last StageOffset entry the run loops back to stage 7, counts the loop
				// for saving and restores the isAndoreGenesis flags from the snapshot.
				if(CurrentStage > StageOffset.Length) {
					CurrentStage = 7;
					isLoopStage = true;
					LinkXeviousScript.LoopDataForSave++;
					for(int i = 0;i< isAndoreGenesis.Length;i++) {
						isAndoreGenesis[i] = isAndoreGenesisori[i];
					}
				}
				MapObj [StageNum].SetActive (true);
				// The segment starts at the threshold just crossed; for example, Stage 1 with no
				// pieces gives z 102.4. Its x comes from StageOffset for this stage.
				float offs = 102.4f * Stage + MoriAndorCounter * 1.6f;
				Vector3 offsVec = new Vector3 (StageOffset[CurrentStage-1], 0.0f, offs);
				
				MapObj [StageNum].transform.position = offsVec;

				// Only stages with an entry in GroundEnemySet get enemies, and AirEnemySet and
				// AndorGenesisObj are indexed the same way. The isStageSyokika and isGroundSyokika
				// flags mark the sets that later need a reset.
				if (GroundEnemySet.Length >= CurrentStage) {
					isStageSyokika [CurrentStage - 1] = true;
					AirEnemySet [CurrentStage - 1].SetActive (true);
					AirEnemySet [CurrentStage - 1].transform.position = new Vector3 (0.0f, 0.0f, offs);
					if (AndorGenesisObj [CurrentStage - 1] != null) {
						AndorGenesisObj [CurrentStage - 1].SetActive (true);
						AndorGenesisObj [CurrentStage - 1].transform.position = new Vector3 (0.0f, 0.0f, offs);
					}
					GroundEnemySet [CurrentStage - 1].SetActive (true);
					GroundEnemySet [CurrentStage - 1].transform.position = offsVec;
					isGroundSyokika [CurrentStage - 1] = true;
				}

				SetActiveFalseEnemy();

				OldStage = Stage;
				// StageNum alternates over MapObj, so each new stage reuses the segment placed two
				// stages earlier.
				StageNum++;
				if (StageNum >= MapObj.Length)
					StageNum = 0;
				StageText.text = "STAGE " + CurrentStage.ToString ();
				// Example: CurrentLevel 1 gives base 7, so stage 2 gets Level 7 + 1 - 2 = 6. The
				// result is never lower than 3.
				int level = 10;
				if(LinkXeviousScript.CurrentLevel == 1) {
					level = 7;
				} else if (LinkXeviousScript.CurrentLevel == 2) {
					level = 3;
				}
				LinkXeviousScript.Level = level +1 - CurrentStage;
				if(LinkXeviousScript.Level < 3)
					LinkXeviousScript.Level = 3;
				LevelText.text = LinkXeviousScript.Level.ToString();
			}
		} else {
			SetLoopMori ();
		}
	}

	/// <summary>
	/// From stage 2 on, the previous stage's sets (index CurrentStage - 2) are reset later: air
	/// after 10 seconds, and ground after 15 seconds plus the AndorGenesis offset. The callbacks
	/// read CurrentStage when they run, not when they are scheduled.
	/// </summary>
	private void SetActiveFalseEnemy()
	{
		if (CurrentStage - 2 > -1) {
			float andorActiveFalse = 0;
			if (AndorGenesisObj [CurrentStage - 2] != null) {
				andorActiveFalse = AndorGenesisObj [CurrentStage - 2].transform.FindChild ("AndorGenesisObj/AndorGenesisSet").gameObject.GetComponent<AndorGenesis> ().MapScriptActiveFalseOffset;
			}
			Invoke ("ActiveFalseEnemy", 15 + andorActiveFalse);
			Invoke ("ActiveFalseAirEnemy", 10);
		}
	}
	private void ActiveFalseAirEnemy()
	{
		if (CurrentStage - 2 >= 0 && CurrentStage - 2 < AirEnemySet.Length) {
			if (AirEnemySet [CurrentStage - 2] != null && isStageSyokika [CurrentStage - 2]) {
				SetResetAirEnemy (CurrentStage - 2);
			}
			// In a looped run this also resets the last air set, unless CurrentStage equals
			// StageOffset.Length.
			if (isLoopStage && CurrentStage != StageOffset.Length) {
				if (AirEnemySet [AirEnemySet.Length - 1] != null) {
					SetResetAirEnemy (AirEnemySet.Length - 1);
				}
			}
		}
	}
	private void ActiveFalseEnemy()
	{
		if (CurrentStage - 2 >= 0 && CurrentStage - 2 < GroundEnemySet.Length) {
			if (AndorGenesisObj [CurrentStage - 2] != null && isGroundSyokika [CurrentStage - 2]) {
				SetResetAndorGenesis(CurrentStage - 2);
			}
			if (GroundEnemySet [CurrentStage - 2] != null && isGroundSyokika [CurrentStage - 2]) {
				SetResetGroundEnemy (CurrentStage - 2);
			}
			// isLoopStage is cleared here in the ground callback, so the air callback only sees
			// the loop if it runs first. In a loop the last ground and AndorGenesis sets are also
			// reset, unless CurrentStage equals StageOffset.Length.
			if(isLoopStage) {
				if(CurrentStage != StageOffset.Length) {
					if(AndorGenesisObj[GroundEnemySet.Length-1] != null) {
						SetResetAndorGenesis(GroundEnemySet.Length -1);
					}
					if(GroundEnemySet[GroundEnemySet.Length-1] != null) {
						SetResetGroundEnemy (GroundEnemySet.Length-1);
					}
					isLoopStage = false;
				} else {
					isLoopStage = false;
				}
			}
		}
	}
	private void SetResetAirEnemy(int StageNum)
	{
		// Each child is reset either directly or through the named child holding its
		// AirEnemyScript; then the set is deactivated and unflagged.
		foreach (Transform child in AirEnemySet[StageNum].transform) {
			if(child.gameObject.GetComponent<AirEnemyScript>() != null) {
				child.gameObject.GetComponent<AirEnemyScript>().ResetEnemy();
			} else if(child.name == "ZoshiMot") {
				child.FindChild("ZoshiMotion").gameObject.GetComponent<AirEnemyScript>().ResetEnemy();
			} else if(child.name == "MegaBacura") {
				child.FindChild("bacura").gameObject.GetComponent<AirEnemyScript>().ResetEnemy();
			}
			AirEnemySet[StageNum].SetActive (false);
			isStageSyokika [StageNum] = false;
		}
	}

	private void SetResetGroundEnemy(int StageNum)
	{
		// Searches two levels: a child with GroundEnemy is reset directly, otherwise its own
		// children are checked for a GroundEnemy or an AndorGenesisObj to reset.
		foreach (Transform child in GroundEnemySet[StageNum].transform) {
			if(child.gameObject.GetComponent<GroundEnemy>() != null) {
				child.gameObject.GetComponent<GroundEnemy>().ResetEnemy();
			} else {
				foreach(Transform gchild in child.gameObject.transform) {
					if(gchild.gameObject.GetComponent<GroundEnemy>() != null) {
						gchild.gameObject.GetComponent<GroundEnemy>().ResetEnemy();
					} else if(gchild.name == "AndorGenesisObj") {
						gchild.FindChild("AndorGenesisSet").gameObject.GetComponent<AndorGenesis>().SetReset();
					}
				}
			}
		}
		GroundEnemySet[StageNum].SetActive (false);
		isGroundSyokika [StageNum] = false;
	}
	private void SetResetAndorGenesis(int StageNum)
	{
			AndorGenesisObj [StageNum].transform.FindChild ("AndorGenesisObj/AndorGenesisSet").gameObject.GetComponent<AndorGenesis> ().SetReset ();
			AndorGenesisObj [StageNum].SetActive (false);
	}

	private void MapSindo()
	{
		// Gives progress through the current segment in percent, measured from the same start as
		// the stage threshold. Example: Stage 1, no pieces and MapPos 153.6 give (153.6 - 102.4) /
		// 102.4 * 100 = 50.
		SindoF = (MapPos - 102.4f * Stage - MoriAndorCounter * 1.6f) /102.4f * 100;
		Sindo = (int)SindoF;
		// The text is only rewritten when the whole percent changes, and it never shows 100 or
		// more.
		if (Sindo != OldSindo && Sindo < 100) {
			SindoText.text = Sindo.ToString () + "%";
			OldSindo = Sindo;
		}
	}

    /// <summary>
    /// Resets the map, restores the isAndoreGenesis flags and hides the second map object; the next
    /// Stage check in play then places the first segment.
    /// </summary>
    public void SetStart()
    {
        Stage = 0;
		OldStage = -1;
		StageNum = 0;
        CurrentStage = 0;
		StageText.text = "STAGE 0";
		MoriMat.mainTextureOffset = Vector2.zero;
		MapPos = 0;
		MoriAndorCounter = 0;
		MoriAndorObjNum = 0;
		MoriAndorMatNum = 0;
		for(int i = 0;i< isAndoreGenesis.Length;i++) {
			isAndoreGenesis[i] = isAndoreGenesisori[i];
		}
		MapObj [1].SetActive(false);
		SetCameraSize ();
    }
	private void SetCameraSize()
	{
		// Raises orthographicSize on every camera in CameraObj in 0.1 steps from 5. It stops once
		// Camera.main's viewport x range from -1 to 1 spans at least 18 world units, so
		// Camera.main's width has to grow with these sizes.
		if (CameraObj [0] != null) {
			float size = 0;
			float SizeFloat = 5;
			while(size < 18f) {
				SizeFloat += 0.1f;
				for (int i = 0; i < CameraObj.Length; i++) {
					CameraObj [i].orthographicSize = SizeFloat;
				}
				Vector3 Right = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1, 0));
				Vector3 Left = Camera.main.ViewportToWorldPoint (new Vector3 (- 1, 1, 0));
				size = Right.x - Left.x;
			}
			if (CamSizeText != null)
				CamSizeText.text = SizeFloat.ToString();
		}

	}
	private void SetAirEnemyScreenPos()
	{
		Vector3 Right = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1, 0));
		Vector3 Left = Camera.main.ViewportToWorldPoint (new Vector3 (- 1, 1, 0));
		float size = 1 +  (Right.x - Left.x - 18.13753f) * 0.15f;
		if (size < 1.1f && size > 0.9f) return;
		for (int i = 0; i < AirEnemySet.Length; i++) {
			foreach (Transform child in AirEnemySet[i].transform) {
				Vector3 pos = child.position;
				pos.x *= size;
				child.position = pos;
			}
		}
	}

	private void SetMoriAndor()
	{
		// Builds a fixed pool of 16 hidden pieces and copies the isAndoreGenesis values, which
		// SetStart and the stage loop later restore.
		MoriAndorObj = new GameObject[16];
		for (int i = 0; i < MoriAndorObj.Length; i++) {
			MoriAndorObj [i] = Instantiate (MoriAndorPrefab) as GameObject;
			MoriAndorObj [i].transform.SetParent (MoriAndorRoot.transform);
			MoriAndorObj [i].SetActive (false);
		}
		isAndoreGenesisori = new bool[isAndoreGenesis.Length];
		for (int i = 0; i < isAndoreGenesis.Length; i++) {
			isAndoreGenesisori [i] = isAndoreGenesis [i];
		}
	}
	public void SetBreakAndor(bool b)
	{
		// Clearing the flag for the current stage lets the MapPos threshold advance Stage again
		// instead of placing pieces.
		isAndoreGenesis [CurrentStage] = b;
	}

	private void SetLoopMori()
	{
		float speed = 0.08f;
		Vector2 offs = MoriMat.mainTextureOffset;
		offs.y += Time.deltaTime * speed;
		// Keeps the offset in [0, 1); at 0.08 per second it wraps every 12.5 seconds.
		if (offs.y >= 1) offs.y--;
		MoriMat.mainTextureOffset = offs;
	}

	public void SetCurrentStage(int a)
	{
		if (LinkPlayerScript.isGamestart) return;
		// Ignored during play. The value is stored one lower because the first Stage change in
		// Update increments it.
		CurrentStage = a - 1;
		Camera.main.GetComponent<XeviousScript> ().PushStartButton ();
	}
	private void SetActiveEnemy(bool b)
	{
		for (int i = 0; i < GroundEnemySet.Length; i++) {
			GroundEnemySet[i].SetActive (b);
			AirEnemySet[i].SetActive (b);
		}
	}
	IEnumerator CoSetActiveEnemy()
	{
		yield return 0;
		SetActiveEnemy (false);
	}

    public void SetResetEnemy()
    {
        // AirEnemySet and AndorGenesisObj are indexed with GroundEnemySet's indexes, so they need
        // at least as many entries. Only active sets have their members reset, but every set is
        // deactivated.
        for (int i = 0; i < GroundEnemySet.Length; i++)
        {
            if (GroundEnemySet[i].activeSelf)
            {
                foreach (Transform child in GroundEnemySet[i].transform)
                {
                    if (child.gameObject.GetComponent<GroundEnemy>() != null)
                    {
                        child.gameObject.GetComponent<GroundEnemy>().ResetEnemy();
                    }
                    else
                    {
                        foreach (Transform gchild in child.gameObject.transform)
                        {
                            if (gchild.gameObject.GetComponent<GroundEnemy>() != null)
                            {
                                gchild.gameObject.GetComponent<GroundEnemy>().ResetEnemy();
                            }
                            else if (gchild.name == "AndorGenesisObj")
                            {
                                gchild.FindChild("AndorGenesisSet").gameObject.GetComponent<AndorGenesis>().SetReset();
                            }
                        }
                    }
                }
                isGroundSyokika[i] = false;
            }
            if (AirEnemySet[i].activeSelf)
            {
                foreach (Transform child in AirEnemySet[i].transform)
                {
                    if (child.gameObject.GetComponent<AirEnemyScript>() != null)
                    {
                        child.gameObject.GetComponent<AirEnemyScript>().ResetEnemy();
                    }
                    else if (child.name == "ZoshiMot")
                    {
                        child.FindChild("ZoshiMotion").gameObject.GetComponent<AirEnemyScript>().ResetEnemy();
                    }
                    else if (child.name == "MegaBacura")
                    {
                        child.FindChild("bacura").gameObject.GetComponent<AirEnemyScript>().ResetEnemy();
                    }
                }
                isStageSyokika[i] = false;
            }
            if (AndorGenesisObj[i] != null && AndorGenesisObj[i].activeSelf)
            {
                AndorGenesisObj[i].transform.FindChild("AndorGenesisObj/AndorGenesisSet").gameObject.GetComponent<AndorGenesis>().SetReset();
            }
            GroundEnemySet[i].SetActive(false);
            AirEnemySet[i].SetActive(false);
            if (AndorGenesisObj[i] != null)
            {
                AndorGenesisObj[i].SetActive(false);
            }
            if (PowSheoniteObj != null)
            {
                PowSheoniteObj.GetComponent<AirEnemyScript>().ResetEnemy();
            }
            PowSheoniteStock = 0;
        }
        // Also hides every pooled MoriAndor piece; SetStart restarts their ring from index 0.
        for (int i = 0; i < MoriAndorObj.Length; i++)
        {
            MoriAndorObj[i].SetActive(false);
        }
    }
}
