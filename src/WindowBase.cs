/*
 * Base of every window. Awake adds the window to UIManager under winName. Register, which binds
 * the view's buttons, runs once when the view is first shown, since some windows bind to match
 * objects made after the scene's Awake calls. A window shown over a caller is a pop-up: hiding it
 * hands control back to the caller through UIManager.PopWinBack.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour
{
    public WindowView view;
    public WindowName winName;
    public bool isShowFeatureView;
    internal bool isShowing;
    internal WindowBase callerWin;
    private bool isRegistered;

    public virtual void Awake()
    {
        Singleton<UIManager>.Instance.AddWindow(winName, this);
    }

    protected virtual void Register()
    {
    }

    public virtual void Show()
    {
        Debug.Log("Show window: " + winName);
        isShowing = true;
        view.Show();
        if (!isRegistered)
        {
            isRegistered = true;
            Register();
        }
    }

    public void Show(WindowBase caller)
    {
        callerWin = caller;
        Show();
    }

    public virtual void Hide()
    {
        isShowing = false;
        view.Hide();
        if (callerWin)
        {
            WindowBase caller = callerWin;
            callerWin = null;
            Singleton<UIManager>.Instance.PopWinBack(caller);
        }
    }

    public virtual void OnEscape()
    {
    }

    public virtual void ChildWinBack(WindowBase child)
    {
    }
}
