/*
 * Swings a ball on a chain around a point and punishes the player when the ball touches them. Each
 * update calls updatepos, which pins the chain to the middle of the given rectangle and moves the
 * ball around the given position by an angle that grows with spiraltime. The shared collision
 * object then tests the ball against the player. On a hit, a hat is used up if the player has one;
 * otherwise the game switches to dying. reset hides the chain, and draw shows nothing until
 * updatepos runs again.
 */
using System;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace blocky
{
    class chainball
    {
        public Sprite ball=new Sprite();
        Sprite chain=new Sprite();

        public int spiraltime = 0;

        public float spinscale=1.0f;

        public void load(ContentManager content)
        {
            ball.LoadContent(content, "ballchain");
            ball.Scale = .25f;

            chain.LoadContent(content, "chainlinks");
            chain.Scale = .1f;

            // The chain turns about a point 50 pixels in from its left edge and halfway down, not
            // about its middle.
            chain.origin = new Vector2(50, chain.Source.Height / 2);
        }

        /// <summary>
        /// Shrinks both sprites to 0.7 of their load sizes: 0.25 becomes 0.175 and 0.1 becomes
        /// 0.07.
        /// </summary>
        public void scaleall()
        {
            ball.Scale = .175f;
            chain.Scale = .07f;
        }

        public void scalenormal()
        {
            ball.Scale =.25f;
            chain.Scale = .1f;
        }

        /// <summary>
        /// Triples both load sizes, to 0.75 and 0.3.
        /// </summary>
        public void scaleallbig()
        {
            ball.Scale = 3.0f / 4.0f;
            chain.Scale = 3.0f / 10.0f;
        }

        /// <summary>
        /// One byte goes into alpha, red, green and blue of both sprites, so the ball and chain
        /// always match.
        /// </summary>
        public void colchange(byte newcol)
        {
            ball.change.A = newcol;
            chain.change.A = newcol;
            ball.change.R = newcol;
            chain.change.R = newcol;
            ball.change.G = newcol;
            chain.change.G = newcol;
            ball.change.B = newcol;
            chain.change.B = newcol;
        }

        public void move(Vector2 mov)
        {
            ball.Position += mov;
            chain.Position += mov;
        }

        public void update(Vector2 position, Rectangle size, int elapsed, bPlayer player, SoundBank sounds, vibrationcontroller vibrates, gamemode place, collision coll, PlayerIndex controllingplayer)
        {
            updatepos(position, size);
            coll.xyset(ball.Position, player.Position, ball.Size, player.Size);
            // Only a player in the normal state can be hit, so a player in aftersheild loses just
            // one hat per hit.
            if (coll.xycheck() && player.mCurrentState == bPlayer.State.normal)
            {
                if (player.hat == 1)
                {
                    player.hat = 0;
                    player.mCurrentState = bPlayer.State.aftersheild;
                    vibrates.setvibe(100, .9f, .9f);
                }
                else
                {
                    // With no hat the game goes to dying and the player's frame restarts. This
                    // shakes the pad directly at full strength instead of through vibrates.
                    place.change(gamemode.GameMode.dying);
                    player.frame = 0;
                    GamePad.SetVibration(controllingplayer, 1.0f, 1.0f);
                }
            }
        }

        public void updatepos(Vector2 position, Rectangle size)
        {
            chain.Position = position + new Vector2(size.Width / 2, size.Height / 2);
            ball.Position = position;
            // The angle is spiraltime*spinscale*0.05 radians, so at spinscale 1 a full turn takes
            // about 126 updates. The radii come from the scaled chain width minus 6.4 across and
            // minus 2.4 down.
            ball.Position += new Vector2((chain.Size.Width - 6.4f) * (float)Math.Cos(spiraltime * spinscale * .05f), (chain.Size.Width - 2.4f) * (float)(Math.Sin(spiraltime *spinscale* .05f)));
            // Turning the chain by the same angle keeps it pointing toward the ball.
            chain.rot = spiraltime * spinscale * .05f;
            chain.visible = true;
            spiraltime++;
        }

        /// <summary>
        /// The angle starts again from 0, and the chain stays hidden until the next updatepos.
        /// </summary>
        public void reset()
        {
            spiraltime = 0;
            chain.visible = false;
        }
        public void draw(SpriteBatch batch)
        {
            if (chain.visible)
            {
                ball.Draw(batch);
                chain.Draw(batch);
            }
        }
    }
}
