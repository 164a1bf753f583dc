/*
 * Base for effects that act on a 3D object held in target.
 */
using Microsoft.Xna.Framework;
using GameEngine.Objects;

namespace GameEngine._3D_Objects
{
    public class HF3DEffect : HFEffect
    {
        protected HF3DObject target;

        public HF3DEffect()
        {
        }
    }
}
