/*
 * Blocks register in GameManager.ListOfBlocks for their lifetime. Start picks the starting hp and,
 * in play mode only, loads the shared puff prefab and flags undestroyable blocks. Damage takes one
 * hp per call and raises Hitted. At zero hp, or on Destroy, the colliders are disabled, Destroyed
 * is raised, and the object is removed after its Woggle clip or at once. Each play-time method
 * returns early in the editor, where ExecuteInEditMode also runs it.
 */
using System;
using Core;
using UnityEngine;

[RequireComponent(typeof(Animation))]
[ExecuteInEditMode]
public class Block : MonoBehaviour {
	[SerializeField]
	private int hp = 1;

	public bool undestroyable;

	public AudioClip BrickHit;

	public static GameObject puff;

	public bool IsDestroyed { get; private set; }

    public int Hp {
        get { return hp; }
        set {
            hp = value;
        }
    }

    public static event Action<Block, object> Hitted = delegate { };
	public static event Action<Block, object> Destroyed = delegate { };

	private void Awake() {
		GameManager.ListOfBlocks.Add(this);
	}

	private void OnDestroy() {
		GameManager.ListOfBlocks.Remove(this);
	}

	private void Start() {
	    if (GetComponentInChildren<Renderer>().sharedMaterial != null &&
	        MapEditor.EditMode == string.Empty)
	    {
	        // Collectables and blocks whose material is named Col31 start with 3 hp and all others
	        // with 1, replacing the serialized value.
	        hp = (this is Collectable) || GetComponentInChildren<Renderer>().sharedMaterial.name == "Col31" ? 3 : 1;
	    }
        // ReSharper disable once UseNullPropagation
	    if (!Application.isPlaying) {
	        return;
	    }
	    if (!puff) { puff = Resources.Load<GameObject>("Particles/Puff"); }

		CountAsDestroyedIfUnbreakable();
	}

	private void CountAsDestroyedIfUnbreakable() {
	    // ReSharper disable once UseNullPropagation
	    if (!Application.isPlaying) {
	        return;
	    }
	    // Undestroyable blocks report IsDestroyed from the start, even though Damage and Destroy
	    // never remove them.
	    if (undestroyable) { IsDestroyed = true; }
	}

	public void Damage(int power, object sender) {
        // ReSharper disable once UseNullPropagation
	    if (!Application.isPlaying) {
	        return;
	    }
	    if (undestroyable) { return; }
		Hp--;
		Hitted(this, sender);

		// For example, a block with 3 hp reaches 0 on the third call and is destroyed.
		if (Hp <= 0) { DestroyCoroutine(sender); }
	}

	public virtual void Destroy(object sender) {
        // ReSharper disable once UseNullPropagation
	    if (!Application.isPlaying) {
	        return;
	    }
        if (undestroyable) { return; }
		DestroyCoroutine(sender);
	}

	private void DestroyCoroutine(object sender) {
        // ReSharper disable once UseNullPropagation
	    if (!Application.isPlaying) {
	        return;
	    }
	    IsDestroyed = true;

		foreach (var collider in GetComponentsInChildren<Collider>()) {
			collider.enabled = false;
		}

		Destroyed(this, sender);

		if (GetComponent<Animation>()) {
			GetComponent<Animation>().Play();
			Destroy(gameObject, GetComponent<Animation>()["Woggle"].length);
		} else {
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
