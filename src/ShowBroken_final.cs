/*
 * A damage overlay. OnEnable clears every crack and blood sprite. ShowInstantDamage makes all
 * cracks opaque and a damage-dependent number of blood sprites half visible, then restarts a timer
 * that waits one second and fades them all out over another second. A 2D particle effect is
 * switched separately for ongoing bleeding.
 */
using UnityEngine;
using System.Collections;

public class ShowBroken_final : MonoBehaviour
{
    public UISprite[] broken;
    public UISprite[] blood;
    public Particle2D particle2D;
    public const float Hide_Time = 1.0f;
    
    void OnEnable()
    {
        int n = broken.Length;
        for (int i = 0; i < n; i++)
        {
            broken[i].alpha = 0f;
        }

        int nn = blood.Length;
        for (int i = 0; i < nn; i++)
        {
            blood[i].alpha = 0f;
        }
    }
    
    public void ShowInstantDamage(int damageLevel)
    {
        foreach (UISprite item in broken)
        {
            item.alpha = 1;
        }
        // Level 0 still shows one blood sprite; level 5 with 3 sprites shows all 3.
        damageLevel = Mathf.Clamp(damageLevel, 1, blood.Length);
        for (int i = 0; i < damageLevel; i++)
        {
            blood[i].alpha = 0.5f;
        }
        // Coroutines started by name can be stopped by name. Restarting on each hit resets the
        // one-second wait.
        StopCoroutine("Hide");
        StartCoroutine("Hide");
    }
    
    private IEnumerator Hide()
    {
        yield return Yielder.GetWaitForSeconds(Hide_Time);
        for (int i = 0; i < broken.Length; i++)
        {
            TweenAlpha.Begin(broken[i].gameObject, Hide_Time, 0);
        }
        for (int i = 0; i < blood.Length; i++)
        {
            TweenAlpha.Begin(blood[i].gameObject, Hide_Time, 0);
        }
        
        yield break;
    }
    
    public void ShowConstantDamage()
    {
        particle2D.enabled = true;
    }
    
    public void StopShowBleeding()
    {
        if(particle2D.enabled == true)
            particle2D.enabled = false;
    }
}
