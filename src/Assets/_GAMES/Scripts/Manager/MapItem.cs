using UnityEngine;

// A world or level button of the map; locked ones do nothing
public class MapItem : MonoBehaviour
{
	public bool isWorld;
	public int id;

	public void OnClickItem()
	{
		if (isWorld)
		{
			if (id <= GameSharedPref.GetMaxWorld())
			{
				MapManager.Instance.worldId = id;
				MapManager.Instance.ShowLevelInWorld(name);
			}
		}
		else if (id <= GameSharedPref.GetLevelInWorld(MapManager.Instance.worldId))
		{
			GameSharedPref.SetCurrentLevel(MapManager.Instance.worldId, id);
			Application.LoadLevel("MainGameScene");
		}
	}
}
