using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start. The engine's scene files are not part of the scripts, so this builds each scene's
/// root objects in code when the scene is loaded: the loading page, the menu scene (UIScene) and
/// the match scene. Each part of a scene is built in the file named after it.
/// </summary>
public static partial class GameStart
{
    /// <summary>The scenes in build order; the first one is loaded at start.</summary>
    public static readonly string[] Scenes = { "Loading", "UIScene", "GameScene" };

    /// <summary>The user layer of the cars' triggers (GameStart.Cars).</summary>
    const int CarTriggerLayer = 8;

    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        // The project's layer collision matrix: the cars' triggers meet only each other.
        for (int i = 0; i < 32; i++)
            Physics.IgnoreLayerCollision(CarTriggerLayer, i, i != CarTriggerLayer);
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == Scenes[0])
            BuildLoading();
        else if (scene.name == Scenes[1])
            BuildMenu();
        else if (scene.name == Scenes[2])
            BuildMatch();
    }

    /// <summary>A new object under parent; inactive when asked, so its components can be wired before they wake.</summary>
    static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// A window with its view, named as the window: the view's fields are set by setup before
    /// either wakes, and fields left null get the engine's blank placeholders.
    /// </summary>
    static void Window<TWin, TView>(Transform parent, WindowName winName, Action<TView> setup = null)
        where TWin : WindowBase where TView : WindowView
    {
        GameObject go = Child(parent, winName.ToString(), false);
        TWin win = go.AddComponent<TWin>();
        win.winName = winName;
        GameObject viewGo = Child(go.transform, "view", false);
        TView view = viewGo.AddComponent<TView>();
        win.view = view;
        if (setup != null)
            setup(view);
        go.SetActive(true);
    }
}
