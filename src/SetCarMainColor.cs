/*
 * For slave cars, disabling saves the current material and swaps in slaveUIMat, and enabling puts
 * the saved one back. Other cars tint their shared material white or light gray, which affects
 * every renderer sharing it.
 */
using UnityEngine;

public class SetCarMainColor : MonoBehaviour 
{
	public Material slaveUIMat;
	public bool isSlaveCar;
	private Material defaultMat;
	// Use this for initialization
	public void Awake () {
		if(!isSlaveCar)
		{
			EnableCarColor(true);
		}
	}
	
	public void EnableCarColor(bool vis)
	{
		if(isSlaveCar)
		{
			if(vis)
			{
				// defaultMat is set only by an earlier call with false.
				renderer.material = defaultMat;
			}
			else
			{
				defaultMat = renderer.material;
				renderer.material = slaveUIMat;

			}
		}
		else
		{
			if(vis)
			{
				renderer.sharedMaterial.color = Color.white;
			}
			else
			{
				renderer.sharedMaterial.color = new Color(0.9f,0.9f,0.9f,1f);
			}
		}
	}
}
