/*
 * Shows a magnet meter over the player during the magnet state, and ends that state when the meter
 * fills. Update is called each frame. It sizes and places the sprite at the player, resets the
 * power bar, and adds one row of fill every fourth elapsed tick. Past 117 rows it hides the meter
 * and sets the player back to normal. draw layers a full frame with a second frame cropped to the
 * filled rows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace blocky
{
    class magpow
    {
        public Sprite magnet = new Sprite();
        public int height = 0;
        /// <summary>
        /// Flash period: while the meter is nearly full, the tint is navy on one elapsed tick in
        /// five.
        /// </summary>
        public int flash = 5;
        private float shrinkscale = 1;
        public void load(ContentManager content)
        {
            magnet.LoadContent(content, "magbar");
            magnet.Source = new Rectangle(0, 0, 130, 117);
            magnet.Scale = 0.5f;
        }
        public void move(Vector2 mov)
        {
            magnet.Position += mov;
        }

        public virtual void Update(GameTime theGameTime, int elapsed, bPlayer player, powerbar powbar)
        {
            // A zapped player keeps the meter running only if it had already started filling.
            if (player.mCurrentState == bPlayer.State.magnet||(player.mCurrentState == bPlayer.State.zapped&&height!=0))
            {
                


                // Keeps the power bar hidden and at full width while the magnet is active.
                powbar.reset();

   
                poschange(player);
                if (height > 75 && height <= 117)
                {
                    if (elapsed % flash == 0)
                    {
                        magnet.change = Color.Navy;
                    }
                    else
                    {
                        magnet.change = Color.White;
                    }
                }
                if (elapsed % 4 == 0)
                {
                    // Height stops at 118, so the fill takes 118 increments, about 472 elapsed
                    // units, before the reset on a later fourth tick.
                    if (height <= 117)
                    {
                        height += 1;
                    }
                    else
                    {

                        reset();

                        player.mCurrentState = bPlayer.State.normal;
                        
                    }
                }
            }
            else
            {
                reset();
            
            }
        }
        public void poschange(bPlayer player)
        {
                magnet.visible = true;
                // The sprite scale works out to player.Scale. For player.Scale 0.5, shrinkscale is
                // 1, the sprite scale is 0.5 and the offset is (7.5, 8.5).
                shrinkscale = player.Scale * 2;
                magnet.Scale = 0.5f * shrinkscale;

                magnet.Position = player.Position- new Vector2(7.5f*shrinkscale,8.5f*shrinkscale);
        }

        public void help(int elapsed)
        {
            if (height > 75 && height <= 117)
            {
                if (elapsed % flash == 0)
                {
                    magnet.change = Color.Navy;
                }
                else
                {
                    magnet.change = Color.White;
                }
            }
            if (elapsed % 2 == 0)
            {
                if (height <= 117)
                {

                    height += 1;
                }
                else
                {
                    reset();
                }
            }
            // Same fill as Update at twice the rate, without touching the player, and it crops
            // Source itself.
            magnet.Source = new Rectangle(130, 0, 130, height);
        }

        public void reset()
        {   
            magnet.visible = false;
            height = 0;
            magnet.change = Color.White;
        }
        public void draw(SpriteBatch batch)
        {
            if (magnet.visible)
            {
                // Source is shared by both draws, so it ends set to the cropped fill rectangle.
                magnet.Source = new Rectangle(0, 0, 130, 117);
                magnet.Draw(batch);
                magnet.Source = new Rectangle(130, 0, 130, height);
                magnet.Draw(batch);
            }
        }

    }
}
