/*
 * Ordered child list with Collection<Node>'s standard add, remove and enumeration behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.ObjectModel;

namespace GameEngine.Scene
{
    public class NodeCollection : Collection<Node>
    {
    }
}
