using Microsoft.Xna.Framework;

namespace GameEngine.Menu
{
    /// <summary>
    /// A grid of options; the selection moves by rows and columns, wrapping at the edges, and the
    /// selected item is highlighted as in TextMenu.
    /// </summary>
    public class HF2DMenu
    {
        private HF2DMenuOption[,] options;
        private int row;
        private int column;
        private Color highlight = Color.Yellow;

        public HF2DMenuOption[,] Options
        {
            get { return options; }
        }

        public HF2DMenuOption Selected
        {
            get { return options[row, column]; }
        }

        public HF2DMenu(HF2DMenuOption[,] newOptions)
        {
            options = newOptions;
            Highlight();
        }

        public void Move(int rows, int columns)
        {
            int height = options.GetLength(0);
            int width = options.GetLength(1);
            row = ((row + rows) % height + height) % height;
            column = ((column + columns) % width + width) % width;
            Highlight();
        }

        private void Highlight()
        {
            foreach (HF2DMenuOption o in options)
            {
                o.Item.Color = Color.White;
            }
            Selected.Item.Color = highlight;
        }
    }
}
