// Stand-in for NGUI's UILabel, a UI renderer: a plain component that holds the label's text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
