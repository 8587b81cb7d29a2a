/*
 * The widgets of one window. Show activates the whole view, so a window hides the parts it does
 * not want after base.Show; depth orders a pop-up above the window that opened it.
 */
using UnityEngine;

public class WindowView : MonoBehaviour
{
    public int depth;

    public virtual void Show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
