/*
 * Scrolls the renderer's main texture by moveSpeedVector units per second, using the renderer's
 * own material instance.
 */
using UnityEngine;

public class TexMover : MonoBehaviour
{
	private const string texName			= "_MainTex";
	
	public Vector2 moveSpeedVector;
	
	private Material mainMat;
	private Vector2 currentOffset;
	
	void Start()
	{
		mainMat = gameObject.renderer.material;
		currentOffset = mainMat.GetTextureOffset(texName);
	}
	
	void Update()
	{
		// The offset is applied before it advances, so each frame shows the position computed on
		// the previous frame.
		mainMat.SetTextureOffset(texName, currentOffset);
		currentOffset += moveSpeedVector * Time.deltaTime;
	}
}
