/*
 * Holds the placement state shared by 2D objects: position, unscaled size, scale, tint color and
 * an alignment code that picks which point of the drawn rectangle sits at Position. Setting Size,
 * Scale or Alignment reruns SetAlignment, so the offset follows the latest size and scale. Draw,
 * LoadGraphicsContent and Update do nothing here, and subclasses supply them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameEngine.Base2DObject
{
    public class HF2DObject
    {
        /// <summary>
        /// Reference point of the object; drawing starts the rectangle at Position plus
        /// positionOffset.
        /// </summary>
        protected Vector2 position = new Vector2(0, 0);

        /// <summary>
        /// Shift from Position to the rectangle's top-left corner, written only by SetAlignment.
        /// </summary>
        protected Vector2 positionOffset = new Vector2(0, 0);

        protected Vector2 size = new Vector2(0, 0);

        protected Vector2 scale = new Vector2(1,1);

        protected string myAsset;
        
        protected Color color = Color.White;

        protected SpriteBatch myBatch;

        /// <summary>
        /// The default 8 gives a zero offset, so Position is the top-left corner.
        /// </summary>
        protected int alignment = 8;

        public virtual Vector2 Position
        {
            get { return position;}
            set {position = value;}
        }

        public virtual Vector2 Size
        {   
            get { return size; }
            set 
            { 
                size = value;
                SetAlignment(alignment);
            }
        }

        public virtual Vector2 Scale
        {
            get { return scale;}
            set{
                scale = value;
                SetAlignment(alignment);
            }
        }

        public virtual Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public virtual int Alignment
        {
            get { return alignment; }
            set 
            {
                // Codes outside 0 to 8 are still stored, but they keep the previous offset,
                // because the reset is skipped and no case matches.
                SetAlignment(value);
            }
        }

        public virtual Vector2 Offset
        {
            get {return positionOffset;}
        }

        public virtual void Draw(GraphicsDevice device) { }

        public virtual void LoadGraphicsContent(GraphicsDevice device, ContentManager content) { }

        public virtual void Update(GameTime gameTime) { }

         /// <summary>
         /// Each alignment from 0 to 8 starts from a zero offset and its case writes the axes it
         /// shifts; negative offsets move the drawn rectangle left and up from Position.
         /// </summary>
         protected virtual void SetAlignment(int value)
         {
             alignment = value;
             if (value >= 0 && value <= 8)
                 positionOffset = Vector2.Zero;
             // Codes 0-2 put Position on the bottom edge, 3-5 on the vertical middle and 6-8 on
             // the top; within each group the first code puts it on the right edge, the second on
             // the horizontal centre and the third on the left. For example, code 4 with size
             // 64x32 and scale 1 gives offset (-32, -16), which centres the rectangle on Position.
             switch (value)
             {
                 case 0:
                     positionOffset.X = - (size.X * scale.X);
                     positionOffset.Y = - (size.Y * scale.Y);
                     break;
                 case 1:
                     positionOffset.X = - (size.X * scale.X) / 2;
                     positionOffset.Y = - (size.Y * scale.Y);
                     break;
                 case 2:
                     positionOffset.Y = - (size.Y * scale.Y);
                     break;
                 case 3:
                     positionOffset.X = - (size.X * scale.X);
                     positionOffset.Y = - (size.Y * scale.Y) / 2;
                     break;
                 case 4:
                     positionOffset.X = - (size.X * scale.X) / 2;
                     positionOffset.Y = - (size.Y * scale.Y) / 2;
                     break;
                 case 5:
                     positionOffset.Y = - (size.Y * scale.Y) /2;
                     break;
                 case 6:
                     positionOffset.X = - (size.X * scale.X);
                     break;
                 case 7:
                     positionOffset.X = - (scale.X * size.X) / 2;
                     break;
                 case 8:
                     break;
             }
         }

    }
}
