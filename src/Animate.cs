/*
 * Declares an empty component that adds no behaviour where attached.
 */
using UnityEngine;

public class Animate : MonoBehaviour {
}
