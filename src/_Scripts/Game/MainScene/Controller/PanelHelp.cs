/*
 * Shows a help message by moving this object to a fixed on-screen spot and hides it by moving it
 * below. While it is shown, another Show is ignored and the old text stays.
 */
using Rooster;
using UnityEngine;

public class PanelHelp : SingletonGame<PanelHelp>
{
    public tk2dTextMesh txtHelp;

    private Transform trans;
    private bool isShow;

    private void Awake()
    {
        trans = transform;
    }

    public void Show(string message)
    {
        if (!isShow)
        {
            txtHelp.text = message;
            trans.localPosition = new Vector3(0, -2.76f, 10);

            isShow = true;
        }
    }

    public void Hide()
    {
        if (isShow)
        {
            isShow = false;

            trans.localPosition = new Vector3(0, -10, 10);
        }
    }
}
