/*
 * Shows one player's energy on a fill Image. Start binds the player chosen by playerID and
 * subscribes to a static energy event, and Update also refreshes every frame. At full energy the
 * image takes fullColor and an EnergyParticle prefab loaded from Resources is spawned; in other
 * states the particle is removed.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
public class EnergyUpdater : MonoBehaviour {

    public int playerID;
    public Color fullColor;

    private Image image;
    private Player player;
    private Color baseColor;
    private GameObject prefab;
    private GameObject particle;
	// Use this for initialization
	void Start () {
        GameManager gm = GameManager.Instance;
        image = GetComponent<Image>();
        player = gm.Game.Players[playerID];
        baseColor = image.color;
        // The event is static and shared by all players, so OnDestroy must remove this handler.
        Player.OnEnergyChanged += Refresh;

        prefab = Resources.Load<GameObject>("EnergyParticle");

    }

    void Update()
    {
        Refresh(player);
    }

    void OnDestroy()
    {
        Player.OnEnergyChanged -= Refresh;
    }

    public void Refresh(Player player)
    {
        // Every updater receives each player's event, so calls for other players are ignored.
        if (player != this.player) return;

        image.fillAmount = player.EnergyFill();

        if (player.energyFull)
        {
            image.color = fullColor;
            // Each ball is checked in turn: a ball whose particlesCrazy is inactive spawns a
            // particle if none exists, and an active one removes it; the field keeps at most one
            // instance.
            foreach (var ball in GameManager.ListOfBalls)
            {
                if (!ball.particlesCrazy.activeSelf)
                {
                    if (!particle)
                    {
                        particle = Instantiate(prefab, this.transform);
                    }
                }
                else if (particle)
                {
                    Destroy(particle);
                }
            }
        }
        else if (player.CurrentEnergy == 0)
        {
            // The base color is restored only at zero energy; between zero and full the previous
            // color is kept.
            image.color = baseColor;
            if (particle)
            {
                Destroy(particle);
            }
        }
        else if (particle)
        {
            Destroy(particle);
        }
    }
}
