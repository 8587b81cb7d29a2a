/*
 * Shows frames per second. Start creates a separate GUIText object near the top-left if none
 * exists. Update counts frames, and once real time moves past updateInterval it writes the average
 * rate, red below 20, yellow below 30, green otherwise. OnDisable destroys the display, and
 * OnEnable rebuilds it through Start.
 */
using UnityEngine;

[RequireComponent(typeof(GUILayer))]
public class ShowFPS : MonoBehaviour
{
    GUIText gui;
    float updateInterval = 1;

    float lastInterval;
    int frames = 0;

    void Start()
    {
        if (!gui)
        {
            GameObject go = new GameObject("FPS_Display");
            go.AddComponent("GUIText");
            go.transform.position = new Vector3(0.5f, 0, 100);
            gui = go.guiText;
            // GUIText position is in viewport units. The offset shifts the text left by half the
            // screen width from the centre, and up to 10 pixels below the top edge.
            gui.pixelOffset = new Vector2(-Screen.width / 2, Screen.height - 10);
            if (Screen.width > 1024)
            {
                gui.fontSize = 40;
            }
            else
            {
                gui.fontSize = 24;
            }
        }
    }


    /// <summary>
    /// Unity calls OnEnable before Start, so Start runs twice at first; the gui check stops a
    /// second display from being built.
    /// </summary>
    void OnEnable()
    {
        Start();
    }

    void Update()
    {
        frames++;
        // Real time is unaffected by timeScale. lastInterval starts at 0, so the first reading is
        // due one second after startup.
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 45 frames over 1.5 s gives 30.00, which shows green.
            float fps = frames / (timeNow - lastInterval);

            gui.text = fps.ToString("f2");
            if (fps < 20.0f)
            {
                gui.material.color = Color.red;
            }
            else if (fps < 30)
            {
                gui.material.color = Color.yellow;
            }
            else
            {
                gui.material.color = Color.green;
            }

            frames = 0;
            lastInterval = timeNow;
        }
    }


    void OnDisable()
    {
        if (gui)
        {
            DestroyImmediate(gui.gameObject);
        }
        // Clearing the reference lets the next OnEnable build a new display.
        gui = null;
    }
}
