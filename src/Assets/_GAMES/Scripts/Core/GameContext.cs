/*
 * Holds shared cross-promotion ad settings and an upgrade-prompt flag, lazily creating a default
 * config whenever none has been assigned before a query.
 */
using Rooster;


public class GameContext : SingletonGame<GameContext> 
{
	private CrossAdsConfig _crossAdConfig;
	private bool 		   _hasShowUpgradeVersion;

	public CrossAdsConfig crossAdConfig {
		get {return _crossAdConfig; }
		set {this._crossAdConfig = value;}
	}

	public bool HasShowUpgradeVersion {
		get {return _hasShowUpgradeVersion; }
		set {this._hasShowUpgradeVersion = value;}
	}

	public bool IsGooglePlus()
	{
		if(crossAdConfig == null)
		{
			crossAdConfig = new CrossAdsConfig();
			
			return crossAdConfig.googlePlus;
		}
		
		return crossAdConfig.googlePlus;
	}
	
	public bool IsShowInter()
	{
		if(crossAdConfig == null)
		{
			// With no config assigned, interstitials default to shown, while IsGooglePlus keeps
			// the new config's own default.
			crossAdConfig = new CrossAdsConfig();
			crossAdConfig.interShow = true;
			
			return crossAdConfig.interShow;
		}
		
		return crossAdConfig.interShow;
	}
}
