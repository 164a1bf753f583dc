/*
 * Tests screen transitions, transition sounds and screen effects. The sound test runs a real
 * Engine and listens by reading the WAV file that OpenAL writes. The effect tests build a
 * TestScreen with no engine and advance it with Step, which runs one update with the given elapsed
 * seconds. TestScreen's Log collects the finished-effect callbacks and the test effects' names.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Microsoft.Xna.Framework;
using GameEngine.Screens;
using GameEngine.Sprites;
using Xunit;

namespace GameEngine.Tests
{
    public class ScreenTests
    {
        // Where OpenAL records what plays, as tests/alsoft.conf sets it.
        private const string Recording = "/tmp/gameengine-tests.wav";

        /// <summary>
        /// Whether anything but silence was recorded after the given length, once the short tone
        /// has had time to play.
        /// </summary>
        private static bool SoundSince(long start)
        {
            Thread.Sleep(500);
            // ReadWrite sharing lets the file open while OpenAL still holds it for writing.
            using (FileStream f = new FileStream(Recording, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Only bytes written after start are read, and any non-zero byte counts as sound.
                f.Seek(start, SeekOrigin.Begin);
                int b;
                while ((b = f.ReadByte()) != -1)
                {
                    if (b != 0)
                        return true;
                }
            }
            return false;
        }

        [Fact]
        public void ScreenLoadsItsSoundsAndPlaysTransitionSoundsOnlyWithAnEffect()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFSoundEffect tone = new HFSoundEffect("tone");
            screen.AddSound(tone);
            screen.OffSound = tone;
            screen.OnSound = tone;
            List<bool> heard = new List<bool>();
            screen.Frames = 5;
            screen.OnFrame = delegate(int frame)
            {
                if (frame == 2)
                {
                    // Each check starts from the file's length just before the transition, so
                    // earlier sound is not counted.
                    long start = new FileInfo(Recording).Length;
                    // With no effect set, both transitions stay silent.
                    screen.TransitionOff();
                    screen.TransitionOn();
                    heard.Add(SoundSince(start));

                    screen.Effect = new HFScreenEffect(screen, 1, new Vector2(100, 0));
                    start = new FileInfo(Recording).Length;
                    screen.TransitionOff();
                    heard.Add(SoundSince(start));
                    start = new FileInfo(Recording).Length;
                    screen.TransitionOn();
                    heard.Add(SoundSince(start));
                }
            };
            TestScreen.Run(engine, screen);

            Assert.Equal(new bool[] { false, true, true }, heard.ToArray());
        }

        [Fact]
        public void ScreenEffectSlidesObjectsOffAndExactlyBack()
        {
            // No engine is needed, because Step drives the screen's update directly.
            TestScreen screen = new TestScreen(null);
            HFSprite sprite = new HFSprite("white");
            sprite.Position = new Vector2(10.3f, 20);
            screen.AddSprite(sprite);
            HFScreenEffect effect = new HFScreenEffect(screen, 1, new Vector2(100, -7));
            screen.Effect = effect;

            screen.TransitionOff();
            screen.Step(0.25f);
            // 0.25 s moves the sprite a quarter of the way: 10.3 + 25 = 35.3.
            Assert.Equal(35.3f, sprite.Position.X, 3);
            screen.Step(0.5f);
            // At 0.75 s into the effect it has not finished.
            Assert.Empty(screen.Log);
            screen.Step(0.5f);
            // At 1.25 s the slide stops at the full offset (100, -7) and reports once.
            Assert.Equal(110.3f, sprite.Position.X, 4);
            Assert.Equal(13, sprite.Position.Y, 4);
            Assert.Equal(new string[] { "finished" }, screen.Log.ToArray());

            screen.TransitionOn();
            screen.Step(0.3f);
            screen.Step(0.3f);
            // 1.3 s in all runs past the end, and the sprite lands exactly on its start, with a
            // second finished entry.
            screen.Step(0.7f);
            Assert.Equal(10.3f, sprite.Position.X, 4);
            Assert.Equal(20, sprite.Position.Y, 4);
            Assert.Equal(2, screen.Log.Count);
        }

        [Fact]
        public void ReversingAnEffectNotPlayedPutsObjectsOffThenBringsThemIn()
        {
            TestScreen screen = new TestScreen(null);
            HFSprite sprite = new HFSprite("white");
            screen.AddSprite(sprite);
            screen.Effect = new HFScreenEffect(screen, 1, new Vector2(100, 0));

            // Turning on without first turning off starts the sprite at the full offset, so after
            // 0.1 s it is at 100 - 10 = 90.
            screen.TransitionOn();
            screen.Step(0.1f);
            Assert.Equal(90, sprite.Position.X, 3);
            screen.Step(1);
            // A full second brings it back to its own position, (0, 0).
            Assert.Equal(Vector2.Zero, sprite.Position);
        }

        /// <summary>
        /// Logs its name each time it is updated.
        /// </summary>
        private class NamedEffect : HFEffect
        {
            public string Name;
            /// <summary>
            /// Shared with the screen's Log, so both effects record into one list.
            /// </summary>
            public List<string> Log;

            public override void Update(GameTime gameTime)
            {
                Log.Add(Name);
            }
        }

        [Fact]
        public void ScreenUpdatesItsEffectsEveryFrameInOrder()
        {
            TestScreen screen = new TestScreen(null);
            NamedEffect first = new NamedEffect();
            first.Name = "first";
            first.Log = screen.Log;
            NamedEffect second = new NamedEffect();
            second.Name = "second";
            second.Log = screen.Log;
            screen.AddEffect(first);
            screen.AddEffect(second);

            screen.Step(0.1f);
            screen.Step(0.1f);
            // Each step updates every effect once, in the order they were added.
            Assert.Equal(new string[] { "first", "second", "first", "second" }, screen.Log.ToArray());
        }
    }
}
