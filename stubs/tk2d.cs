// Stand-in for 2D Toolkit (tk2d), which can't be had here: a text mesh holds its text and font and draws nothing.
using UnityEngine;

public class tk2dFontData : Object {}

public class tk2dTextMesh : MonoBehaviour {
	public string text;
	public tk2dFontData font;
}
