/*
 * Drives a real Game1 frame by frame with simulated keys, then checks the player's rectangle and
 * the entity list against the level that Game1 builds. Each test first lets the player land, then
 * walks, jumps, resets or removes a tile.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GARTADOR
{
    public class GameTests
    {
        // Runs the given number of frames, each one Update and one Draw, with the keys held: the
        // game's list of held keys, that MonoGame's Keyboard.GetState() reads on DesktopGL, stands
        // in for the keyboard.
        static Rectangle Run(Game1 game, int frames, params Keys[] held)
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard)
                .GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            keys.AddRange(held);
            for (int i = 0; i < frames; i++)
                game.RunOneFrame();
            // Clearing afterwards means no key stays held into the next call, so a Run with no
            // keys leaves the player standing.
            keys.Clear();
            // Single throws unless the list holds exactly one player.
            return game.entities.OfType<CPlayer>().Single().Rectangle;
        }

        [Fact]
        public void StartShowsThePlayerAndTheLevel()
        {
            using (Game1 game = new Game1 { IsFixedTimeStep = false })
            {
                Rectangle player = Run(game, 1);
                // The player is created at (0,600), and the first Update already drops it 5 px.
                Assert.Equal(new Point(0, 605), player.Location);
                // The floor has 25 tiles, from 0 to 768, the wall has 4 and the platform has 3;
                // the 1 is the player.
                Assert.Equal(1 + 32, game.entities.Count);
            }
        }

        [Fact]
        public void PlayerFallsFivePixelsAnUpdateAndRestsOnTheFloor()
        {
            using (Game1 game = new Game1 { IsFixedTimeStep = false })
            {
                for (int y = 605; y <= 655; y += 5)
                    Assert.Equal(y, Run(game, 1).Y);
                Assert.Equal(655, Run(game, 10).Y);
            }
        }

        [Fact]
        public void ArrowsWalkAndTheWallStops()
        {
            using (Game1 game = new Game1 { IsFixedTimeStep = false })
            {
                // Eleven frames take the player from 605 to 655, so after 12 it stands on the
                // floor.
                Run(game, 12);
                Assert.Equal(4, Run(game, 1, Keys.Right).X);
                Assert.Equal(0, Run(game, 1, Keys.Left).X);
                // 150 frames at 4 px would cover 600 px, but the wall at 480 stops the left edge
                // 32 px short.
                Assert.Equal(480 - 32, Run(game, 150, Keys.Right).X);
            }
        }

        [Fact]
        public void JumpRises78OnlyFromTheGroundAndStopsAtACeiling()
        {
            using (Game1 game = new Game1 { IsFixedTimeStep = false })
            {
                Run(game, 12);
                // A tile built over the player is a ceiling: the rise stops at its underside, at
                // 643, and Up held after the bump starts no jump in the air.
                new CEntity(game, new Texture2D(game.GraphicsDevice, 32, 32), new Vector2(0, 611));
                Assert.Equal(643, Run(game, 13, Keys.Up).Y);
                // Two frames of falling 5 px each take it from 643 to 653.
                Assert.Equal(653, Run(game, 2, Keys.Up).Y);

                // Twenty steps of 4 px carry the player 80 px right, out from under the test tile.
                int rest = Run(game, 20, Keys.Right).Y;
                Assert.Equal(rest - 78, Run(game, 13, Keys.Up).Y);
                // Up still held in the air: it keeps falling.
                Assert.Equal(rest - 78 + 25, Run(game, 5, Keys.Up).Y);
                Assert.InRange(Run(game, 20).Bottom, 684, 688);
            }
        }

        [Fact]
        public void ResetGoesBackToTheStartWithNoJumpUntilLanded()
        {
            using (Game1 game = new Game1 { IsFixedTimeStep = false })
            {
                Run(game, 12);
                Run(game, 10, Keys.Right);
                Assert.Equal(new Point(0, 600), Run(game, 1, Keys.R, Keys.Up).Location);
                // It is still falling 5 px a frame from 600 to 650, and Up has no effect.
                Assert.Equal(650, Run(game, 10, Keys.Up).Y);
            }
        }

        [Fact]
        public void DisposedEntityLeavesTheListAndStopsNothing()
        {
            using (Game1 game = new Game1 { IsFixedTimeStep = false })
            {
                Run(game, 12);
                CEntity floor = game.entities.Single(e => e.Rectangle.Contains(0, 688));
                floor.Dispose();
                Assert.DoesNotContain(floor, game.entities);
                // With the tile under x 0 gone, the player falls again, 5 px a frame from 655.
                Assert.Equal(680, Run(game, 5).Y);
            }
        }
    }
}
