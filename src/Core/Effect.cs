/*
 * Base for timed effects: Enable registers the effect with its manager and Disable removes it,
 * while subclasses decide when to end from Update.
 */
namespace Core
{
    public abstract class Effect
    {
        protected EffectManager manager;

        protected Effect(EffectManager manager)
        {
            this.manager = manager;
        }

        public abstract void Update();

        public virtual void Enable()
        {
            this.manager.Add(this);
        }
        public virtual void Disable()
        {
            this.manager.Remove(this);
        }
    }
}
