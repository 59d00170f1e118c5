// Plain stand-in for the Rewired input plug-in; not the real thing. The host feeds input with SetAction.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerManager players = new();
        internal static void Reset() => players.list.Clear();
    }

    public class PlayerManager
    {
        internal readonly List<Player> list = new();
        // Players are made on demand, so index 0 always exists.
        public IList<Player> Players { get { GetPlayer(0); return list; } }
        public Player GetPlayer(int id) { while (list.Count <= id) list.Add(new Player(list.Count)); return list[id]; }
    }

    public class Player
    {
        class State { public float value, before; public int frame = -1; }
        readonly Dictionary<string, State> actions = new();
        public readonly int id;
        internal Player(int id) => this.id = id;
        State Get(string a) => actions.TryGetValue(a, out var s) ? s : actions[a] = new State();
        // 1 = pressed, 0 = released, -1 = negative side of an axis. A change made between frames
        // belongs to the next frame (Time.frameCount + 1): Down/Up hold only during that frame.
        public void SetAction(string action, float value)
        {
            var s = Get(action);
            if (s.value == value) return;
            s.before = s.value; s.value = value; s.frame = Time.frameCount + 1;
        }
        public float GetAxis(string action) => Get(action).value;
        public bool GetButton(string action) => Get(action).value > 0;
        public bool GetNegativeButton(string action) => Get(action).value < 0;
        public bool GetButtonDown(string action) { var s = Get(action); return s.frame == Time.frameCount && s.value > 0 && s.before <= 0; }
        public bool GetButtonUp(string action) { var s = Get(action); return s.frame == Time.frameCount && s.value <= 0 && s.before > 0; }
    }
}
