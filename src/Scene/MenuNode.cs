/*
 * Scene node wrapping a text menu: loading and updating reach the menu first and then any child
 * nodes. Draw is not overridden, so only children draw; the option texts draw through the
 * TextNodes that SceneGraph adds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using GameEngine.Menu;

namespace GameEngine.Scene
{
    public class MenuNode : Node
    {
        private TextMenu myMenu;

        public MenuNode(TextMenu newMenu)
        {
            myMenu = newMenu;
        }

        public override void LoadGraphicsContent(GraphicsDevice device,
        ContentManager content)
        {
            myMenu.LoadContent(device, content);
            base.LoadGraphicsContent(device, content);
        }

        public override void Update(GameTime gameTime)
        {
            myMenu.Update(gameTime);
            base.Update(gameTime);
        }
    }
}
