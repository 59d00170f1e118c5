using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// Holds the active effects of a ball or paddle.
    /// </summary>
    public class EffectManager
    {
        public readonly List<Effect> effects = new List<Effect>();

        public void Add(Effect effect)
        {
            effects.Add(effect);
        }

        public void Remove(Effect effect)
        {
            effects.Remove(effect);
        }

        public void Update()
        {
            // Walking backwards keeps the indices valid when an effect disables itself.
            for (int i = effects.Count - 1; i >= 0; i--)
            {
                effects[i].Update();
            }
        }

        public Effect[] ToArray()
        {
            return effects.ToArray();
        }
    }
}
