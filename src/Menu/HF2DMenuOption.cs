using GameEngine.Base2DObject;

namespace GameEngine.Menu
{
    /// <summary>
    /// One cell of an HF2DMenu, holding the object shown for it.
    /// </summary>
    public class HF2DMenuOption
    {
        private HF2DObject item;

        public HF2DObject Item
        {
            get { return item; }
        }

        public HF2DMenuOption(HF2DObject newItem)
        {
            item = newItem;
        }
    }
}
