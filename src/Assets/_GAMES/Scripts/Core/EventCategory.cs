namespace Rooster
{
	// Events reported to analytics
	public enum EventCategory
	{
		LevelPassed,
		LevelFail,
		ClickReplayGameVictory,
		ClickReplayGameDefeat,
		ClickExitMainGame,
		ClickRestartGame,
		InAppSuccess,
		InAppFail,
		BuyLife,
		BuyKame,
		BuyPower
	}

	// Screens logged to analytics
	public enum ScreenTrack
	{
		MenuScene,
		MapScene,
		ShopScene,
		MainGameScene
	}
}
