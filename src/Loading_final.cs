/*
 * Starts the match with the settings already stored in GlobalData.
 */
using UnityEngine;

public class Loading_final
{
    public static void LoadToGame()
    {
        Application.LoadLevel("GameScene");
    }
}
