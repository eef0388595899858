// Stand-in for NGUI's UILabel: the text it shows and its colour, nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
}
