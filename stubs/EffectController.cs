// Stand-in for the particle effects renderer on "EffectClient": it keeps the name of the last effect asked
// for, so that the host can print it.
using UnityEngine;

public class EffectController : MonoBehaviour {
	public string lastEffect;
	public void OnEffect(string effectName) {
		lastEffect = effectName;
	}
}
