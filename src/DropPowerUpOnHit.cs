/*
 * On Awake it finds the Block on the same object and loads the normal and super power-up prefabs
 * from Resources into shared static arrays. While enabled it listens to the static Block.Destroyed
 * event. When its own block is destroyed by a GameObject sender, it works out the owning paddle
 * and may spawn a power-up at paddle height. The power-up's drop direction depends on that owner.
 */
using System.Linq;
using Core;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DropPowerUpOnHit : MonoBehaviour {
	Block block;

    public bool _micro_doublechance;

	// ReSharper disable once ConvertToConstant.Global
	public static GameObject[] PowerUpPrefab = null;
	// ReSharper disable once ConvertToConstant.Global
	public static GameObject[] SuperPowerUpPrefab = null;

	protected void Awake() {
		block = GetComponent<Block>();
	    // Only SuperPowerUpPrefab is checked, but both arrays are filled together, so loading
	    // happens once across all instances.
	    if (SuperPowerUpPrefab == null) {
	        PowerUpPrefab = Resources.LoadAll<GameObject>("PowerUps/Normal");
	        SuperPowerUpPrefab = Resources.LoadAll<GameObject>("PowerUps/Super");
	    }
	}

    protected void OnEnable() {
		Block.Destroyed += OnDestroyed;
	}

    protected void OnDisable() {
		Block.Destroyed -= OnDestroyed;
	}

	private void OnDestroyed(Block block, object sender) {
		// The event is static and fires for every block, so this filters out other blocks.
		if (block != this.block) {
			return;
		}
		var senderAsGameObject = sender as GameObject;

		if (!senderAsGameObject) {
			return;
		}

        Paddle owner = null;
        var senderAsBall = senderAsGameObject.GetComponent<Ball>();
        if (senderAsBall != null) {
            owner = senderAsBall.LastPaddle;
        }
        var ownedByPaddle = senderAsGameObject.GetComponent<OwnedByPaddle>();
        if (ownedByPaddle != null)
        {
            // OwnedByPaddle, when present, overrides the ball's LastPaddle.
            owner = ownedByPaddle.Owner;
        }
        // The direction is 1 for an owner whose playerIndex is not 0, and -1 for player 0 or no
        // owner.
        RandomPowerUp(owner && owner.playerIndex != 0? 1f : -1f);
	}

	private void RandomPowerUp(float dir) {
		// The integer Random.Range excludes its maximum, so values run 1 to 3 and a drop happens
		// one time in three.
		int randval = Random.Range(1, 4);

	    if (randval == 1) {
            // Only type 1 is super, so the chance is 1 in 3 with _micro_doublechance and 1 in 5
            // without it.
            int typeOfPowerUp = Random.Range(0, _micro_doublechance ? 3 : 5);
            int powerUpIndex = Random.Range(0, typeOfPowerUp == 1 ? SuperPowerUpPrefab.Length : PowerUpPrefab.Length);
		    SpawnPowerUpNow(powerUpIndex, typeOfPowerUp == 1 ?
                1: 0, dir);
	    }
	}

    private void SpawnPowerUpNow(int pwupNum, int type, float dir) {
        var prefab = type != 0 ? SuperPowerUpPrefab[pwupNum] : PowerUpPrefab[pwupNum];
        if (prefab != null) {
            // Uses the block's x and z with the y of the first paddle in GameManager.
            var obj = Instantiate(prefab, new Vector3(transform.position.x, GameManager.Instance.paddles.FirstOrDefault().transform.position.y, transform.position.z), prefab.transform.rotation).GetComponent<PowerUpBase>();
            // A negative dir reverses the drop direction.
            obj.DropSpeed *= dir;
        }
    }
}
