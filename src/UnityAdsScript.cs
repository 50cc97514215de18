/*
 * Wraps Unity Ads: Start initializes it when Initialize is set and the platform supports ads,
 * ShowUnityAds plays an ad if one is ready, and the result callback reports the outcome through
 * public flags that other code polls.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript : MonoBehaviour {
	public static string unityAdsId = "YOUR_UNITY_ADS_GAME_ID";// UnityAdsのゲームID
	public bool isAdsPlay = false;
	public bool isFinished = false;
	public bool isFailed = false;
	public bool Initialize = true;
	
	void Start()
	{
		// UnityAdsを使用可能であれば、使用
		if(this.Initialize == true){
			if(Advertisement.isSupported == true) 
			{
				Advertisement.Initialize(unityAdsId, false);
			}
		}
	}
	
	void Update () {
	
	}
	public void ShowUnityAds(){
		// When no ad is ready nothing happens and no flag changes; isFinished and isFailed are
		// never cleared here, so callers reset them between ads.
		if (Advertisement.IsReady()){
			this.isAdsPlay = true; // 広告を表示中
			ShowOptions options = new ShowOptions();
			
			// 広告表示後の後処理
			options.resultCallback = result =>
			{
				// Skipped counts as failed, so only a fully watched ad sets isFinished.
				switch (result)
				{
				case ShowResult.Finished: // 広告視聴完了
					this.isAdsPlay = false; // 広告を非表示中
					this.isFinished = true; // 広告視聴完了
					break;
				case ShowResult.Skipped: // 途中でスキップ
					this.isAdsPlay = false; // 広告を非表示中
					this.isFailed = true; // 広告視聴失敗
					break;
				case ShowResult.Failed: // 広告視聴失敗
					this.isAdsPlay = false; // 広告を非表示中
					this.isFailed = true; // 広告視聴失敗
					break;
				}
			};
			Advertisement.Show(null, options);
		}
	}
	
	public bool AdvertisementisReady(){
		return Advertisement.IsReady();
	}
	public bool AdvertisementisInitialized(){
		return Advertisement.isInitialized;
	}
}
