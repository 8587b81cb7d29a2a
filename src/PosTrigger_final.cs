/*
 * When something enters the trigger while it is active, this deactivates the parent's whole
 * hierarchy and reports the tutorial move step finished.
 */
using UnityEngine;

public class PosTrigger_final : MonoBehaviour
{
    Vector3 targetPos = new Vector3(0, 50, 0);
    void OnTriggerEnter(Collider other)
    {
        if (gameObject.active)
        {
            transform.parent.gameObject.SetActiveRecursively(false);
            Singleton<TutorialManager>.Instance.FinishedMove();
        }
    }
}
