using System.Collections.Generic;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameEngine
{
    /// <summary>
    /// Static registry of shaders by name, shared by the whole game. "BasicEffect", the key every
    /// HF3DObject starts with, is there from the start.
    /// </summary>
    public class HFShaderManager
    {
        private static Dictionary<string, HFShader> shaders = new Dictionary<string, HFShader>();

        static HFShaderManager()
        {
            shaders.Add("BasicEffect", new HFShader());
        }

        public static HFShader GetShader(string name)
        {
            return shaders[name];
        }

        public static void AddShader(string name, HFShader shader)
        {
            shaders.Add(name, shader);
        }

        public static void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            foreach (HFShader s in shaders.Values)
            {
                s.LoadGraphicsContent(device, content);
            }
        }
    }
}
