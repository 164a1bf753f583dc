using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace GameEngine.Input
{
    /// <summary>
    /// Starts and polls a screen's input devices in the order they were added.
    /// </summary>
    public class HFInputManager
    {
        private List<HFInputDevice> devices = new List<HFInputDevice>();

        public void AddDevice(HFInputDevice value)
        {
            devices.Add(value);
        }

        public void Initialize()
        {
            foreach (HFInputDevice d in devices)
            {
                d.Initialize();
            }
        }

        public void Update(GameTime gameTime)
        {
            foreach (HFInputDevice d in devices)
            {
                d.Update(gameTime);
            }
        }
    }
}
