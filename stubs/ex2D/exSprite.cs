// Stand-in for ex2D's exSprite (ex2D sprite plug-in): a sprite that keeps its atlas, frame index, colour and scale.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public exAtlas atlas { get; private set; }
	public int index { get; private set; }
	public Color color { get; set; } = Color.white;
	public Vector2 scale { get; set; } = new Vector2(1f, 1f);

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
	{
		this.atlas = atlas;
		this.index = index;
	}
}
