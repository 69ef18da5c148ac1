/*
 * Scrolls this renderer's main texture offset along X by scrollSpeed per second of game time.
 */
using UnityEngine;

public class xichMove : MonoBehaviour 
{
	public float scrollSpeed;
	public Renderer rend;

	void Start()
	{
		rend = GetComponent<Renderer>();

	}
	
	void Update() 
	{
		float offset = Time.time * scrollSpeed;
		rend.material.SetTextureOffset("_MainTex", new Vector2 (offset, 0f));
	}
}
