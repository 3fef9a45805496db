using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GARTADOR
{
    /// <summary>
    /// Holds the list of world objects, builds the level and updates and draws the list each frame.
    /// </summary>
    class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public List<CEntity> entities = new List<CEntity>();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Tall enough for the player's reset point (0,600) and the floor under it.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 720;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Texture2D tile = LoadTexture("Content/tile.png");

            // The floor; a player resting on it has its top at 652 to 655.
            for (int x = 0; x < 800; x += 32)
                new CEntity(this, tile, new Vector2(x, 688));
            // A wall of four tiles, taller than a 78 px jump.
            for (int y = 656; y > 528; y -= 32)
                new CEntity(this, tile, new Vector2(480, y));
            // A platform the player walks under (its underside is at 652) and jumps onto (its top,
            // at 620, is above the 78 px jump's lowest peak, 609).
            for (int x = 160; x < 256; x += 32)
                new CEntity(this, tile, new Vector2(x, 620));

            new CPlayer(this, LoadTexture("Content/player.png"), new Vector2(0, 600));
        }

        Texture2D LoadTexture(string name)
        {
            using (var stream = TitleContainer.OpenStream(name))
            {
                return Texture2D.FromStream(GraphicsDevice, stream);
            }
        }

        protected override void Update(GameTime gameTime)
        {
            for (int i = 0; i < entities.Count; i++)
                entities[i].Update();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();
            for (int i = 0; i < entities.Count; i++)
                entities[i].Draw(spriteBatch);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
