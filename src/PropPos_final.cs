/*
 * Taking a prop deactivates the trigger, and a coroutine reactivates it after cd seconds, 5 by
 * default.
 */
using UnityEngine;
using System.Collections;

public class PropPos_final : MonoBehaviour
{
    public GameObject trigger;
    public float cd=5f;
    public void OnGetProp()
    {
        trigger.SetActiveRecursively(false);
        StartCoroutine(ReviveProp());
    }
    IEnumerator ReviveProp()
    {
        yield return Yielder.GetWaitForSeconds(cd);
        trigger.SetActiveRecursively(true);
    }
}
