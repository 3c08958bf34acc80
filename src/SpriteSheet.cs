using UnityEngine;

/// <summary>
/// Animates a texture atlas of _uvTieX by _uvTieY frames at _fps frames per second.
/// </summary>
public class SpriteSheet : MonoBehaviour
{
	private Vector2 _size;
	private Renderer _myRenderer;
	
	public int _uvTieX = 1;
	public int _uvTieY = 1;

	public int _fps = 10;
	
     // Use this for initialization
     void Start ()
     {
         _size = new Vector2(1.0f / _uvTieX, 1.0f / _uvTieY);
         _myRenderer = renderer;
		
         if(_myRenderer == null)
         {
             enabled = false;
         }
     }
	
	int _lastIndex = -1;
     
     // Update is called once per frame
     void Update ()
     {
         // Wraps around the frame count; with 4x2 tiles at 10 fps, 1.25 s gives frame 12 % 8 = 4.
         int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
      
		if(index != _lastIndex)
		{
			//get return and move left
			int u = index % _uvTieX;
			//get width and move down
			int v = index / _uvTieX;
	
			// Rows count down from the top, as texture v starts at the bottom; frame 4 of 4x2 is u
			// 0, v 1, offset (0, 0).
			Vector2 offset = new Vector2(u * _size.x, 1.0f - _size.y - v * _size.y);
	
			_myRenderer.material.SetTextureOffset ("_MainTex", offset);
			_myRenderer.material.SetTextureScale ("_MainTex", _size);
			
			_lastIndex = index;
		}
     }
}
