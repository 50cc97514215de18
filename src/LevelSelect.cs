/*
 * Shows the level selection buttons before a game and hides them once it starts, acting only on
 * the frame isGamestart changes. While idle it unlocks buttons from the saved stage data.
 * PushButton, the button handler, records the chosen level and loads its high score and stage data
 * into XeviousScript. On game start the chosen level is passed to XeviousScript, its area level
 * image is shown and the ground enemy bullet speed is set from it.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	public GameObject[] ImageObj;
	public GameObject[] SankakuObj;
	public GameObject[] ButtonObj;
	public GameObject[] AreaLevelImage;
	public Color[] SankakuColor;
	private PlayerScript LinkPlayerScript;
	private XeviousScript LinkXeviousScript;
	private EnemyScript LinkEnemyScript;
	private bool isActive;
	public int LevelKey;
	public int CurrentLevel;

	void Start () {
		LinkPlayerScript = Camera.main.GetComponent<PlayerScript>();
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
		LinkEnemyScript = Camera.main.GetComponent<EnemyScript>();
		LevelKey = 0;
		CurrentLevel = 0;
		SetActiveButton (LevelKey,CurrentLevel);
		SetGroundEnemyBulletSpeed ();
	}
	
	void Update () {
		// isActive starts false, so the first Update before a game shows the buttons; each branch
		// flips isActive, so each runs once per change of isGamestart.
		if (LinkPlayerScript.isGamestart && isActive) {
			isActive = false;
			SetFalse();
			SetAreaLevelImage(CurrentLevel);
			LinkXeviousScript.CurrentLevel = CurrentLevel;
			SetGroundEnemyBulletSpeed();
		} else if(!LinkPlayerScript.isGamestart && !isActive) {
			isActive = true;
			GetLevelKey();
			SetActiveButton(LevelKey,CurrentLevel);
			SetAreaLevelImage(-1);
		}
	}

	private void GetLevelKey()
	{
		// LevelKey only rises. Level 1 opens when the first saved value exceeds 8, and level 2
		// also needs the second to exceed 8.
		if (LinkXeviousScript.CurrentStageSaveData [0] > 8) {
				LevelKey = 1;
			if(LinkXeviousScript.CurrentStageSaveData [1] > 8) {
					LevelKey = 2;
			}
		}
	}

	private void SetGroundEnemyBulletSpeed()
	{
		// Higher levels get lower values; any other CurrentLevel leaves the previous speed in
		// place.
		if (CurrentLevel == 0) {
			LinkEnemyScript.GroundEnemyBulletSpeed = 0.5f;
		} else if (CurrentLevel == 1) {
			LinkEnemyScript.GroundEnemyBulletSpeed = 0.4f;
		} else if (CurrentLevel == 2) {
			LinkEnemyScript.GroundEnemyBulletSpeed = 0.3f;
		}
	}

	private void SetAreaLevelImage(int a)
	{
		for (int i = 0; i < AreaLevelImage.Length; i++)
						AreaLevelImage [i].SetActive (false);
		// Level 0 shows no image, level 1 shows element 0 and level 2 element 1; -1 just hides
		// them all.
		if (a == 0) {
		} else if (a == 1) {
			AreaLevelImage[0].SetActive(true);
		} else if (a == 2) {
			AreaLevelImage[1].SetActive(true);
		}
	}

	public void PushButton (int button)
	{
		SetButton (button);
		CurrentLevel = button;
		// button indexes the save arrays directly, so it has to be within their length.
		LinkXeviousScript.HighScore = LinkXeviousScript.HighScoreSaveData[button];
		LinkXeviousScript.CurrentStageData = LinkXeviousScript.CurrentStageSaveData[button];
		LinkXeviousScript.SetButtonSet ();
	}

	private void SetButton (int button)
	{
		for (int i = 0; i < SankakuObj.Length; i++) {
				SankakuObj [i].SetActive (false);
		}
		SankakuObj [button].SetActive (true);
		for (int i = 0; i < ImageObj.Length; i++) {
			// SankakuColor[0] marks the chosen image and SankakuColor[1] all the others.
			ImageObj [i].GetComponent<UnityEngine.UI.Image> ().color = SankakuColor [1];
		}
		ImageObj [button].GetComponent<UnityEngine.UI.Image> ().color = SankakuColor [0];
	}

	private void SetFalse()
	{
		for (int i = 0; i < SankakuObj.Length; i++) {
			SankakuObj [i].SetActive (false);
		}
		for (int i = 0; i < ImageObj.Length; i++) {
			ImageObj [i].SetActive (false);
		}
		for (int i = 0; i < ButtonObj.Length; i++) {
			ButtonObj [i].SetActive (false);
		}
	}
	private void SetActiveButton (int a,int b)
	{
		if (a == 0) {
			SetFalse();
		} else if (a == 1) {
			// Key 1 shows every element except the last of each array, keeping the highest level
			// hidden; key 2 shows all of them.
			for (int i = 0; i < SankakuObj.Length-1; i++) {
				SankakuObj [i].SetActive (true);
			}
			for (int i = 0; i < ImageObj.Length-1; i++) {
				ImageObj [i].SetActive (true);
			}
			for (int i = 0; i < ButtonObj.Length-1; i++) {
				ButtonObj [i].SetActive (true);
			}
			SetButton (b);
		} else if (a == 2) {
			for (int i = 0; i < SankakuObj.Length; i++) {
				SankakuObj [i].SetActive (true);
			}
			for (int i = 0; i < ImageObj.Length; i++) {
				ImageObj [i].SetActive (true);
			}
			for (int i = 0; i < ButtonObj.Length; i++) {
				ButtonObj [i].SetActive (true);
			}
			SetButton (b);
		}
	}
}
