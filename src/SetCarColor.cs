/*
 * Tints this object's own material, which renderer.material instantiates, with the given RGB
 * values.
 */
using UnityEngine;

public class SetCarColor : MonoBehaviour {
    internal void SetColor(float r, float g, float b)
    {
        renderer.material.color = new Color(r, g, b);
    }
} // class SetCarColor
