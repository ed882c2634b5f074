/*
 * Victory popup. Show stops the music, turns on effects one after another, and at 2.5 s starts
 * RunTime, which counts the remaining level time down and turns every 3 seconds into a bonus coin
 * that flies to the coin label. When the clock reaches zero, or at once if no time was left,
 * ShowCoin saves progress, bonus coins and the best score, slides the panels, shows an
 * interstitial ad and reports the result. totalCoinEat starts at the coins collected in the level
 * and grows with each bonus coin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rooster;
using DG.Tweening;

public class PopupVictory : SingletonGame<PopupVictory>
{
    /// <summary>
    /// Delay between countdown ticks. Show sets it from the time left so longer times count faster:
    /// up to 50 s uses 0.05, 51–90 uses 0.03, 91–150 uses 0.02, and more uses 0.01. For example, 60
    /// s at 0.03 takes about 1.8 s.
    /// </summary>
    private float timeRun = 0.015f;
    public List<GameObject> effectList;
    public UILabel txtCoin, txtHighest, txtClock;
    public GameObject clock;
    public Transform panelButton;
    public Transform parentAnchor;
    public Transform coinSpriteAnchor;

    private int totalCoinEat;

    private int totalTimeRemaining;

    /// <summary>
    /// Ticks left until the next bonus coin; it is reset to 3 after each coin.
    /// </summary>
    private int ratio;

    public void Show()
    {
        SoundManager.Instance.StopAllMusic();
        SoundManager.Instance.PlaySound("victory");
        // Effects turn on every 0.5 s, with index 4 at 2 s before index 3 at 2.5 s, so effectList
        // needs at least five entries.
        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            effectList[0].SetActive(true);
        });
        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            effectList[1].SetActive(true);
        });
        DOTween.Sequence().AppendInterval(1.5f).AppendCallback(() =>
        {
            effectList[2].SetActive(true);
        });
        DOTween.Sequence().AppendInterval(2f).AppendCallback(() =>
        {
            effectList[4].SetActive(true);
        });
        DOTween.Sequence().AppendInterval(2.5f).AppendCallback(() =>
        {
            effectList[3].SetActive(true);
            if (totalTimeRemaining > 0)
            {
                if (totalTimeRemaining <= 50)
                {
                    timeRun = 0.05f;
                }
                else if (totalTimeRemaining > 50 && totalTimeRemaining <= 90)
                {
                    timeRun = 0.03f;
                }
                else if (totalTimeRemaining > 90 && totalTimeRemaining <= 150)
                {
                    timeRun = 0.02f;
                }
                else
                {
                    timeRun = 0.01f;
                }
                StartCoroutine("RunTime");
            }
        });

        // These fields are set straight away, before the 2.5 s callback reads totalTimeRemaining
        // to choose the countdown speed.
        totalCoinEat = ControllerManager.Instance.totalCoinEat;
        totalTimeRemaining = LevelManager.Instance.GetTimeRemaining();
        // 1 / 0.3 = 3.33, which rounds to 3 seconds per bonus coin.
        ratio = Mathf.RoundToInt(1 / Constants.RATIO_COIN_BONUS);

        txtClock.text = Utils.ConvertSecondToTimer(totalTimeRemaining);
        txtCoin.text = totalCoinEat.ToString();
        txtHighest.text = "Highest : " + GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel());

        // With no time left the countdown is skipped and results are saved at once. The 2.5 s
        // callback still turns on effect 3, but it does not start RunTime.
        if (totalTimeRemaining <= 0)
        {
            clock.SetActive(false);
            ShowCoin();
        }
    }

    /// <summary>
    /// Each tick removes one second and one step of ratio, and a coin is added when ratio reaches
    /// 0. For example, 10 s left gives coins at seconds 3, 6 and 9; the last second gives no coin.
    /// </summary>
    private IEnumerator RunTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeRun);
            totalTimeRemaining--;
            ratio--;
            if (ratio <= 0)
            {
                totalCoinEat++;
                txtCoin.text = totalCoinEat.ToString();
                Transform coinSprite = PoolUtils.Spawn("[CoinDecor]", clock.transform.position, Quaternion.identity);
                coinSprite.parent = parentAnchor;
                coinSprite.localScale = Vector3.one;
                coinSprite.DOLocalMove(coinSpriteAnchor.localPosition, 0.4f).OnComplete(() =>
                {
                    SoundManager.Instance.PlaySound("eat_coin");
                });
                // Returns the sprite to the pool once its 0.4 s flight ends.
                PoolUtils.Despawn(coinSprite, 0.4f);
                ratio = Mathf.RoundToInt(1 / Constants.RATIO_COIN_BONUS);
            }
            if (totalTimeRemaining <= 0)
            {
                clock.SetActive(false);
                StopCoroutine("RunTime");
                ShowCoin();
            }
            txtClock.text = Utils.ConvertSecondToTimer(totalTimeRemaining);
        }
    }

    /// <summary>
    /// Advances level progress before the other saves. SetCoin adds only the bonus, the difference
    /// between totalCoinEat and the coins collected in the level, while the best score is compared
    /// against the total including the bonus.
    /// </summary>
    private void ShowCoin()
    {        
        GameSharedPref.SetNextLevel(GameSharedPref.GetCurrentLevel());
        GameSharedPref.SetCoin(totalCoinEat - ControllerManager.Instance.totalCoinEat);

        GameSharedPref.SetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel(), totalCoinEat);
        txtHighest.text = "Highest : " + GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel());
        txtHighest.transform.DOLocalMoveY(68, 0.5f);
        // The interstitial ad appears only after the button panel finishes its slide.
        panelButton.DOLocalMoveY(-300, 0.5f).OnComplete(()=> {
            AdmobManager.Instance.ShowInterstitial();
        });


        GPSManager.Instance.PutLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel());
        GPSManager.Instance.PutHighestScore();
        // The reported time is read again from LevelManager, so it is the time left when the level
        // ended, not the counted-down value, which is 0 by now.
        GoogleAnalyticManager.Instance.ReportEvent(EventCategory.LevelPassed, "Level Passed : " + GameSharedPref.GetCurrentWorld() + "-" +
            GameSharedPref.GetCurrentLevel() + " || Coin : " + totalCoinEat + " || Highest : " +
            GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel()) + " || Time : " + 
            Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()));
    }

    public void OnClickMenu()
    {
        SoundManager.Instance.PlaySound("button_click");
        GameManager.Instance.ShowGooglePlus();
        Application.LoadLevel("MenuScene");
    }

    public void OnClickReplay()
    {
        SoundManager.Instance.PlaySound("button_click");
        GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickReplayGameVictory, "Level : " + GameManager.Instance.level);
        Application.LoadLevel("MainGameScene");
    }

    /// <summary>
    /// At MAX_LEVEL it moves to level 1 of the next world if that world is within MAX_WORLD; in the
    /// last world the current level stays the same before the scene loads.
    /// </summary>
    public void OnClickNext()
    {
        SoundManager.Instance.PlaySound("button_click");
        if (GameSharedPref.GetCurrentLevel() == GameSharedPref.MAX_LEVEL)
        {
            if(GameSharedPref.GetCurrentWorld() + 1 <= GameSharedPref.MAX_WORLD)
            {
                GameSharedPref.SetCurrentLevel(GameSharedPref.GetCurrentWorld() + 1, 1);
            }
        }else{
            GameSharedPref.SetCurrentLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel() + 1);
        }
        Application.LoadLevel("MainGameScene");
    }
}
