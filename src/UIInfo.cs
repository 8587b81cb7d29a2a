/*
 * Scene-wide UI parts that UIManager finds at Awake: the full-screen fade and the car flags.
 */
using UnityEngine;

public class UIInfo : MonoBehaviour
{
    public CameraFade_final cameraFade;
    public CarUIFlag_final carUIFlag;
}
