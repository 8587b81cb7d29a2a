/*
 * The flag over a car: its name and health bar; target is the car it marks.
 */
using UnityEngine;

public class Ref : MonoBehaviour
{
    public UILabel nameLabel;
    public UISlider bloodBar;
    internal Transform target;

    public void Show(Transform t, TeamColor color, float offset, string name)
    {
        target = t;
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
