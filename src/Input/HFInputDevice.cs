using Microsoft.Xna.Framework;

namespace GameEngine.Input
{
    /// <summary>
    /// Base of the devices that an HFInputManager starts once and then polls every frame.
    /// </summary>
    public abstract class HFInputDevice
    {
        internal abstract void Initialize();

        internal abstract void Update(GameTime gameTime);
    }
}
