/*
 * Hands out car flags from a fixed array and shows or hides a single target arrow.
 */
using UnityEngine;

public class CarUIFlag_final : MonoBehaviour {
	
	public Ref[] carFlags;
	public TargetArrow targetArrow;
	
	int idx=0;
	
	public void UseTargetFlag(Transform t,float offset=5)
	{
		targetArrow.Show(t,offset);
	}
	
	public void HideTargetFlag()
	{
		targetArrow.SetVisible(false);
	}
	
	/// <summary>
	/// Each call takes the next slot in order and returns the flag it just showed. Slots are not
	/// reused.
	/// </summary>
	public Ref UseFlag(Transform t,TeamColor color,float offset,string name)
	{
		carFlags[idx].Show(t,color,offset,name);
		idx++;
		return carFlags[idx-1];
	}
	
	/// <summary>
	/// Every flag attached to the given target is switched.
	/// </summary>
	public void SetVisible(Transform target,bool visible)
	{
		for(int i=0;i<carFlags.Length;i++)
		{
			if(carFlags[i].target==target)
			{
				carFlags[i].SetVisible(visible);
			}
		}
	}
}
