using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// The mode being played and its players, each starting with the same lives.
    /// </summary>
    public class Game
    {
        public Mode Mode { get; }
        public List<Player> Players { get; } = new List<Player>();

        public Game(Mode mode, int lives)
        {
            Mode = mode;
            for (int i = 0; i < mode.players; i++)
            {
                Players.Add(new Player { Lives = lives });
            }
        }
    }
}
