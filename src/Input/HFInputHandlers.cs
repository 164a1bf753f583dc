using System.Collections.Generic;
using System.Collections.ObjectModel;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameEngine.Input
{
    // Mouse events: the pointer and the buttons in that step, or the movement or wheel change.
    public delegate void HFMouseClickHandler(Point position, Collection<HFMouseButton> buttons);
    public delegate void HFMouseHeldHandler(Point position, Collection<HFMouseButton> buttons);
    public delegate void HFMouseReleaseHandler(Point position, Collection<HFMouseButton> buttons);
    public delegate void HFMouseMoveHandler(Vector2 movement, GameTime gameTime);
    public delegate void HFMouseScrollHandler(int scroll, GameTime gameTime);

    // Keyboard events: the keys in that step as text, split as HFKeyboard sorts them.
    public delegate void HFKeyPressHandler(Dictionary<Keys, string> numbers,
        Dictionary<Keys, string> letters, Dictionary<Keys, string> functions,
        Dictionary<Keys, string> characters, GameTime gameTime);
    public delegate void HFKeyHeldHandler(Dictionary<Keys, string> numbers,
        Dictionary<Keys, string> letters, Dictionary<Keys, string> functions,
        Dictionary<Keys, string> characters, GameTime gameTime);
    public delegate void HFKeyReleaseHandler(Dictionary<Keys, string> numbers,
        Dictionary<Keys, string> letters, Dictionary<Keys, string> functions,
        Dictionary<Keys, string> characters, GameTime gameTime);
}
