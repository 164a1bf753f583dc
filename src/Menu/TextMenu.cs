using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Text;

namespace GameEngine.Menu
{
    /// <summary>
    /// Text options laid out one under another, the selected one highlighted. The options load,
    /// update and draw as the screen's or scene's own objects.
    /// </summary>
    public class TextMenu
    {
        private HFText[] options;
        private int selected;
        private Color highlight = Color.Yellow;

        public HFText[] Options
        {
            get { return options; }
        }

        public int Selected
        {
            get { return selected; }
        }

        public TextMenu(string fontAsset, Vector2 position, float spacing, string[] items)
        {
            options = new HFText[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                options[i] = new HFText(fontAsset, items[i]);
                options[i].Position = position + new Vector2(0, spacing * i);
            }
            Highlight();
        }

        /// <summary>
        /// Moving the selection recolours at once, since a Screen never calls the menu's Update.
        /// </summary>
        public void SelectNext()
        {
            selected = (selected + 1) % options.Length;
            Highlight();
        }

        public void SelectPrevious()
        {
            selected = (selected + options.Length - 1) % options.Length;
            Highlight();
        }

        public void LoadContent(GraphicsDevice device, ContentManager content)
        {
            Highlight();
        }

        public void Update(GameTime gameTime)
        {
            Highlight();
        }

        private void Highlight()
        {
            for (int i = 0; i < options.Length; i++)
            {
                if (i == selected)
                    options[i].Color = highlight;
                else
                    options[i].Color = Color.White;
            }
        }
    }
}
