using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using GameEngine.Input;
using GameEngine.Sprites;

namespace GameEngine
{
    public delegate void HFButtonClickHandler(HFButton button, GameTime gameTime);

    /// <summary>
    /// A sprite that raises OnClick when the left button goes down over its drawn rectangle.
    /// </summary>
    public class HFButton : HFSprite
    {
        public event HFButtonClickHandler OnClick;

        // The left button as it was last frame, so holding it down clicks only once.
        private bool leftWasDown;

        public HFButton(string myAsset) : base(myAsset)
        {
        }

        /// <summary>
        /// Reads the state the mouse polled this frame; without a mouse nothing happens.
        /// </summary>
        public void Update(GameTime gameTime, HFMouse mouse)
        {
            if (mouse == null)
            {
                return;
            }
            MouseState state = mouse.MouseState;
            bool leftDown = state.LeftButton == ButtonState.Pressed;
            Rectangle bounds = new Rectangle((int)(Position.X + positionOffset.X), (int)(Position.Y + positionOffset.Y),
                (int)(Size.X * (scale.X)), (int)(Size.Y * (scale.Y)));

            if (leftDown && !leftWasDown && bounds.Contains(state.X, state.Y) && OnClick != null)
            {
                OnClick(this, gameTime);
            }
            leftWasDown = leftDown;
        }
    }
}
