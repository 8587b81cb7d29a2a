/*
 * Swaps the renderer's main texture to a wrecked look on CarDie, saving the normal one so
 * CarRespawn can put it back.
 */
using UnityEngine;

public class ChangeCarDieTexture_final : MonoBehaviour
{
	public Texture carDieTexture;
	private Texture carNormalTexture;
	
	public void CarDie()
	{
		carNormalTexture = renderer.material.mainTexture;
		renderer.material.mainTexture = carDieTexture;
	}
	
	public void CarRespawn()
	{
		renderer.material.mainTexture = carNormalTexture;
	}
}
