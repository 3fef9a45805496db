/*
 * Base game object: constructing one adds it to the game's shared entity list, Dispose takes it
 * back out, and that list is what collision checks scan. Its rectangle starts at the given
 * position, truncated to whole pixels, and is sized to the texture; Update does nothing here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GARTADOR
{
    class CEntity
    {
        public readonly Game1 game;

        protected Texture2D myTexture;
        public Rectangle myRectangle;

        public CEntity(Game1 game, Texture2D texture, Vector2 position)
        {
            this.game = game;
            game.entities.Add(this);

            myTexture = texture;
            myRectangle = new Rectangle((int)position.X, (int)position.Y, myTexture.Width, myTexture.Height);
        }

        internal void Dispose()
        {
            game.entities.Remove(this);
        }

        internal Rectangle Rectangle
        {
            get
            {
                return myRectangle;
            }
        }

        /// <summary>
        /// Draws the texture stretched to the rectangle, untinted.
        /// </summary>
        internal virtual void Draw(SpriteBatch begunSpriteBatch)
        {
            begunSpriteBatch.Draw(myTexture, myRectangle, Color.White);
        }

        internal virtual void Update()
        {

        }
    }
}
