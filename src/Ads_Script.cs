using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ads; one instance is kept through scene loads.
/// </summary>
public class Ads_Script : MonoBehaviour {
	public static Ads_Script current;

	void Awake(){
		current = this;
		DontDestroyOnLoad (gameObject);
	}
	public void ShowUnitySimpleVideo(){
		if (Advertisement.IsReady ("video"))
			Advertisement.Show ("video");
	}
	public void ShowFullScreenAd(){
		if (Advertisement.IsReady ())
			Advertisement.Show ();
	}
	public void ShowUnityRewardedVideo(){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		if (Advertisement.IsReady ("rewardedVideo"))
			Advertisement.Show ("rewardedVideo", options);
	}
	void HandleShowResult(ShowResult result){
		// The hint is given on TouchController's next Update.
		if (result == ShowResult.Finished)
			TouchController.VideoShown = true;
	}
}
