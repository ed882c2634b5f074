// What the cross promotion config allows
public class CrossAdsConfig
{
	public bool googlePlus;
	public bool interShow;
}
