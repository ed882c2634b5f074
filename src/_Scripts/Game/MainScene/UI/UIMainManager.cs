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

    // the pause button: shows the settings popup's root, then pauses
    public void ShowPopupSettings()
    {
        root.SetActive(true);
        PopupSettings.Instance.Show();
    }

    public void HideRoot()
    {
        root.SetActive(false);
    }
}
