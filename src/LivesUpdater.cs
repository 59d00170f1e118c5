/*
 * Shows one player's life count in a child Text. The BeatPlayer objective uses a "P<n>" prefix and
 * other objectives omit it. Start writes the prefixed form once.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LivesUpdater : MonoBehaviour {

    public int playerID;

    private Text text;
    private Player player;
    private GameManager gm;
	// Use this for initialization
	void Start ()
    {

        gm = GameManager.Instance;

        player = gm.Game.Players[playerID];
        text = GetComponentInChildren<Text>();
        text.text = "P" + (playerID + 1) + " Lives: " + player.Lives;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (gm.Mode.objective == Mode.Objective.BeatPlayer)
        {
            // Comparing first skips the assignment when the text is unchanged. The label is still
            // rebuilt each frame.
            if (text.text == "P" + (playerID+1) + " Lives: " + player.Lives) return;
            text.text = "P" + (playerID + 1) + " Lives: " + player.Lives;
        }
        else
        {
            if (text.text == "Lives: " + player.Lives) return;
            text.text = "Lives: " + player.Lives;
        }
    }
}
