/*
 * Drives the world map. When the world scroll view stops, the world whose x matches the scroll
 * offset gets the highlight effect and its page dot. Picking a world slides the world group up and
 * the level group in; worldId above zero marks the level view as open, so back slides them out
 * again, and otherwise returns to the menu.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rooster;
using UnityEngine;

public class MapManager : SingletonGame<MapManager> {
    public List<Transform> levelWorldList;
    public List<GameObject> dotList;
    public Transform levelGroup;
    public List<GameObject> levelItemList;
    
    public UIScrollView scrollView;
    public UIScrollView scrollViewChild;

    public UIGrid gridChild;
    public Transform effectBack;
    
    public Transform worldGroup;
    public UILabel txtRuntime;
    
    public int worldId {get; set;}
    
    public AnimationCurve curve;    

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        // Scroll events hide the highlight while dragging and place it again when the scroll
        // settles.
        scrollView.onStoppedMoving += OnStoppedWord;
        scrollView.onDragStarted += OnDragStartWord;
        dotList[0].SetActive(true);
        
        Singleton<AdmobManager>.Instance.HideBanner();

        SoundManager.Instance.PlayMusic("menu_music");

        //Google Analytic        
        Singleton<GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MapScene.ToString());
    }
    
    void OnDragStartWord()
    {
        effectBack.gameObject.SetActive(false);
    }
    
    void OnStoppedWord()
    {
        effectBack.gameObject.SetActive(true);
        
        float posX = Mathf.RoundToInt(scrollView.transform.localPosition.x);
        
        int index = -1;
        for(int i = 0; i < levelWorldList.Count; i ++)
        {
            // Worlds are matched by rounded absolute x, e.g. a scroll offset of -640 matches a
            // world at x 640.
            if(Mathf.RoundToInt(Mathf.Abs (levelWorldList[i].localPosition.x)) == Mathf.RoundToInt(Mathf.Abs(posX)))
            {
                index = i;
                
                effectBack.parent = levelWorldList[i];
                effectBack.localPosition = Vector3.zero;
                break;
            }
        }
        
        // All dots are cleared first so only the matched world's dot stays on.
        for(int i = 0; i < dotList.Count; i ++)
        {
            dotList[i].SetActive(false);
        }
        
        dotList[index].SetActive(true);
    }
    
    public void OnClickBack()
    {
        BackButton();
    }
    
    void BackButton()
    {
        if(worldId > 0)
        {
            worldGroup.DOLocalMoveY(0, 0.58f).SetEase(curve);
            // Once the 0.58 s slide finishes, the level view is hidden and its scroll and grid are
            // reset so the next world opens from the start.
            levelGroup.DOLocalMoveY(-1000, 0.58f).SetEase(curve).OnComplete(() => {
                levelGroup.gameObject.SetActive(false);
                worldId = 0;
                scrollViewChild.transform.localPosition = Vector3.zero;
                scrollViewChild.panel.clipOffset = new Vector2(0, 0);
                gridChild.transform.localPosition = Vector3.zero;
            });
            
            
        }
        else
        {
            Application.LoadLevel("MenuScene");
        }   
    }

    public void ShowLevelInWorld(string mapName)
    {
        levelGroup.gameObject.SetActive(true);
        
        worldGroup.DOLocalMoveY(1000, 0.58f).SetEase(curve);
        levelGroup.DOLocalMoveY(0, 0.58f).SetEase(curve);
        
        txtRuntime.text = mapName;
        
        // The saved level count is used as 1-based, so a value of 3 brings item index 2 to x 0;
        // worldId must be set before this call.
        int maxLevelInWorld = GameSharedPref.GetLevelInWorld(worldId);
        
        gridChild.transform.localPosition = new Vector3(-levelItemList[maxLevelInWorld - 1].transform.localPosition.x, 
                                                        gridChild.transform.localPosition.y);
    }
}
