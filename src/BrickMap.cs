/*
 * Holds the BrickSet that child BrickPrefabSlots fall back to.
 */
using UnityEngine;

public class BrickMap : MonoBehaviour {
	public BrickSet Set;
}
