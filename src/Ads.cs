/*
 * Limits a rewarded video ad to once per five minutes, and the limit survives restarts because the
 * time of the last reward is saved as six PlayerPrefs integers. Start restores that time, or
 * stamps it on first launch, and initializes the ad service. Update turns On_Ads back on once five
 * minutes have passed. A finished ad pays 5000 money and restarts the wait.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;

public class Ads : MonoBehaviour {
	public static Ads instance;

	private const string android_game_id = "YOUR_ANDROID_GAME_ID";
	private const string ios_game_id = "xxxxxxx";
	private const string rewarded_video_id = "rewardedVideo"; // 광고 유닛 ID
	DateTime time;
	public TimeSpan gap;
	public bool On_Ads;
	/// <summary>
	/// Set while an ad is showing, so repeated ShowRewardedAd calls cannot open a second one before
	/// HandleShowResult clears it.
	/// </summary>
	bool touch;

	// Use this for initialization
	void Start () {
		touch = false;
		bool set = false;
		if (!PlayerPrefs.HasKey ("year")) {
			time = DateTime.Now;
			PlayerPrefs.SetInt ("year", time.Year);
			PlayerPrefs.SetInt ("month", time.Month);
			PlayerPrefs.SetInt ("day", time.Day);
			PlayerPrefs.SetInt ("hour", time.Hour);
			PlayerPrefs.SetInt ("min", time.Minute);
			PlayerPrefs.SetInt ("sec", time.Second);
			PlayerPrefs.Save ();
			set = true;
			On_Ads = true;

		} else {
			time = new DateTime (PlayerPrefs.GetInt ("year"), PlayerPrefs.GetInt ("month"), PlayerPrefs.GetInt ("day")
				, PlayerPrefs.GetInt ("hour"), PlayerPrefs.GetInt ("min"), PlayerPrefs.GetInt ("sec"));
			set = false;
			On_Ads=false;
		}
		DateTime now = DateTime.Now;
		gap = (now - time);
		// A restored time enables ads only after five minutes. For example, saved at 12:00:00 with
		// now at 12:04:30 gives 4.5 minutes, so On_Ads stays false until Update sees 12:05:00.
		if (!set && gap.TotalMinutes >= 5) {
			On_Ads = true;
		}
		instance = this;

        //광고 내용 초기화
        Advertisement.Initialize(android_game_id);
	}

	public void Update(){
		if (!On_Ads) {
			DateTime now = DateTime.Now;
			gap = (now - time);
			if (gap.TotalMinutes >= 5) {
				On_Ads = true;
			}
		}
	}
	public void ShowRewardedAd() {
		// 광고 로딩되었나 체크
		if (Advertisement.IsReady(rewarded_video_id) && !touch) {
			touch = true;
			var options = new ShowOptions { resultCallback = HandleShowResult };
			// 광고 띄운다.!!!
			Advertisement.Show(rewarded_video_id, options);
		}
	}
	void HandleShowResult(ShowResult result) {
		switch (result) {
		// 광고를 정상적으로 끝까지 본 경우
		case ShowResult.Finished:
			// Adds 5000 to the saved money, then restamps the time so the ad is withheld for
			// another five minutes.
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 5000);
			PlayerPrefs.Save ();
			Start_Money.instance.Set_money ();
			time = DateTime.Now;
			PlayerPrefs.SetInt ("year", time.Year);
			PlayerPrefs.SetInt ("month", time.Month);
			PlayerPrefs.SetInt ("day", time.Day);
			PlayerPrefs.SetInt ("hour", time.Hour);
			PlayerPrefs.SetInt ("min", time.Minute);
			PlayerPrefs.SetInt ("sec", time.Second);
			PlayerPrefs.Save ();
			On_Ads = false;
			touch = false;
			break;
		// 광고가 스킵된 경우
		case ShowResult.Skipped:
			// Skipped and failed ads pay nothing and keep the old time, so the ad can be requested
			// again at once.
			touch = false;
			break;

		// 광고가 실패한 경우
		case ShowResult.Failed:
			touch = false;
			break;
		}
	}
}
