/*
 * The glow animation over the prop button, shown while a prop is ready.
 */
using UnityEngine;

public class SpriteAnimation_final : MonoBehaviour
{
    public UISprite sprite;

    public void StartShow()
    {
        sprite.enabled = true;
    }

    public void StopShow()
    {
        sprite.enabled = false;
    }
}
