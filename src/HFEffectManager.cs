using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace GameEngine
{
    /// <summary>
    /// Updates a screen's effects in the order they were added.
    /// </summary>
    public class HFEffectManager
    {
        private List<HFEffect> effects = new List<HFEffect>();

        public void Add(HFEffect value)
        {
            effects.Add(value);
        }

        public void Update(GameTime gameTime)
        {
            foreach (HFEffect e in effects)
            {
                e.Update(gameTime);
            }
        }
    }
}
