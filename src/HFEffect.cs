using Microsoft.Xna.Framework;

namespace GameEngine
{
    /// <summary>
    /// Base of the effects a manager advances once a frame; does nothing by default.
    /// </summary>
    public class HFEffect
    {
        public virtual void Update(GameTime gameTime)
        {
        }
    }
}
