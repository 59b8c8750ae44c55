// Replacement for the SpriteText plug-in: a text label with a colour.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	public void SetColor(Color c) { color = c; }
}
