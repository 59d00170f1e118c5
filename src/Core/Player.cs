/*
 * Tracks one player's lives, energy and paddles, and raises static events when a life is lost or
 * the energy changes. AddEnergy builds energy one hit at a time up to MaxEnergy; EnergyFill gives
 * it as a fraction, and Add links a paddle to this player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class Player
    {
        /// <summary>
        /// Number of hits that fills the energy.
        /// </summary>
        public const int MaxEnergy = 20;

        /// <summary>
        /// Static events, so one handler hears every player; the empty delegates let them be raised
        /// with no null check.
        /// </summary>
        public static event Action<Player> LiveLosed = delegate { };
        public static event Action<Player> OnEnergyChanged = delegate { };

        private int energy;

        public int Lives { get; set; }
        public bool crazy;
        /// <summary>
        /// When crazy mode ends; energy does not build before it.
        /// </summary>
        public float time;
        public List<Paddle> Paddles { get; } = new List<Paddle>();

        public int CurrentEnergy
        {
            get => energy;
            set
            {
                // Every set raises the event, even when the value is unchanged.
                energy = value;
                OnEnergyChanged(this);
            }
        }

        public bool energyFull => CurrentEnergy >= MaxEnergy;

        public void AddEnergy()
        {
            // No gain while Time.time is before time or once energy reaches 20; at 19, one call
            // brings it to 20 and further calls do nothing.
            if (Time.time < time || energyFull) return;
            CurrentEnergy++;
        }

        public float EnergyFill()
        {
            // The float cast avoids integer division: 5 gives 0.25, not 0.
            return (float)CurrentEnergy / MaxEnergy;
        }

        public void Add(Paddle paddle)
        {
            Paddles.Add(paddle);
            paddle.Player = this;
        }

        public void LoseLife()
        {
            // The event fires after the decrement, so handlers read the new count.
            Lives--;
            LiveLosed(this);
        }
    }
}
