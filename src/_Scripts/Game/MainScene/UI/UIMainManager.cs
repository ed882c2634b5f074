using Rooster;
using UnityEngine;

public class UIMainManager : SingletonGame<UIMainManager>
{
    public GameObject root;
    public PopupVictory popupVictory;

    public void ShowPopupVictory()
    {
        popupVictory.gameObject.SetActive(true);
        popupVictory.Show();
    }

    public void HideRoot()
    {
        root.SetActive(false);
    }
}
