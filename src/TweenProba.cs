/*
 * Empty MonoBehaviour with only a parameterless constructor; it adds no behaviour.
 */
using UnityEngine;

public class TweenProba : MonoBehaviour {
	public TweenProba() {}
}
