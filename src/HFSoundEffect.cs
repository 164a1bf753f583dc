using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameEngine
{
    /// <summary>
    /// A sound loaded from content by asset name; Play needs it loaded first.
    /// </summary>
    public class HFSoundEffect
    {
        private string myAsset;
        private SoundEffect sound;

        public HFSoundEffect(string newAsset)
        {
            myAsset = newAsset;
        }

        public void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            sound = content.Load<SoundEffect>(myAsset);
        }

        public void Play()
        {
            sound.Play();
        }
    }
}
