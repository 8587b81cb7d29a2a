/*
 * One recorded moment of a replay, taken at time; Apply plays it back.
 */
using System.Collections;

public class ReplayRecord_final
{
    public float time;

    public virtual IEnumerator Apply()
    {
        yield break;
    }
}
