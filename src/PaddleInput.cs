using Rewired;
using UnityEngine;

/// <summary>
/// Reads the controller of a player's paddle each frame: the "Horizontal" axis moves the paddle
/// and a press of "Action" triggers its action.
/// </summary>
[RequireComponent(typeof(Paddle))]
public class PaddleInput : MonoBehaviour
{
    private Paddle paddle;

    void Start()
    {
        paddle = GetComponent<Paddle>();
    }

    void Update()
    {
        // The Rewired player is the one of the paddle's playerIndex, set by GameManager.
        Player player = ReInput.players.GetPlayer(paddle.playerIndex);
        paddle.Move(player.GetAxis("Horizontal"));
        if (player.GetButtonDown("Action"))
        {
            paddle.TriggerAction();
        }
    }
}
