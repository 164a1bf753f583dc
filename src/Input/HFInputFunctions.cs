using System.Collections.ObjectModel;

using Microsoft.Xna.Framework.Input;

namespace GameEngine.Input
{
    /// <summary>
    /// Turns raw button states into the press, held, release and idle steps the devices report.
    /// </summary>
    public static class HFInputFunctions
    {
        /// <summary>
        /// The five buttons in HFMouseButton order: Pressed where down, Idle where up.
        /// </summary>
        public static Collection<HFPressedState> MousePressedStateArray(MouseState state)
        {
            ButtonState[] buttons = { state.LeftButton, state.MiddleButton, state.RightButton,
                state.XButton1, state.XButton2 };
            Collection<HFPressedState> states = new Collection<HFPressedState>();
            foreach (ButtonState b in buttons)
            {
                if (b == ButtonState.Pressed)
                    states.Add(HFPressedState.Pressed);
                else
                    states.Add(HFPressedState.Idle);
            }
            return states;
        }

        /// <summary>
        /// Merges this frame's raw state with the stored one: a button going down is Pressed,
        /// staying down Held, coming up Released and staying up Idle.
        /// </summary>
        public static HFPressedState CheckPressedState(HFPressedState raw, HFPressedState stored)
        {
            bool wasDown = stored == HFPressedState.Pressed || stored == HFPressedState.Held;
            if (raw == HFPressedState.Pressed)
            {
                if (wasDown)
                    return HFPressedState.Held;
                return HFPressedState.Pressed;
            }
            if (wasDown)
                return HFPressedState.Released;
            return HFPressedState.Idle;
        }
    }
}
