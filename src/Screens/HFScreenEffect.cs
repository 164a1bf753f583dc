using Microsoft.Xna.Framework;
using GameEngine.Base2DObject;

namespace GameEngine.Screens
{
    /// <summary>
    /// Slides one screen's 2D objects off by an offset over its duration (Start, the off
    /// transition) or back in (Reverse, the on transition), then calls the screen's
    /// OnEffectFinished.
    /// </summary>
    public class HFScreenEffect : HFEffect
    {
        private Screen screen;
        private float duration;
        private Vector2 offset;

        // The displacement given to the objects so far, so that they always end exactly back.
        private Vector2 applied;
        private float elapsed;
        private bool playing;
        private bool reversed;

        /// <summary>
        /// The duration is in seconds.
        /// </summary>
        public HFScreenEffect(Screen newScreen, float newDuration, Vector2 newOffset)
        {
            screen = newScreen;
            duration = newDuration;
            offset = newOffset;
        }

        public void Start()
        {
            Play(false);
        }

        /// <summary>
        /// Objects that are not off yet are put off at the next Update, then brought in.
        /// </summary>
        public void Reverse()
        {
            Play(true);
        }

        private void Play(bool backward)
        {
            reversed = backward;
            elapsed = 0;
            playing = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (!playing)
            {
                return;
            }
            elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
            float amount = MathHelper.Clamp(elapsed / duration, 0, 1);
            if (reversed)
            {
                amount = 1 - amount;
            }
            Vector2 move = offset * amount - applied;
            foreach (HF2DObject o in screen.objects)
            {
                o.Position += move;
            }
            applied += move;

            if (elapsed >= duration)
            {
                playing = false;
                screen.OnEffectFinished(this);
            }
        }
    }
}
