/*
 * Holds per-level state: remaining time, the beam limit and the boss reference. On boss levels
 * Start moves the UI, adds the boss HP bar under [UI], lowers the camera offset and finds the boss
 * by world (BossTenshinhan in world 1, BossPicollo in world 2), which EndBoss later relies on.
 */
using UnityEngine;
using Rooster;

public class LevelManager : SingletonGame<LevelManager>
{
	public int time;
	public bool levelBoss = false;


	public int LimitBeam {
		get; set;
	}

	public BossTenshinhan BossTenshinhan {
		get; set;
	}
	
	public BossPicollo BossPicollo {
		get; set;
	}

	void Start()
	{
		if(levelBoss)
		{
			GameObject ui = GameObject.Find("[UI]");
			ui.transform.localPosition = new Vector3(0, 4, 0);
			
			GameObject hp = Utils.LoadPrefab("HpBoss", true, false, GameObject.Find("[UI]").transform);
			hp.transform.localPosition = new Vector3(0.92f, -2.96f, 0);
			
			SmoothFollow.Instance.ChangeOffsetCameraY(-1.55f);
			
			GameObject.Find("PanelTimer").transform.localPosition = new Vector3(-0.02f, -0.13f, 10);
			
			if(GameSharedPref.GetCurrentWorld() == 1)
			{
				BossTenshinhan = FindObjectOfType<BossTenshinhan>();
			}
			else if(GameSharedPref.GetCurrentWorld() == 2)
			{
				BossPicollo = FindObjectOfType<BossPicollo>();
			}
		}
	}
	
	public int MaxCoinLevel()
	{
		// Coins eaten plus a time bonus, rounded; e.g. 40 coins, time 30 and a ratio of 0.5 give
		// 55.
		return Mathf.RoundToInt(ControllerManager.Instance.totalCoinEat + time * Constants.RATIO_COIN_BONUS);
	}

	public int GetTimeRemaining()
	{
		return time;
	}



	/// <summary>
	/// Updates the limit beam.
	/// </summary>
	public void UpdateLimitBeam()
	{
		LimitBeam --;

		// Never goes below zero, so further calls at 0 leave it at 0.
		if(LimitBeam <= 0)
		{
			LimitBeam = 0;
		}
	}

	public void EndBoss()
	{
		if(levelBoss)
		{
			if(GameSharedPref.GetCurrentWorld() == 1)
			{
				BossTenshinhan.EndGame();
			}
			else if(GameSharedPref.GetCurrentWorld() == 2)
			{
				BossPicollo.EndGame();
			}
		}
	}
}
