/*
 * Runs the main menu: seeds saved data on first launch, mirrors sound and music state on the
 * button sprites, and routes clicks to the map, shop, leaderboard and invite flows; Escape asks
 * before quitting.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class MenuManager : SingletonGame<MenuManager> 
{
	public UISprite buttonSound;
	public UISprite buttonMusic;
	public bool clearData = false;
    
    void Awake()
    {        
        //Google Analytic
        Singleton<GoogleAnalyticManager>.Instance.Init();

        Singleton<GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MenuScene.ToString());          
    }

    void Start()
	{
		// Wiping prefs before the first-run check makes the defaults below apply again.
		if(clearData)
			PlayerPrefs.DeleteAll();
			
		// First launch: minimum life, kame and power, 100 coins, world 1 unlocked, sound and music
		// on; SetFirst marks it done so this runs once.
		if(!GameSharedPref.IsFirst()) {
			GameSharedPref.SetLife (GameSharedPref.MIN_LIFE);
            GameSharedPref.SetKame (GameSharedPref.MIN_KAME);
            GameSharedPref.SetPower(GameSharedPref.MIN_POWER);
			GameSharedPref.SetCoin(100);
			GameSharedPref.SetMaxWorld (1);
			
			SoundManager.Instance.SoundOn();
			SoundManager.Instance.MusicOn();
			
			GameSharedPref.SetFirst();
		}
        
        DOTween.Init();

		if(SoundManager.Instance.IsMusicOn)
			buttonMusic.spriteName = "music_button_active";
		else 
			buttonMusic.spriteName = "music_button_disable";
			
		if(SoundManager.Instance.IsSoundOn)
			buttonSound.spriteName = "sound_button_active";
		else
			buttonSound.spriteName = "sound_button_disable";
			
		// If a second OpenIABEventManager exists, the one at index 1 is destroyed; only one extra
		// is removed per Start.
		OpenIABEventManager[] ob = FindObjectsOfType<OpenIABEventManager>();
		if(ob.Length > 1)
			Destroy(ob[1].gameObject);

		Singleton<AdmobManager>.Instance.HideBanner ();
		
		SoundManager.Instance.PlayMusic("menu_music");
	}

	public void OnClickSound()
	{
		SoundManager.Instance.PlaySound("button_click");

		// The sprite is set to the state being switched to, before the toggle itself.
		if(SoundManager.Instance.IsSoundOn)
		{
			buttonSound.spriteName = "sound_button_disable";
			SoundManager.Instance.SoundOff();
		}
		else
		{
			buttonSound.spriteName = "sound_button_active";
			SoundManager.Instance.SoundOn();
		}
	}

	public void OnClickMusic()
	{
		SoundManager.Instance.PlaySound("button_click");

		if(SoundManager.Instance.IsMusicOn)
		{
			buttonMusic.spriteName = "music_button_disable";
			SoundManager.Instance.MusicOff();
		}
		else 
		{
			buttonMusic.spriteName = "music_button_active";
			SoundManager.Instance.MusicOn();
		}
		
		SoundManager.Instance.PlayMusic("menu_music");
	}

	public void OnClickPlay()
	{
		SoundManager.Instance.PlaySound("button_click");

		Application.LoadLevel("MapScene");
		
	}

	public void OnClickShop()
	{
		SoundManager.Instance.PlaySound("button_click");
		
		Application.LoadLevel("ShopScene");
	}

	public void OnClickLeaderBoard()
	{
		SoundManager.Instance.PlaySound("button_click");
				
		GPSManager.Instance.AuthenticateAndShowLeaderBoard();
	}

	public void OnClickFreeCoin()
	{
		SoundManager.Instance.PlaySound("button_click");
				
		RenbeDor.BF.InviteFB();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SoundManager.Instance.PlaySound("button_click");

			// Quit runs only if the player confirms.
			PopupConfirm.Instance.Show("EXIT GAME", "Are you sure to exit game?", () => {
				Application.Quit();
			});
		}
	}
}
