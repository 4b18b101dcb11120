/*
 * Counts app starts in stored config and, once the count has reached a threshold, downloads a
 * promotional banner and slides it into a screen corner. Start either raises the persisted counter
 * or records the start time and begins the download. DownloadAds builds the query and reads the
 * JSON reply through JSONOController. It then hands the decoded image and link to Show, which
 * creates an AdsObject, sets its on-screen and off-screen positions, and delays its slide.
 * AdsObject reads the static instance to reach the pop-up prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsController : MonoBehaviour 
{

	public static AdsController instance;
	
	public enum ADS_POSITION {BOTTOM_LEFT, BOTTOM_RIGHT, TOP_LEFT, TOP_RIGHT, NONE};
	public ADS_POSITION adsPos;
	
	public enum ADS_SHOW {HORISONTAL, VERTICAL};
	public ADS_SHOW adsShow;




	/// <summary>
	/// Cached copy of the persisted counter. The value -1 means it has not been read yet, so the
	/// first get loads it from ConfigMain with a default of 0.
	/// </summary>
	private int iEvenCount = -1;
	/// <summary>
	/// With 1, a start that finds a stored count of 0 only raises it to 1. Every later start
	/// requests an ad, because the counter is not raised again.
	/// </summary>
	private int	 needEventCount = 1; //1
	private float showDelay = 2;//2
	private string strUrl = "https://ads.example";
	public int IEvenCount
	{
		get{
			if(iEvenCount == -1)
				iEvenCount = ConfigMain.GetInt("OurAdsEventsCount", 0);
			return iEvenCount;
		}
		set{
			iEvenCount = value;
			ConfigMain.SetInt("OurAdsEventsCount", iEvenCount);
		}
	}

	public AdsObject prefab_Ads;
	public PopUp_ParentLock prefab_PopUpParentLock;

	AdsObject	baner;
	/// <summary>
	/// Zero means not yet computed. The getter fills in ±1 on each axis, which is never zero, so it
	/// runs once. BOTTOM_LEFT gives (-1,-1) and TOP_RIGHT gives (1,1), and NONE falls through to
	/// (1,1).
	/// </summary>
	Vector2 positionKoeff = Vector2.zero;

	public Vector2 PositionKoeff {
		get {
			if (positionKoeff == Vector2.zero) {
				positionKoeff = new Vector2(adsPos == ADS_POSITION.BOTTOM_LEFT || adsPos == ADS_POSITION.TOP_LEFT? -1: 1, adsPos == ADS_POSITION.BOTTOM_LEFT || adsPos == ADS_POSITION.BOTTOM_RIGHT? -1: 1);
			}
			return positionKoeff;
		}
	}

	/// <summary>
	/// Puts the banner's centre half a texture inside the camera edge in the chosen corner, and 10
	/// units in front of the camera. texture.width/2 and texture.height/2 use integer division.
	/// </summary>
	Vector3 GetShowPos(Texture2D texture){
		return new Vector3(
			UnityEngine.Camera.main.transform.position.x + (UsefulFeatures.CameraSize.x /2 - texture.width/2)  * PositionKoeff.x,
			UnityEngine.Camera.main.transform.position.y + (UsefulFeatures.CameraSize.y /2 - texture.height/2) * PositionKoeff.y,
			UnityEngine.Camera.main.transform.position.z + 10
			);
	}

	/// <summary>
	/// Moves the shown position outward by one full texture size along the slide axis only.
	/// HORISONTAL shifts x and VERTICAL shifts y, in the corner's direction.
	/// </summary>
	Vector3 GetHidePos(Vector3 startPos, Texture2D texture){
		return new Vector3(
			startPos.x + (adsShow != ADS_SHOW.HORISONTAL? 0 : texture.width * PositionKoeff.x),
			startPos.y + (adsShow != ADS_SHOW.VERTICAL?   0 : texture.height* PositionKoeff.y),
			startPos.z
			);
	}

	float timeStart;
	void Show(AdsStruct ads){
		if(ads.AppTexture == null)
			return;

		
		baner = Instantiate(prefab_Ads);
		baner.transform.parent = this.transform;
		baner.UpdateImage(ads);

		baner.ShowPos = GetShowPos(ads.AppTexture);
		baner.HidePos = GetHidePos(baner.ShowPos, ads.AppTexture);

		// Example: with showDelay 2 and a download that finishes 0.5 s after Start, the banner
		// waits 1.5 s. A download slower than 2 s gives a negative value, which is clamped to 0.
		float delay = showDelay - (Time.fixedTime - timeStart);
		delay = delay < 0 ? 0 : delay;
		
		baner.Show(delay);
	}


	void GetAdsFromServer(){
		string platformName = "IOS";
		if(Application.platform == RuntimePlatform.Android)
			platformName = "Android";

		StartCoroutine(DownloadAds(platformName, Localization.GetSystemLanguages(), ConfigMain.GetCurrentAppID()));
	}

	IEnumerator DownloadAds(string platform, string lang, string appId) {
		string requestUrl = string.Format("{0}/ad.php?platform={1}&lang={2}&fromapp={3}", strUrl, platform, lang, appId);
		WWW www = new WWW(requestUrl);
		yield return www;

		
		if (www.error != null) {
			Debug.Log("OurAds - " + www.error);
			yield break;
		}
		JSONObject json = new JSONObject(www.text);
		if (json == null) {
			yield break;
		}

		string url = JSONOController.GetObject(json, "url").str;
		string imageBase64 = JSONOController.GetObject(json, "data").str;

		
		// "data" holds Base64 image bytes, and "url" becomes the link opened when the pop-up is
		// accepted.
		Show(new AdsStruct(System.Convert.FromBase64String(imageBase64), url));
	}


	// Use this for initialization
	void Start () {
		instance = this;
		if(IEvenCount < needEventCount)
		{
			IEvenCount++;
		}
		else
		{
			timeStart = Time.fixedTime;
			GetAdsFromServer();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
