/*
 * Turns the object every frame to face the main camera; both transforms are cached in Start.
 */
using UnityEngine;

public class Prop3dUI_final : MonoBehaviour 
{
	Transform mTransform;
    Transform cam;
	void Start () 
    {
        mTransform = transform;
        cam = Camera.main.transform;
	}
	
	void Update () 
    {
        mTransform.LookAt(cam);
	}
}
