/*
 * A plain Node used as a root container, with no behaviour of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using GameEngine.Objects;

namespace GameEngine.Scene
{
    public class SceneNode : Node
    {

    }
}
