#if UNITY_5_3_OR_NEWER
using UnityEngine;
#endif

namespace Core
{
    /// <summary>
    /// Mode is class used to describe physical behavior and parameters of starting fighters
    /// </summary>
    public class Mode
    {
        /// <summary>
        /// Game objective defining game over conditions and points reward
        /// </summary>
        public enum Objective
        {
            /// <summary>
            /// Players of each team score points for destroying bricks. Game over when all bricks destroyed
            /// </summary>
            DestroyBricks,

            /// <summary>
            /// Players score points for destroying each other. Game over when all (BOSS mode - famous) shapes destroyed
            /// </summary>
            DestroyShapes,

            /// <summary>
            /// Players score points for destroying each other. Game over when all other players are destroyed
            /// </summary>
            BeatPlayer
        }

        /// <summary>
        /// Game objective
        /// </summary>
        public Objective objective;

        /// <summary>
        /// Tutorial mode - to show how to play (texts will appear)
        /// </summary>
        public bool tutorial;

        /// <summary>
        /// PONG mode - no weapons and bonuses, only controllers
        /// </summary>
        public bool pong;

        /// <summary>
        /// BOSS mode - special attacks for different weapons and shapes. Only makes sense with DestroyShapes objective
        /// </summary>
        public bool boss;

        /// <summary>
        /// Amount of players to start. At least 1 player must be specified for each team
        /// </summary>
        public byte players = 1;

        /// <summary>
        /// Initialize Mode with a given game objective and one (default) player
        /// </summary>
        /// <param name="objective">Game objective</param>
        public Mode(Objective objective)
        {
            this.objective = objective;
        }

        /// <summary>
        /// Determines whether two modes are equal
        /// </summary>
        /// <param name="a">First mode</param>
        /// <param name="b">Second mode</param>
        /// <returns>True if two modes are equal</returns>
        public static bool operator ==(Mode a, Mode b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.objective == b.objective && a.pong == b.pong && a.tutorial == b.tutorial && a.boss == b.boss && a.players == b.players;
        }

        /// <summary>
        /// Determines whether two modes are not equal
        /// </summary>
        /// <param name="a">First mode</param>
        /// <param name="b">Second mode</param>
        /// <returns>True if two modes are not equal</returns>
        public static bool operator !=(Mode a, Mode b)
        {
            return !(a == b);
        }
    }
}
