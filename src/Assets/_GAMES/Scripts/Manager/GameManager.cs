/*
 * Sets up the play scene: unless test is set, builds the level name from saved progress (world 2,
 * level 3 gives "Level2-3"), loads that prefab and logs the screen, then hides the banner,
 * preloads an interstitial, kills leftover tweens and starts the play music.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class GameManager : SingletonGame<GameManager> 
{
	public bool test = false;

	public string level {
		get; set;	
	}
	
	void Awake()
	{		
		Time.timeScale = 1;
		if (!test)
		{
			level = string.Concat("Level", GameSharedPref.GetCurrentWorld(), "-", GameSharedPref.GetCurrentLevel());
			Utils.LoadPrefab (level, true, false, null);
			
			Singleton<GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MainGameScene.ToString() + "_" + level);
		}
		
		Singleton<AdmobManager>.Instance.HideBanner();
		Singleton<AdmobManager>.Instance.RequestInterstitial();
		
		DOTween.KillAll(true);

		SoundManager.Instance.PlayMusic("play_music");
	}

	public void ShowGooglePlus()
	{
		if(!SingletonGame<GameContext>.Instance.IsGooglePlus())
			return;
		
		// The prompt appears only when GameContext allows it and only on these four world-level
		// stages.
		if(GameSharedPref.GetCurrentWorld () + "-" + GameSharedPref.GetCurrentLevel() == "1-3" ||
		   GameSharedPref.GetCurrentWorld () + "-" + GameSharedPref.GetCurrentLevel() == "1-5" ||
		   GameSharedPref.GetCurrentWorld () + "-" + GameSharedPref.GetCurrentLevel() == "2-2" ||
		   GameSharedPref.GetCurrentWorld () + "-" + GameSharedPref.GetCurrentLevel() == "2-5")
		{
			GooglePlus2x.showGooglePlus("com.lorlelin.goku");
		}
	
	}
}
