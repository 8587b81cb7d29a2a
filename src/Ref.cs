/*
 * The flag over a car: its name, team and health bar.
 */
using UnityEngine;

public class Ref : MonoBehaviour
{
    public UILabel nameLabel;
    public UISlider bloodBar;
    internal Transform target;
    internal TeamColor teamColor;
    internal float offsetY;

    public void Show(Transform t, TeamColor color, float offset, string name)
    {
        target = t;
        teamColor = color;
        offsetY = offset;
        nameLabel.text = name;
        bloodBar.value = 1f;
        SetVisible(true);
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActiveRecursively(visible);
    }

    public void SetProgress(float value)
    {
        bloodBar.value = value;
    }
}
