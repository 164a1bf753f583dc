/*
 * Adds an asset name, kept for later loading, and a visibility flag to the base object; sprites
 * start visible and carry a texture field for subclasses to fill.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using GameEngine.Base2DObject;

namespace GameEngine.Sprites
{
    public class HFBasicSprite : HF2DObject
    {
        protected Texture2D myTexture;

        protected Vector2 myScale;

        protected bool visible;



        public bool Visible
        {
            get{ return visible; }
            set{ visible = value; }
        }

        public HFBasicSprite(String newAsset)
        {
            visible = true;
            myAsset = newAsset;
        }
    }//end of class

}
