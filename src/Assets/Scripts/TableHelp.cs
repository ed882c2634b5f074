/*
 * Trigger zone that shows its message in the help panel when a Player-tagged collider enters and
 * hides the panel when it leaves.
 */
using UnityEngine;
using Rooster;

public class TableHelp : MonoBase
{
    public string message;

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(Tags.PLAYER))
        {
            PanelHelp.Instance.Show(message);
        }
    }

    public override void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag(Tags.PLAYER))
        {
            PanelHelp.Instance.Hide();
        }
    }
}
