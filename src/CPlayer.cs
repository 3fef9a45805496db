/*
 * Player controlled from the keyboard, moved once per Update call with a jump arc, constant
 * falling and left or right steps. Each axis is moved, then tested against every other registered
 * entity, and undone if it overlaps one, so tiles block movement along that axis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GARTADOR
{
    class CPlayer : CEntity
    {
        SoundEffect jump;
        bool jumping = false;
        bool canJump = false;
        /// <summary>
        /// Negative while rising; a jump starts at -12 and gains 1 per update, so it lasts 12
        /// updates and lifts 12+11+...+1 = 78 pixels before falling resumes.
        /// </summary>
        int jumpspeed = 0;

        internal CPlayer(Game1 game, Texture2D texture, Vector2 position)
            : base(game, texture, position)
        {
        }

        internal override void Update()
        {
            base.Update();

            KeyboardState KBState = Keyboard.GetState();
            Vector2 prev = new Vector2(myRectangle.X, myRectangle.Y);

            //JUMP
            if (jumping)
            {
                myRectangle.Y += jumpspeed;
                jumpspeed += 1;

                if (jumpspeed >= 0)
                {
                    jumping = false;
                }
            }
            else
            {
                // Falling at 5 pixels per update is also how standing is detected: on a tile this
                // step overlaps it and is undone each frame, which keeps canJump set.
                myRectangle.Y += 5;

                //reload
                if (KBState.IsKeyDown(Keys.R))
                {
                    myRectangle.Y = 600;
                    myRectangle.X = 0;
                    canJump = false;

                }

                //Press Up to jump
                if (KBState.IsKeyDown(Keys.Up))
                {
                    if (canJump)
                    {
                        jumping = true;
                        jumpspeed = -12;
                        canJump = false;
                    }
                }
            }

            if (HitEntity()) //you just rolled up onto/into a tile
            {
                // Only a downward move into something grants a jump; hitting a ceiling while
                // rising does not.
                if (myRectangle.Y > prev.Y)
                    canJump = true;//if you were falling, you're now on a platform, and are able to jump
                else
                    canJump = false;
                myRectangle.Y = (int)prev.Y;
            }
            else
            {
                canJump = false;
            }

            //LEFT and RIGHT
            if (KBState.IsKeyDown(Keys.Left))
            {
                myRectangle.X -= 4;
            }
            else if (KBState.IsKeyDown(Keys.Right))
            {
                myRectangle.X += 4;
            }

            if (HitEntity()) //you just moved into a wall
            {
                myRectangle.X = (int)prev.X;
            }
        }

        private bool HitEntity()
        {
            // True as soon as any other entity's rectangle overlaps the player's; the player's own
            // entry is skipped.
            for (int i = 0; i < game.entities.Count; i++)
            {
                if (game.entities[i] != this)
                {
                    if (game.entities[i].Rectangle.Intersects(myRectangle))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
