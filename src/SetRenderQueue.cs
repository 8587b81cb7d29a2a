using UnityEngine;

public class SetRenderQueue : MonoBehaviour 
{
	public int renderQueueV = 3100;
	// Use this for initialization
	void Start () 
	{
		renderer.material.renderQueue = renderQueueV;
	}
}
