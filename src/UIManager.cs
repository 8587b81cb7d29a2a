/*
 * Keeps a registry of windows keyed by WindowName and tracks which one is current, so that every
 * show, pop-up, back and switch request goes through it. Windows are registered with AddWindow and
 * then looked up by name. ShowWin makes a window current at once, ShowPopWin layers a window above
 * the current one at a higher depth, and PopWinBack returns to a caller. ChangeToNextWin waits for
 * the current window to finish hiding before it shows the next, and Escape is forwarded to the
 * current window each frame outside tutorials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Found once by scene search in Awake; it stays null if the scene holds no UIInfo.
    /// </summary>
    internal UIInfo info;

    /// <summary>
    /// Receives Escape and acts as parent for pop-ups; it is null until ShowWin or PopWinBack sets
    /// it.
    /// </summary>
    internal WindowBase currentWin;
    //Window map, WindowName-WindowBase.
    Dictionary<WindowName, WindowBase> windowMap = new Dictionary<WindowName, WindowBase>();

    void Awake()
    {
        info = (UIInfo)FindObjectOfType(typeof(UIInfo));
    }

    /// <summary>
    /// Insert the window on initialization phase.
    /// </summary>
    public void AddWindow(WindowName winName, WindowBase winBase)
    {
        // Null windows and duplicate names are logged and ignored, so the first registration for a
        // name stays.
        if (winBase == null)
        {
            Debug.LogError("[UIManager::AddWindow()] winBase is null! " + winName);
            return;
        }
        if (windowMap.ContainsKey(winName))
        {
            Debug.LogError("[UIManager::AddWindow()] ContainsKey! " + winName);
            return;
        }
        windowMap.Add(winName, winBase);
    }

    public WindowBase GetWindowByName(WindowName winName)
    {
        WindowBase winBase;
        // TryGetValue leaves winBase null for an unknown name, so that case is logged and null is
        // passed back to the caller.
        windowMap.TryGetValue(winName, out winBase);
        if (winBase == null)
        {
            Debug.LogError("[UIManager::GetWindowByName()] " + winName);
            return null;
        }
        return winBase;
    }

    public void DeleteWin(WindowName winName)
    {
        // Only the map entry goes; currentWin is left as it was.
        if (windowMap.ContainsKey(winName))
        {
            windowMap.Remove(winName);
        }
        else
        {
            Debug.LogError("[UIManager::DeleteWin()]  " + winName);
        }
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !TutorialManager.isInTut && currentWin)
            currentWin.OnEscape();
    }


    #region External Interface
    public WindowBase ShowWin(WindowName winName)
    {
        Debug.LogError("ShowWin(): " + winName);
        var win = GetWindowByName(winName);
        ShowWin(win);
        return win;
    }


    public void ShowWin(WindowBase win)
    {
        // An already showing window is left alone, and currentWin is not switched to it.
        if (win.isShowing == true)
        {
            return;
        }
        currentWin = win;
        win.Show();
    }


    public void ShowPopWin(WindowBase win, bool isSingle = true)
    {
        if( win == null || currentWin == null)
        {
            return;
        }
        if (win.isShowing == false)
        {
            // With isSingle, nothing opens while the current window has a callerWin set, so only
            // one pop-up level stacks.
            if( isSingle && currentWin.callerWin)
            {
                return;
            }
            if (currentWin.isShowFeatureView)
            {
                Platform.HideFeatureView();
            }
            // The parent depth is read before the switch, so the pop-up sits 10 above it; a parent
            // at depth 5 gives 15.
            int depth = currentWin.view.depth;
            win.Show(currentWin);
            currentWin = win;
            currentWin.view.depth = depth + 10;
        }
    }
    public void ShowPopWin(WindowName win, bool isSingle = true)
    {
        // Needs currentWin to be set, since its winName is read before any check.
        if (currentWin.winName != win)
        {
            ShowPopWin(GetWindowByName(win), isSingle);
        }
    }

    public void PopWinBack(WindowBase win)
    {
        WindowBase childWin = currentWin;
        currentWin = win;
        win.ChildWinBack(childWin);
    }

    public void ChangeToNextWin(WindowBase nextWin)
    {
        StartCoroutine(ChangeWin(nextWin));
    }
    public void ChangeToNextWin(WindowName nextWin)
    {
        ChangeToNextWin(GetWindowByName(nextWin));

        // The MainWin ad and event fire at once, while the window switch is still pending in the
        // coroutine.
        if(nextWin == WindowName.MainWin)
        {
            MyAdAndPayTool.ShowFullScreenAd(MyAdAndPayTool.AdShowType.TableScreenAd01, 0f, true);
            MyAdAndPayTool.LogEvent("go first page", string.Empty);
        }
        
    }
    #endregion

    IEnumerator ChangeWin(WindowBase nextWin)
    {
        currentWin.Hide();
        // Polled once per frame, so the next window appears only after the hide completes;
        // currentWin must be non-null.
        while (currentWin.isShowing)
        {
            yield return null;
        }
        currentWin = nextWin;
        nextWin.Show();
    }


    #region T3win123
    public GameObject LoadUI(string path)
    {
        var prefab = Resources.Load(path) as GameObject;
        return NGUITools.AddChild(this.gameObject, prefab);
    }
    #endregion


    /// <summary>
    /// True only when currentWin is registered in the map under MainWin.
    /// </summary>
    public bool IsInMenu()
    {
        if(currentWin != null)
        {
            foreach(var win in windowMap)
            {
                if(win.Value == currentWin)
                {
                    if(win.Key == WindowName.MainWin)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsInGarage()
    {
        if (currentWin != null)
        {
            foreach (var win in windowMap)
            {
                if (win.Value == currentWin)
                {
                    {
                        if (win.Key == WindowName.GarageWin)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

}
