// Stand-in for ex2D's exSpriteFont (ex2D sprite plug-in): a bitmap-font text that keeps its text and its top / bottom gradient colours.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text { get; set; } = "";
	public Color topColor { get; set; } = Color.white;
	public Color botColor { get; set; } = Color.white;
}
