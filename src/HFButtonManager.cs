/*
 * Keeps buttons in a list and, on each Update, passes the game time and the same mouse object to
 * every button in the order added. A button added twice is updated twice, and Remove drops only
 * its first entry.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using GameEngine.Input;

namespace GameEngine
{
    public class HFButtonManager
    {
        private List<HFButton> buttons = new List<HFButton>();

        public void Add(HFButton value)
        {
            buttons.Add(value);
        }

        public void Remove(HFButton value)
        {
            buttons.Remove(value);
        }

        public void Update(GameTime gameTime, HFMouse mouse)
        {
            foreach (HFButton b in buttons)
            {
                b.Update(gameTime, mouse);
            }
        }
}
}
