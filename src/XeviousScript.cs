using UnityEngine;

//ゲーム全体(スコア・残機・セーブ・効果音の呼び出し)を管理する用のスクリプト
public class XeviousScript : MonoBehaviour {
	private PlayerScript LinkPlayerScript;
	private MapScript LinkMapScript;
	private SoundScript LinkSoundScript;
	//敵が弾を撃つ確率を決めるレベル(MapScriptが決める)
	public int Level;
	//難易度(LevelSelectが決める)
	public int CurrentLevel;
	public int Score;
	//残機
	public int Zanki = 3;
	public int HighScore;
	//選んだ難易度で到達したステージ
	public int CurrentStageData;
	//難易度ごとのハイスコアと到達ステージ(PlayerPrefsに保存する)
	public int[] HighScoreSaveData = new int[3];
	public int[] CurrentStageSaveData = new int[3];
	public int PlayerNum = 1;
	public int LoopDataForSave;
	//画面内にいるAndorGenesisの数
	public int AndorSound;
	public bool PlayerPowUp;
	public bool GalagaPowUp;
	//ステージ選択のボタン(1番目がステージ1)
	public GameObject[] StageButton;
	public UnityEngine.UI.Text ScoreText;
	public UnityEngine.UI.Text HighScoreText;
	public UnityEngine.UI.Text ZankiText;

	void Start () {
		LinkPlayerScript = Camera.main.GetComponent<PlayerScript>();
		LinkMapScript = Camera.main.GetComponent<MapScript>();
		LinkSoundScript = Camera.main.GetComponent<SoundScript>();
		for(int i = 0; i < HighScoreSaveData.Length; i++){
			HighScoreSaveData[i] = PlayerPrefs.GetInt("HighScore" + i, 0);
			CurrentStageSaveData[i] = PlayerPrefs.GetInt("CurrentStage" + i, 0);
		}
		HighScore = HighScoreSaveData[CurrentLevel];
		CurrentStageData = CurrentStageSaveData[CurrentLevel];
		SetButtonSet();
	}

	//全部のUpdateの後にする(難易度とステージが決まってから)
	void LateUpdate () {
		if(LinkPlayerScript.isGamestart){
			if(Score > HighScore){
				HighScore = Score;
			}
			if(HighScore > HighScoreSaveData[CurrentLevel]){
				HighScoreSaveData[CurrentLevel] = HighScore;
				PlayerPrefs.SetInt("HighScore" + CurrentLevel, HighScore);
			}
			if(LinkMapScript.CurrentStage > CurrentStageSaveData[CurrentLevel]){
				CurrentStageSaveData[CurrentLevel] = LinkMapScript.CurrentStage;
				PlayerPrefs.SetInt("CurrentStage" + CurrentLevel, LinkMapScript.CurrentStage);
			}
		}
		ScoreText.text = Score.ToString();
		HighScoreText.text = HighScore.ToString();
		ZankiText.text = Zanki.ToString();
	}

	//到達したステージまでのボタンを出す(ステージ1はいつも出す)
	public void SetButtonSet () {
		for(int i = 0; i < StageButton.Length; i++){
			StageButton[i].SetActive(i == 0 || i < CurrentStageData);
		}
	}

	public void PushStartButton () {
		for(int i = 0; i < StageButton.Length; i++){
			StageButton[i].SetActive(false);
		}
		LinkPlayerScript.isGamestart = true;
		LinkPlayerScript.isMapMove = true;
		LinkPlayerScript.isPlayerMove = true;
		Score = 0;
		LinkSoundScript.PlayStartSound();
	}

	public void SetPlayBacuraSound () {
		LinkSoundScript.PlayBacuraSound();
	}
	public void SetAirEnemyBreakSound () {
		LinkSoundScript.PlayAirEnemyBreakSound();
	}
	public void SetPlaySpecialFlagSound () {
		LinkSoundScript.PlaySpecialFlagSound();
	}
	public void SetPlayGroundEnemyBreakSound () {
		LinkSoundScript.PlayGroundEnemyBreakSound();
	}
	public void SetAndorGenesisBreakSound () {
		LinkSoundScript.PlayAndorGenesisBreakSound();
	}
	public void SetGampBreakSound () {
		LinkSoundScript.PlayGampBreakSound();
	}
	public void SetPlayBossSound () {
		LinkSoundScript.PlayBossSound();
	}
	//画面内のAndorGenesisがいなくなったらボス音を止める
	public void SetStopBossSound () {
		if(AndorSound <= 0){
			LinkSoundScript.StopBossSound();
		}
	}
}
