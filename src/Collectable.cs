/*
 * A block whose Destroy costs only one hp per call.
 */
using UnityEngine;

public class Collectable : Block {
	public override void Destroy(object sender) {
		Damage(1, sender);
	}
}
