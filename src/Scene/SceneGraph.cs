/*
 * Keeps two root nodes, one for 3D objects, sprites and particle systems and one for text and
 * menus. Update, Draw and LoadGraphicsContent visit the scene root before the text root, so text
 * is drawn after the scene. Each Add method wraps its item in the matching node type and appends
 * it to one of the roots.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using GameEngine.Objects;
using GameEngine.Sprites;
using GameEngine.Text;
using GameEngine.Particles;
using GameEngine.Menu;

namespace GameEngine.Scene
{
    /// <summary>
    /// Class to perform traversals and render the node graph
    /// </summary>
    public class SceneGraph
    {
        private SceneNode sceneNode;
        private SceneNode textNode;


        public SceneNode SceneNode
        {
            get
            {
                return sceneNode;
            }
        }

        public SceneGraph()
        {
            sceneNode = new SceneNode();
            textNode = new SceneNode();
        }

        public void AddObject(HF3DObject newObject)
        {
            ObjectNode node = new ObjectNode(newObject);
            sceneNode.AddNode(node);
        }

        public void AddSprite(HFBasicSprite newSprite)
        {
            SpriteNode node = new SpriteNode(newSprite);
            sceneNode.AddNode(node);
        }

        public void AddText(HFText newText)
        {
            TextNode node = new TextNode(newText);
            textNode.AddNode(node);
        }

        public void AddParticle(HFParticleSystem newParticle)
        {
            ParticleNode node = new ParticleNode(newParticle);
            sceneNode.AddNode(node);
        }
     
        public void AddMenu(TextMenu newMenu)
        {
            // Each option text gets its own TextNode ahead of the MenuNode, so options update
            // before the menu does in each frame.
            for (int i = 0; i < newMenu.Options.Length; i++)
            {
                TextNode node = new TextNode(newMenu.Options[i]);
                textNode.AddNode(node);
            }
            MenuNode mNode = new MenuNode(newMenu);
            textNode.AddNode(mNode);
        }

        /// <summary>
        /// Only the option texts are added, one node per cell row by row, and no node updates the
        /// menu itself. An Item that is not an HFText gives a TextNode holding null.
        /// </summary>
        public void AddMenu(HF2DMenu menu)
        {
            for (int i = 0; i < menu.Options.GetLength(0); i++)
            {
                for (int j = 0; j < menu.Options.GetLength(1); j++)
                {
                    TextNode node = new TextNode(menu.Options[i,j].Item as HFText);
                    textNode.AddNode(node);
                }
            }
        }

        public void Update(GameTime gameTime)
       {
            sceneNode.Update(gameTime);
            textNode.Update(gameTime);
        }

        public void Draw(GraphicsDevice device)
        {
            sceneNode.Draw(device);
            textNode.Draw(device);
        }

        public void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            sceneNode.LoadGraphicsContent(device, content);
            textNode.LoadGraphicsContent(device, content);
        }

        public void Clear()
        {
            // Only the scene root is cleared; text and menu nodes remain.
            sceneNode.Clear();
        }
    }
}
