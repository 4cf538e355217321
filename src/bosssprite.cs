/*
 * Drives a boss built on Fireball: its health bar, a spinning shield, a randomly picked weakness
 * icon with a flashing pad button above it, a hammer hit that drops the shield, and a six-burst
 * death sequence. healthload must run first, because it loads the shield, bar and button and the
 * five icon textures that drawweak indexes by currentitem. currentmode is the shared state:
 * randompower sets currentitem, what turns it into a mode, updateham moves hammer to sheilddown on
 * contact, and dieanim plays only in dying and returns the boss to presheild. The bar, shield,
 * button and icon are placed from the boss Position or from each other, so they trail the boss
 * unless their update methods run after it moves.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input.Touch;

namespace blocky
{
    class bosssprite : Fireball
    {
        

        /// <summary>
        /// Attack and state modes; eat through shield map one to one to weakness items 0 to 4 in
        /// what, sheilddown follows a hammer hit, and presheild is both the starting state and the
        /// state after death.
        /// </summary>
        public enum bossmode
        {
            
            eat,
            mag,
            spiral,
            hammer,
            shield,
            sheilddown,
            dying,
            presheild

        }

        /// <summary>
        /// Starts in presheild, where updatesheild flashes the shield instead of tinting it.
        /// </summary>
        public bossmode currentmode = bossmode.presheild;
        
        public Sprite healthbar = new Sprite();
        public Sprite sheild = new Sprite();
        /// <summary>
        /// Visible width in pixels of the health bar texture; updatehealth crops the bar source to
        /// this width, so lowering it shortens the drawn bar.
        /// </summary>
        public int barinwidth = 113;
        public int normaltimer = 100;
        /// <summary>
        /// Weakness icons and their source rectangles, indexed by currentitem; the index order
        /// matches the mapping in what (0 eat, 1 mag, 2 spiral, 3 hammer, 4 shield), so the icon
        /// drawn is the one for the current mode.
        /// </summary>
        Texture2D[] textures = new Texture2D[5];
        Rectangle[] texsource = new Rectangle[5];
        public Sprite button = new Sprite();

        /// <summary>
        /// Index 0 to 4 of the current weakness, set by randompower; it stays 0 until the first
        /// call.
        /// </summary>
        int currentitem;

        /// <summary>
        /// Number of explosion bursts dieanim has already fired, from 0 up to 6.
        /// </summary>
        public int diecount = 0;
        public void healthload(ContentManager content)
        {
            healthbar.LoadContent(content, "barin");
            sheild.LoadContent(content, "shield");
            // One 208 by 208 frame; updatesheild steps through frames of this width.
            sheild.Source = new Rectangle(0, 0, 208, 208);

            textures[0] = content.Load<Texture2D>("powerup");
            texsource[0] = new Rectangle(0, 0, 50, 50);

            textures[1] = content.Load<Texture2D>("magnet");
            texsource[1] = new Rectangle(0, 0, 200, 200);

            textures[2] = content.Load<Texture2D>("spiral");
            texsource[2] = new Rectangle(0, 0, 200, 200);

            textures[3] = content.Load<Texture2D>("hammer");
            texsource[3] = new Rectangle(0, 0, 207, 198);

            textures[4] = content.Load<Texture2D>("sheild");
            texsource[4] = new Rectangle(0, 0, 107, 104);


            button.LoadContent(content, "xboxbuttons");
            button.Source = new Rectangle(3, 3, 45, 36);
            

           
           
        }

        /// <summary>
        /// Prepares the boss for a new fight: the frame size and count go to the Fireball animation
        /// fields, both the boss and the shield are shown, and Source is narrowed to one frame of
        /// framesize width while keeping its current height.
        /// </summary>
        public void setup(float scale, int aframemax, int aframesize)
        {
            Scale = scale;
            framemax = aframemax;
            framesize = aframesize;
            visible = true;
            sheild.visible = true;
            normaltimer = 0;

            Source = new Rectangle(0, 0, framesize, Source.Height);
        }

        public void updatehealth()
        {
            // The bar trails the boss at a fixed offset and is cropped rather than scaled, so its
            // left edge stays put as barinwidth drops.
            healthbar.Position = Position + new Vector2(15f, -25f);
            healthbar.Source = new Rectangle(0, 0, barinwidth, healthbar.Source.Height);
        }

        public void updatesheild(int elapsed)
        {
            // Kept 30 pixels up and left of the boss; the button and the weakness icon are placed
            // from this position.
            sheild.Position = Position + new Vector2(-30f, -30f);
            // Only presheild uses animflash; in every later mode the tint is held at purple.
            if (currentmode != bossmode.presheild)
            {
                sheild.change = Color.Purple;
                
            }
            else
            {
                sheild.animflash();
            }
                // The frame animation runs in every mode over frames 0 to 6 of 208-pixel width,
                // matching the source set in healthload.
                sheild.animlr(elapsed, 208, 0, 6, 10);
            
        }

        /// <summary>
        /// Picks one of the five weaknesses with an equal 0.2 chance each: NextDouble returns a
        /// value in [0, 1), so every draw lands in exactly one band; for example 0.47 falls in
        /// [0.4, 0.6) and gives item 2 (spiral).
        /// </summary>
        public void randompower(Random randgen)
        {
            float val = (float)randgen.NextDouble();

            if (val < 0.2f && val >= 0f)
            {
                currentitem = 0;
            }
            else if (val < 0.4f && val >= 0.2f)
            {

                currentitem = 1;
            }
            else if (val < 0.6f && val >= 0.4f)
            {
                currentitem = 2;
            }
            else if (val < 0.8f && val >= 0.6f)
            {
                currentitem = 3;
            }
            else if (val < 1f && val >= 0.8f)
            {
                currentitem = 4;
            }
            
           

        }

        /// <summary>
        /// Maps currentitem to its mode; any value outside 0 to 4 gives sheilddown, though
        /// randompower only produces 0 to 4.
        /// </summary>
        public bossmode what()
        {
            if (currentitem == 0)
                return bossmode.eat;

            if (currentitem == 1)
                return bossmode.mag;

            if (currentitem == 2)
                return bossmode.spiral;

            if (currentitem == 3)
                return bossmode.hammer;

            if (currentitem == 4)
                return bossmode.shield;


            return bossmode.sheilddown;
        }
        /// <summary>
        /// Acts only in hammer mode: when the boss and the given circle overlap by the collision
        /// test (centre distance against half widths), the shield is hidden and the mode drops to
        /// sheilddown, so later calls do nothing until the mode is set to hammer again.
        /// </summary>
        public void updateham(Sprite circle)
        {
            collision collide = new collision();
            if (currentmode == bossmode.hammer)
            {
                collide.xyset(Position, circle.Position, Size, circle.Size);

                if (collide.xycheck())
                {
                    sheild.visible = false;
                    currentmode = bossmode.sheilddown;
                }
            }
        }

        /// <summary>
        /// Flashes the button darker on 3 of every 10 ticks: for non-negative elapsed the remainder
        /// is 0 to 9 and only 0, 1 and 2 pass, so for example 41 is dark and 45 is white; negative
        /// elapsed also passes on -1 and -2.
        /// </summary>
        public void updateweaknessanim(int elapsed)
        {
            if (elapsed % 10 >= -2 && elapsed % 10 <= 2)
            {
                button.change = Color.DarkSlateGray;
            }
            else
            {
                button.change = Color.White;
            }

            // The button sits 89 pixels right of the shield's top-left corner, directly above the
            // icon that drawweak places at (89, 89).
            button.Position = sheild.Position + new Vector2(89, 0);
        }

        /// <summary>
        /// Draws the current weakness icon squeezed into a 30 by 30 box whatever its source size;
        /// on an unscaled 208-pixel shield frame, 89 + 15 = 104 puts the icon's centre at half the
        /// frame width.
        /// </summary>
        public void drawweak(SpriteBatch batch)
        {
            batch.Draw(textures[currentitem], new Rectangle((int)(sheild.Position.X + 89f), (int)(sheild.Position.Y + 89f), 30, 30), texsource[currentitem],Color.White);
        }

        /// <summary>
        /// Runs only while dying: on each call where elapsed is a multiple of 10 it fires the next
        /// of six explosion bursts into splode and advances diecount, so with elapsed 0, 10, 20 and
        /// so on the bursts come ten elapsed units apart. After the sixth burst, the next call
        /// resets diecount, hides the boss and returns to presheild, whatever elapsed is.
        /// </summary>
        public void dieanim(explode splode, int elapsed)
        {
            if (currentmode == bossmode.dying)
            {
                if (diecount < 6)
                {
                    if (elapsed % 10 == 0)
                    {
                        switch (diecount)
                        {
                            case 0:
                                {
                                    // Burst offsets cover a 96 by 93 area from Position: its four
                                    // corners, the edge midpoints at 48 across and 46 down, and
                                    // the centre (48, 46).
                                    splode.add(Position);
                                    splode.add(Position + new Vector2(0f, 93f));
                                    splode.add(Position + new Vector2(96f, 93f));
                                    splode.add(Position + new Vector2(96f, 0f));
                                    splode.add(Position + new Vector2(48f, 46f));
                                   
                                }
                                break;
                            case 1:
                                {
                                    
                                    splode.add(Position + new Vector2(48f, 0f));
                                    splode.add(Position + new Vector2(0f, 46f));
                                    splode.add(Position + new Vector2(48f, 93f));
                                    splode.add(Position + new Vector2(96f, 46f));
                                    
                                }
                                break;
                            case 2:
                                {
                                    
                                    splode.add(Position + new Vector2(48f, 46f));


                                    // The inner four points sit at 36 and 72 across and at 34.8
                                    // and 69.5 down, about three eighths and three quarters of the
                                    // 96 by 93 area.
                                    splode.add(Position + new Vector2(36f, 34.8f));
                                    splode.add(Position + new Vector2(36f, 69.5f));
                                    splode.add(Position + new Vector2(72f, 69.5f));
                                    splode.add(Position + new Vector2(72f, 34.8f));

                                }
                                break;
                            case 3:
                                {
                                    
                                    splode.add(Position);
                                    splode.add(Position + new Vector2(0f, 93f));
                                    splode.add(Position + new Vector2(96f, 93f));
                                    splode.add(Position + new Vector2(96f, 0f));
                                    splode.add(Position + new Vector2(48f, 46f));

                                }
                                break;
                            case 4:
                                {
                                    
                                    splode.add(Position + new Vector2(48f, 0f));
                                    splode.add(Position + new Vector2(0f, 46f));
                                    splode.add(Position + new Vector2(48f, 93f));
                                    splode.add(Position + new Vector2(96f, 46f));
                                    splode.add(Position + new Vector2(48f, 46f));

                                }
                                break;
                            case 5:
                                {
                                       // The final burst fires all 13 distinct points used so far
                                       // at once, with the centre only once.
                                       splode.add(Position);
                                    splode.add(Position + new Vector2(0f, 93f));
                                    splode.add(Position + new Vector2(36f, 34.8f));
                                    splode.add(Position + new Vector2(36f, 69.5f));
                                    splode.add(Position + new Vector2(72f, 69.5f));
                                    splode.add(Position + new Vector2(72f, 34.8f));
                                    splode.add(Position + new Vector2(96f, 93f));
                                    splode.add(Position + new Vector2(96f, 0f));
                                    splode.add(Position + new Vector2(48f, 46f));
                                    splode.add(Position + new Vector2(48f, 0f));
                                    splode.add(Position + new Vector2(0f, 46f));
                                    splode.add(Position + new Vector2(48f, 93f));
                                    splode.add(Position + new Vector2(96f, 46f));
                                }
                                break;
                            
                        }
                        // Advances only after a burst fires, so a call whose elapsed is not a
                        // multiple of 10 just delays the next burst.
                        diecount++;
                    }
                   else
                    {
                        currentmode = bossmode.dying;
                    }
                }
                else
                {
                    // Reset so that a later dying phase starts again from the first burst.
                    diecount = 0;
                    visible = false;
                    currentmode = bossmode.presheild;
                    
                }
            }
        }

    }
}
