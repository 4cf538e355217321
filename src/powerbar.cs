/*
 * Draws a draining power bar beside the player while the player is angry, and ends the angry state
 * when the bar empties. Update is called each frame. It places the frame and inner bar relative to
 * the player, lowers barinwidth by one every second elapsed tick and crops the inner sprite's
 * Source to that width. Below zero it hides the bar, refills it to 113 and sets the player to
 * normal. loop runs the same drain at a given position and refills without ending. Draw shows both
 * sprites only while drawtrue is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


namespace blocky
{
    class powerbar
    {
        private string assetout = "barout";
        private string assetin = "barin";
        public Sprite barout = new Sprite();
        public Sprite barin = new Sprite();
        /// <summary>
        /// Full inner bar width before scaling; every refill returns it to 113.
        /// </summary>
        public int barinwidth = 113;
        private int flash = 5;
        /// <summary>
        /// Set while the bar should show; Draw skips both sprites when it is false.
        /// </summary>
        private bool drawtrue = false;
        public void LoadContent(ContentManager theContentManager)
        {
            barout.LoadContent(theContentManager, assetout);
            barin.LoadContent(theContentManager, assetin);
        }

        public virtual void Update(GameTime theGameTime, int elapsed, bPlayer player)
        {
            // A zapped player keeps the bar only if the player will go back to angry after the
            // zap.
            if (player.mCurrentState == bPlayer.State.angry||(player.mCurrentState == bPlayer.State.zapped&&player.nextstate == bPlayer.State.angry))
            {
                drawtrue = true;
                barout.Position = player.Position;

                barout.Position.X += 60;
                barout.Position.Y += 10;

                barin.Position = barout.Position;
                barin.Position.X += 6;
                barin.Position.Y += 9;

                // Flashes navy on one elapsed tick in five once fewer than 35 pixels remain.
                if (barinwidth < 35 && barinwidth > 0)
                {
                    if (elapsed % flash == 0)
                    {
                        barin.change = Color.Navy;
                    }
                    else
                    {
                        barin.change = Color.White;
                    }
                }
                if (elapsed % 2 == 0)
                {
                    // Width drains from 113 to -1 over 114 even ticks, about 228 elapsed units,
                    // before the reset branch runs.
                    if (barinwidth >= 0)
                    {

                        barinwidth -= 1;
                        barin.Source = new Rectangle(0, 0, 
                            (int)(barinwidth*barin.Scale), (int)(barin.Source.Height*barin.Scale));
                    }
                    else
                    {
                        drawtrue = false;
                        barinwidth = 113;
                        barin.change = Color.White;

                        player.mCurrentState = bPlayer.State.normal;
                    }
                }
            }
            else
            {
                drawtrue = false;
                barinwidth = 113;
                barin.change = Color.White;
            }
        }

        public virtual void loop(int elapsed,Vector2 pos)
        {
            drawtrue = true;
            barout.Position = pos;

            // These offsets are double those used in Update.
            barout.Position.X += 120;
            barout.Position.Y += 20;

            barin.Position = barout.Position;
            barin.Position.X += 12;
            barin.Position.Y += 18;

            if (barinwidth < 35 && barinwidth > 0)
            {
                if (elapsed % flash == 0)
                {
                    barin.change = Color.Navy;
                }
                else
                {
                    barin.change = Color.White;
                }
            }
            if (elapsed % 2 == 0)
            {
                if (barinwidth >= 0)
                {

                    barinwidth -= 1;
                    barin.Source = new Rectangle(0, 0,
                        (int)(barinwidth * barin.Scale), 
                        (int)(barin.Source.Height * barin.Scale));
                }
                else
                {
                    // Refills without changing drawtrue or any player state, so the bar cycles for
                    // as long as loop is called.
                    barinwidth = 113;
                    barin.change = Color.White;

                }
            }
        }
        public void reset()
        {
            drawtrue = false;
            barinwidth = 113;
            barin.change = Color.White;
        }
        public virtual void Draw(SpriteBatch theSpriteBatch)
        {
            if (drawtrue)
            {
                barout.Draw(theSpriteBatch);
                barin.Draw(theSpriteBatch);
            }
        }

    }
}
