/*
 * Runs a help screen where the player steers Blocky around a grid of 18 icons and, by touching one
 * while pressing enter or A, opens an info page about it. update moves through four states held in
 * select and helpmove: the grid, an opening slide (icons fade out while the helpman panel slides
 * in), the settled info page with up and down paging, and a closing slide started by backspace or
 * B that reverses the opening. sethelp fills the title and text lines for the chosen icon and
 * page, and draw renders either the grid with Blocky or the chosen page with its animated
 * illustration. load must run before update or draw, and draw relies on the positions, colours and
 * text that update and sethelp leave behind.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



namespace blocky
{
    /// <summary>
    /// Holds all state for the help screen. An icon's index in helpsprites is shared by the load
    /// order, anim, the layout loop in update, the sethelp cases and the draw switch, so moving an
    /// entry means changing all five together.
    /// </summary>
    class howto
    {
        #region variables

        /// <summary>
        /// Length of helpsprites and the bound of every loop over it; indices 0 to 17 are also the
        /// case numbers in sethelp.
        /// </summary>
        const int amountsprites = 18;
        /// <summary>
        /// Shared frame counter, advanced once per update by anim and passed to every sprite, tail
        /// and player animation here; it is set back to 0 when it reaches 9999999.
        /// </summary>
        public int animcounter;
        /// <summary>
        /// Frame counter for the SLIVERE illustration only; draw increments it on each call while
        /// entry 5 is shown, and it keeps its count between visits.
        /// </summary>
        int animcounter2;
        /// <summary>
        /// Icons of the grid. The change colour of element 1 also serves as the shared fade tint:
        /// draw tints every grid icon and the header text with it.
        /// </summary>
        public Sprite[] helpsprites = new Sprite[amountsprites];
        /// <summary>
        /// chain orbits icon 4 in the grid; chain2 is the large chain in the BALL AND CHAIN
        /// illustration.
        /// </summary>
        public chainball chain = new chainball();
        public chainball chain2 = new chainball();
        /// <summary>
        /// snaketail trails the snake head at icon 5 in the grid; snaketail2 is the tail of the
        /// illustration on the SLIVERE page.
        /// </summary>
        public tail snaketail = new tail();
        tail snaketail2 = new tail();
        /// <summary>
        /// sincurves moves the grid snake head, and sincurves2 moves the illustration snake on the
        /// SLIVERE page.
        /// </summary>
        sincurve sincurves = new sincurve();
        sincurve sincurves2 = new sincurve();
        /// <summary>
        /// Panel sprite that slides in under or over the info text; update checks its Y position to
        /// decide when a slide has finished.
        /// </summary>
        Sprite helpman = new Sprite();
        /// <summary>
        /// Title and up to five text lines, written by sethelp and read by draw; a field keeps its
        /// old value whenever a sethelp case leaves it unassigned.
        /// </summary>
        string names = "";
        string line1 = "";
        string line2 = "";
        string line3 = "";
        string line4 = "";
        string line5 = "";
        /// <summary>
        /// Page up and page down markers. They are placed when a page opens, greyed to
        /// (100,100,100,150) at the first or last page, and drawn only while the page is settled.
        /// </summary>
        public Sprite arrow = new Sprite();
        public Sprite arrowd = new Sprite();

        /// <summary>
        /// Overlap test between Blocky and each grid icon, refilled for every icon in the layout
        /// loop.
        /// </summary>
        collision coll = new collision();
        /// <summary>
        /// Top-left corner of the 100x100 thumbnail of the chosen icon on the info page.
        /// </summary>
        Vector2 startposselected = new Vector2(50, 250);
        /// <summary>
        /// Tint of everything on the info page. During slides its alpha is 255 minus the grid
        /// tint's alpha, so the page fades in exactly as the grid fades out: with the grid at alpha
        /// 120 the page is at 135.
        /// </summary>
        Color selectedcolor = Color.White;
        /// <summary>
        /// Starts at 50x50. draw uses its height for the controller icon, so until the first grid
        /// pass in update that icon is drawn 50 pixels high.
        /// </summary>
        Rectangle nrect = new Rectangle(0, 0, 50, 50);
        /// <summary>
        /// Boss used for the BLOXX illustration, and for its shield animation on the SHIELD page.
        /// </summary>
        bosssprite bosse = new bosssprite();
        /// <summary>
        /// True while a slide is running in either direction: an opening slide when select is
        /// false, a closing slide when select is true.
        /// </summary>
        public bool helpmove;
        /// <summary>
        /// Step of the current helpman slide, from 0 up to 31. Every slide end sets it back to 0 so
        /// the next slide begins at its start point.
        /// </summary>
        int helpanicount = 0;
        /// <summary>
        /// Index of the chosen icon. It is set only from the layout loop, so it stays within 0 to
        /// 17.
        /// </summary>
        int currentselected;
        /// <summary>
        /// True once an info page has fully opened, and until its closing slide ends.
        /// </summary>
        public bool select;
        /// <summary>
        /// currentpage is the page shown and maxpage the chosen entry's last page. maxpage is set
        /// by sethelp, and update keeps currentpage within 0 to maxpage.
        /// </summary>
        int currentpage;
        int maxpage;
        /// <summary>
        /// Sum of every camspeed passed to update since the last reset; it shifts the header text
        /// so it moves with the camera.
        /// </summary>
        Vector2 OFFY = Vector2.Zero;
        /// <summary>
        /// Mode stored by setchangemode and returned by getchangemode; no other code in this class
        /// reads or writes it.
        /// </summary>
        gamemode.GameMode changeto; 
        #endregion

        #region load and reset
        /// <summary>
        /// Text renderer for the header, titles and lines, loaded in load.
        /// </summary>
        text info = new text();
        /// <summary>
        /// Returns to the grid view: with select false the next update takes the grid branch, and
        /// the header text goes back to its unshifted position. Page, selection, helpman position
        /// and fade tint are left as they are.
        /// </summary>
        public void reset()
        {
            helpanicount = 0;
            select = false;
            snaketail.reset();
            OFFY = Vector2.Zero;

        }
        /// <summary>
        /// Must run before update or draw, because the helpsprites slots stay null until the loop
        /// below fills them. The asset order decides which icon sits at which index, and that index
        /// chooses the layout slot, the sethelp text and the draw case.
        /// </summary>
        public void load(ContentManager content, Vector2 worldmax)
        {
            for (int z = 0; z < amountsprites; z++)
            {
                helpsprites[z] = new Sprite();
            }

            info.LoadContent(content, worldmax);
            arrow.LoadContent(content, "arrow");
            arrow.Scale = .2f;
            arrowd.LoadContent(content, "arrowdown");
            arrowd.Scale = .2f;
            // Prepares the boss health bar and sprite used by the BLOXX illustration.
            bosse.healthload(content);
            bosse.setup(.4f, 361, 349);
            helpsprites[0].LoadContent(content, "ninjas");
            helpsprites[1].LoadContent(content, "ballmagnet");
            helpsprites[2].LoadContent(content, "sparkstrip");
            helpsprites[3].LoadContent(content, "horders");

            helpsprites[4].LoadContent(content, "chain middle");
            // chain is sized for the 35x35 grid icon, and chain2 is enlarged for the illustration.
            chain.load(content);
            chain.scaleall();
            chain2.load(content);
            chain2.scaleallbig();

            helpsprites[5].LoadContent(content, "face of snake");
            snaketail.load(content);
            snaketail2.load(content);

            helpsprites[6].LoadContent(content, "boss");
            helpsprites[7].LoadContent(content, "power2");
            helpsprites[8].LoadContent(content, "powerup");
            helpsprites[9].LoadContent(content, "magnet");
            helpsprites[10].LoadContent(content, "shrink");
            helpsprites[11].LoadContent(content, "sheildpower");
            helpsprites[12].LoadContent(content, "hampow");
            helpsprites[13].LoadContent(content, "extra life");
            helpsprites[14].LoadContent(content, "spiralpow");
            helpsprites[15].LoadContent(content, "spiral");
            helpsprites[16].LoadContent(content, "blockylogo");
            helpsprites[17].LoadContent(content, "controller");
            helpman.LoadContent(content, "shopman");
            // Position before any slide has run. The first slide jumps helpman to that slide's
            // start point, because helpmananim places it at start on step 0.
            helpman.Position = new Vector2(0, 600);

        }
        #endregion

        #region update

        public void setchangemode(gamemode.GameMode newmode)
        {
            changeto = newmode;
        }
        public gamemode.GameMode getchangemode()
        {
            return changeto;
        }
        /// <summary>
        /// Runs one frame of the screen. With select false this is the grid: Blocky moves (except
        /// during a slide), icons are laid out and tested for selection, and an opening slide
        /// advances. With select true this is the info page: back starts the closing slide, up and
        /// down change the page, and a closing slide advances. Call it before draw each frame so
        /// positions and tints are current.
        /// </summary>
        public void update(GameTime time, Vector2 camspeed, bPlayer player, controls controlp1, Vector2 offset, Vector2 worldsize)
        {
            // Icon animations advance first, so chainsup, called from anim, still sees icon 4
            // where the previous frame's layout put it.
            anim();
            OFFY += camspeed;
            if (select)
            {
                // Back only starts the closing slide; the page stays up until helpman has left.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B))
                {
                    helpmove = true;
                }

                // At the last page the down marker is greyed and down presses are ignored; the
                // assignment also brings currentpage back if it is ever past maxpage.
                if (currentpage >= maxpage)
                {
                    currentpage = maxpage; arrowd.change = new Color(100, 100, 100, 150);
                }
                else
                {
                    // Down steps forward one page and refills the text at once; sethelp rewrites
                    // only the lines that page sets.
                    if (controlp1.checkboth(controls.controlkey.down, controls.controlpad.leftanaloguedown) || controlp1.checkpad(controls.controlpad.dirdown))
                    {
                        currentpage++;
                        sethelp(currentpage);
                    }
                    arrowd.change = Color.White;
                }

                // At page 0 the up marker is greyed and up presses are ignored; otherwise up steps
                // back one page and reloads that page's lines.
                if (currentpage <= 0)
                {
                    currentpage = 0; arrow.change = new Color(100, 100, 100, 150);
                }
                else
                {
                    if (controlp1.checkboth(controls.controlkey.up, controls.controlpad.leftanalogueup) || controlp1.checkpad(controls.controlpad.dirup))
                    {
                        currentpage--;
                        sethelp(currentpage);
                    }
                    arrow.change = Color.White;
                }

                // Closing slide: the grid fades back in by 9 per frame while the page fades out
                // and helpman leaves.
                if (helpmove)
                {


                    // A is a byte, so the sum is compared as an int and clamped before it can
                    // wrap. From 252 the sum would be 261, so all channels are set to 255 instead.
                    // Starting at 0, 28 steps reach 252 and the 29th clamps.
                    if (helpsprites[1].change.A + 9 > 255)
                    {
                        helpsprites[1].change.A = 255;
                        helpsprites[1].change.R = 255;
                        helpsprites[1].change.G = 255;
                        helpsprites[1].change.B = 255;
                    }
                    else
                    {
                        helpsprites[1].change.A += 9;
                        helpsprites[1].change.R += 9;
                        helpsprites[1].change.G += 9;
                        helpsprites[1].change.B += 9;

                    }




                    // Page alpha is the complement of grid alpha, built in two byte steps: set A
                    // to 255, then subtract the grid alpha.
                    selectedcolor.A = (byte)255;
                    selectedcolor.A -= helpsprites[1].change.A;
                    // Tails and chain fade together with the grid icons.
                    snaketail.colchange(helpsprites[1].change.A);
                    chain.colchange(helpsprites[1].change.A);
                    // Closing resets the page, so the next entry opened starts on page 0.
                    currentpage = 0;
                    // Entries 0 to 7 and 16 use the lower text panel, so helpman slides down from
                    // y 362 to 540. The other entries use the upper panel, and helpman slides up
                    // from -2 to -180.
                    if (currentselected <= 7 || currentselected == 16)
                    {
                        helpmananim(new Vector2(0, 362), new Vector2(0, 540));

                        // The slide ends once helpman reaches its end point, after helpmananim's
                        // 31 steps; the fade above has already finished after 29.
                        if (helpman.Position.Y >= 540)
                        {
                            select = false;
                            helpmove = false;
                            helpanicount = 0; 
                        }

                    }
                    else
                    {
                        helpmananim(new Vector2(0, -2), new Vector2(0, -180));
                        if (helpman.Position.Y <= -180)
                        {
                            select = false;
                            helpmove = false;
                            helpanicount = 0;
                        }
                    }

                }
                else
                {
                    // Page settled: grid icons, tails and chain are held fully transparent and the
                    // page fully opaque. Only A is written, but grid icons are drawn with element
                    // 1's tint, whose R, G and B the opening slide has already brought to 0.
                    snaketail.colchange(0);
                    chain.colchange(0);
                    selectedcolor.A = (byte)255;
                    for (int i = 0; i < amountsprites; i++)
                    {
                        helpsprites[i].change.A = 0;
                    }
                }
            }
            else
            {
                // Grid branch: Blocky animates every frame, but during the opening slide his input
                // is skipped and his speed zeroed, so he stays still under the fading grid.
                player.Updateanim(animcounter);
                if (!helpmove)
                {
                    player.UpdateMovement(controlp1.returnkey(), controlp1.returnpad(), time, offset, camspeed, worldsize);
                }
                else
                {
                    player.mSpeed = Vector2.Zero;
                }

                // Lays out the grid every frame: four rows of four, 233 pixels per column, at y 0,
                // 166, 333 and 500, with 16 and 17 at fixed central spots, then a 25-pixel margin
                // and the caller's offset. For i = 9: column 1 of the y 333 row gives (233, 333),
                // then (258, 358), plus offset.
                for (int i = 0; i < amountsprites; i++)
                {
                    if (i < 4)
                    {
                        helpsprites[i].Position = new Vector2(233 * i, 0);
                    }
                    else if (i >= 4 && i < 8)
                    {
                        helpsprites[i].Position = new Vector2(233 * (i - 4), 166);
                    }
                    else if (i >= 8 && i < 12)
                    {
                        helpsprites[i].Position = new Vector2(233 * (i - 8), 333);
                    }
                    else if (i == 16)
                    {
                        helpsprites[i].Position = new Vector2(324.5f, 124.5f);
                    }
                    else if (i == 17)
                    {
                        helpsprites[i].Position = new Vector2(324.5f, 374.5f);
                    }
                    else
                    {
                        // Indices 12 to 15 form the bottom row.
                        helpsprites[i].Position = new Vector2(233 * (i - 12), 500);
                    }
                    helpsprites[i].Position += new Vector2(25, 25);
                    helpsprites[i].Position += offset;

                    // The hit box matches the size the icon is drawn at in draw: 50x50 by default,
                    // and wider boxes for the logo and controller. The controller's 75 px height
                    // stays in nrect and is reused as the drawn height in draw for the controller.
                    nrect = new Rectangle(0, 0, 50, 50);
                    if (i == 16)
                    {
                        nrect = new Rectangle(0, 0, 100, 50);
                    }
                    if (i == 17)
                    {
                        nrect = new Rectangle(0, 0, 100, 75);
                    }
                    // Tests Blocky against this icon's box. If he overlaps several icons while
                    // enter or A is pressed, the highest index wins, because later passes
                    // overwrite currentselected.
                    coll.xyset(helpsprites[i].Position, player.Position, nrect, player.Size);
                    if (coll.xycheck() && controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                    {
                        currentselected = i; helpmove = true;
                        // Loads the page 0 text and sets maxpage before the page opens, so
                        // update's page limits are correct from the first info frame.
                        sethelp(0);
                    }

                }

                // Moves the snake head after the loop has reset icon 5 to its grid spot, so the
                // head sits one sine step away from that spot instead of building up an offset.
                snakesup(camspeed);
                // Opening slide: the grid fades out by 9 per frame while the page fades in and
                // helpman slides into the panel chosen by the entry.
                if (helpmove)
                {
                    // Clamped as an int before the byte can wrap below 0: from A = 3 the step
                    // would give -6, so all channels are set to 0. Starting from 255 this happens
                    // on the 29th frame, because 255 = 28 x 9 + 3.
                    if (helpsprites[1].change.A - 9 < 0)
                    {
                        helpsprites[1].change.A = 0;
                        helpsprites[1].change.R = 0;
                        helpsprites[1].change.G = 0;
                        helpsprites[1].change.B = 0;
                    }
                    else
                    {
                        helpsprites[1].change.A -= 9;
                        helpsprites[1].change.R -= 9;
                        helpsprites[1].change.G -= 9;
                        helpsprites[1].change.B -= 9;
                    }


                    chain.colchange(helpsprites[1].change.A);
                    snaketail.colchange(helpsprites[1].change.A);
                    selectedcolor.A = (byte)255;
                    selectedcolor.A -= helpsprites[1].change.A;
                    // Lower-panel entries slide helpman up from 540 to 362, and upper-panel
                    // entries slide it down from -180 to -2, the reverse of the closing slides.
                    if (currentselected <= 7 || currentselected == 16)
                    {
                        helpmananim(new Vector2(0, 540), new Vector2(0, 362));

                        // When helpman arrives, the markers are placed beside its panel and the
                        // page becomes active.
                        if (helpman.Position.Y <= 362)
                        {
                            arrow.Position = new Vector2(713, 369);
                            arrowd.Position = new Vector2(713, 461);
                            select = true;
                            helpmove = false;
                            helpanicount = 0;
                        }

                    }
                    else
                    {
                        helpmananim(new Vector2(0, -180), new Vector2(0, -2));
                        if (helpman.Position.Y >= -2)
                        {
                            arrow.Position = new Vector2(713, 3);
                            arrowd.Position = new Vector2(713, 99);
                            select = true;
                            helpmove = false;
                            helpanicount = 0;
                        }
                    }
                }
                else
                {
                    // Grid settled: every icon, tail and chain is fully opaque and the page colour
                    // fully transparent.
                    for (int i = 0; i < amountsprites; i++)
                    {
                        helpsprites[i].change.A = 255;
                    }
                    snaketail.colchange(255);
                    chain.colchange(255);
                    selectedcolor.A = 0;
                }

            }

        }
        /// <summary>
        /// Steps the grid snake along its sine curve, moves icon 5 by the change between the new
        /// and previous curve points, then pulls the tail after the head, passing the camera speed
        /// on to the tail.
        /// </summary>
        public void snakesup(Vector2 camspeed)
        {
            sincurves.nextpos(20, 450);
            helpsprites[5].Position += sincurves.currentvect() - sincurves.lastvect();
            snaketail.movements(helpsprites[5].Position, .175f, animcounter, camspeed);

        }
        public void snakesup2(Vector2 camspeed)
        {
            sincurves.nextpos(20f, 125f);
            helpsprites[5].Position += (sincurves.currentvect() - sincurves.lastvect()) * .5f;
            snaketail.movements(helpsprites[5].Position, .25f, animcounter, Vector2.Zero);


        }

        /// <summary>
        /// Fills names and line1 to line5 for the entry in currentselected at the given page, and
        /// sets maxpage to that entry's last page. Each case writes only the fields its page needs,
        /// so a page can still show a line from an earlier page. On POINTS page 1, line5 is not
        /// reassigned and still holds the level note from page 0, which is always shown first. An
        /// index with no case changes nothing.
        /// </summary>
        public void sethelp(int page)
        {
            switch (currentselected)
            {
                case 0:
                    names = "NINJA";
                    line1 = "The grunts, the lowest of BLOXXS minions.";
                    line2 = "NINJAS are too strong for Blocky, so he needs";
                    line3 = "the help of power ups to destroy them.";
                    line4 = "Spawns periodically.";
                    line5 = "Retro Unlocked at Level : 0";
                    maxpage = 0;
                    break;
                case 1:
                    names = "SPIKE";
                    line1 = "'SPIKE the indestructible' - cannot be destroyed by";
                    line2 = "normal means Blocky must banish SPIKE to another";
                    line3 = "dimension, by pushing him into PORTALS.";
                    line4 = "Spawns periodically.";
                    line5 = "Retro Unlocked at Level : 10";
                    maxpage = 0;
                    break; 
                case 2:
                    names = "SPARK";
                    line1 = "SPARKS don't harm Blocky, then stun.";
                    line2 = "while stunned the Blocky cannot move.";
                    line3 = "Sparks disappear after some time.";
                    line4 = "Spawns randomly, in random locations.";
                    line5 = "Retro Unlocked at Level : 20";
                    maxpage = 0;
                    break;
                case 3:
                    names = "HORDER";
                    line1 = "Perhaps the scariest of the enemies. HORDERS chase";
                    line2 = "Blocky and are immune to MAGNET POWER. When";
                    line3 = "Blocky has EAT POWER, the HORDERS run away.";
                    line4 = "Spawns periodically.";
                    line5 = "Retro Unlocked at Level : 50";
                    maxpage = 0;
                    break;

                case 4:
                    names = "BALL AND CHAIN";
                    line1 = "Unlike most enemies you don't need a powerup.";
                    line2 = "Blocky must avoid the BALL AND CHAIN ";
                    line3 = "spinning round and hit the centre block to destroy.";
                    line4 = "Spawns randomly, in random locations.";
                    line5 = "Retro Unlocked at Level : 30";
                    maxpage = 0; 
                    break;
                case 5:
                    names = "SLIVERE";
                    line1 = "This enemy can only be defeated if the head is ";
                    line2 = "taken out. HAMMER TIME or EAT POWER is also";
                    line3 = "needed to destroy them";
                    line4 = "Spawns periodically.";
                    line5 = "Retro Unlocked at Level : 40";
                    maxpage = 0;
                    // Restarts both snake tails, so the grid and illustration snakes start fresh
                    // on this page.
                    snaketail.reset();
                    snaketail2.reset();
                    break;
                case 6:
                    names = "BLOXX";
                    // A single space clears the level line for every page of this entry.
                    line5 = " ";
                    if (page == 0)
                    {
                        line1 = "The biggest and the meanest of them all. This critter";
                        line2 = "has his own shield which Blocky must take down. ";
                        line3 = "To destroy the shield use the power up displayed in";
                        line4 = "the centre of the shield.  Any other powerups will be";
                    }
                    else if (page == 1)
                    {
                        line1 = "zapped away if they are the wrong ones. Once the";
                        line2 = "shield is down, attack the BOSS with the A button. ";
                        line3 = "This reduces the HEALTH, shown above each BLOXX.";
                        line4 = "The shield reactivates after an amount of time and";
                    }
                    else if (page == 2)
                    {
                        line1 = "just before a shield activates it flashes as a warning.";
                        line2 = "Slap them up-side-the-head until their HEALTH reaches ";
                        line3 = "zero.  BLOXX only appear in WORLD 6 and above.";
                        line4 = "BLOXX is Blocky's nemesis. Help Blocky defeat him!";
                    }
                    maxpage = 2;
                    break;
                case 7:
                    names = "POINTS";
                    if (page == 0)
                    {
                        line1 = "This power up adds points to the score.";
                        line2 = "For each point collected 1 MONEKY is awarded.";
                        line3 = "Every 3 levels in LUCK awards an additional";
                        line4 = "MONEKY (the currency in the shop to buy items).";
                        line5 = "Retro Unlocked at Level : 5";
                    }
                    else if (page == 1)
                    {
                        line1 = "Blocky has a points magnet that attracts POINTS.";
                        line2 = "Increase the POINT MAGNET stat to increase ";
                        line3 = "the range.";
                        line4 = "Spawns randomly, increase chance with LUCK stat.";

                    }
                    maxpage = 1;
                    break;

                case 8:
                    names = "EAT!";
                    if (page == 0)
                    {
                        line1 = "Activates EAT POWER for a small amount of time,";
                        line2 = "this is shown in the time bar adjacent to Blocky.";
                        line3 = "During EAT POWER, Blocky becomes invincible. ";
                        line4 = "He can now eat the enemies.";
                        line5 = "Retro Unlocked at Level : 10";
                    }
                    else if (page == 1)
                    {
                        line1 = "When Blocky eats an enemy he gets an exponential ";
                        line2 = "bonus for each other enemy of the same type already ";
                        line3 = "eaten during the EAT POWER.";
                        line4 = "Spawns periodically, increase chance with LUCK stat.";

                    }
                    maxpage = 1;
                    break;

                case 9:
                    names = "MAGNET";
                    if (page == 0)
                    {
                        line1 = "Activates MAGNET POWER for a small amount of time,";
                        line2 = "this is shown in the magnet time bar around Blocky.";
                        line3 = "When the time is almost over, the bar flashes";
                        line4 = "as a warning!... So WATCH OUT!";
                        line5 = "Retro Unlocked at Level : 25";
                    }
                    else if (page == 1)
                    {
                        line1 = "During MAGNET POWER, Blocky can repel enemies";
                        line2 = "away.  This helps you have a chance to get other";
                        line3 = "power ups without dying.";
                        line4 = "Spawns periodically, increase chance with LUCK stat.";

                    }
                    maxpage = 1;
                    break;
                case 10:
                    names = "SHRINK";
                    line1 = "This power up shrinks Blocky's size.";
                    line2 = "";
                    line3 = "Spawns periodically, increase chance with LUCK stat.";
                    line4 = "";
                    line5 = "Retro Unlocked at Level : 15";
                    maxpage = 0;
                    break;
                case 11:
                    names = "SHIELD";
                    line1 = "This power up gives Blocky a protective barrier,";
                    line2 = "which will allow one blow that would usually";
                    line3 = "lose a life";
                    line4 = "Spawns periodically, increase chance with LUCK stat.";
                    line5 = "Retro Unlocked at Level : 45";
                    maxpage = 0;
                    break;
                case 12:

                    names = "HAMMER TIME";
                    line1 = "Move the circle to aim where to summon the hammers";
                    line2 = "This then summons a horde of hammers to destroy all";
                    line3 = "enemies in that area. Increase area with HAMMER stat.";
                    line4 = "Spawns randomly, increase chance with LUCK stat.";
                    line5 = "Retro Unlocked at Level : 60";
                    maxpage = 0;
                    break;
                case 13:
                    names = "EXTRA LIFE";
                    line1 = "This power up gives Blocky an additional life.";
                    line2 = "Spawns randomly, increase chance with LUCK stat.";
                    line3 = "EXTRA LIVES only appear on the BONUS wave.";
                    line4 = "";
                    line5 = "";
                    maxpage = 0;
                    break;
                case 14:
                    names = "PORTAL SUMMON";
                    line1 = "This power up summons a temporary PORTAL";
                    line2 = "Spawns randomly, increase chance with LUCK stat.";
                    line3 = "PORTAL SUMMONS only appear on the";
                    line4 = "BOSS & MAGNET waves.";
                    line5 = "Retro Unlocked at Level : 35";
                    maxpage = 0;
                    break;

                case 15:
                    names = "PORTAL";
                    line1 = "A PORTAL is the only thing in the game to defeat";
                    line2 = "the SPIKES.";
                    line3 = "Use the MAGNET to push them into the PORTALS.";
                    line4 = "Some stable portals appear on the MAGNET wave.";
                    line5 = "Retro Unlocked at Level : 35";
                    maxpage = 0;
                    break;
                // For this entry the title also changes with the page.
                case 16:
                    line5 = "";
                    if (page == 0)
                    {
                        names = "The Game";
                        line1 = "Blocky must use his amazing dodging skills, to avoid ";
                        line2 = "his enemies until he has the ability to crush them.";
                        line3 = "Blocky needs to increase his skills if he is to succeed";
                        line4 = "Choose from two types of games to play as Blocky";

                    }
                    else if (page == 1)
                    {
                        names = "Waves Mode";
                        line1 = "This is the main game mode. Each wave has a different";
                        line2 = "goal to complete. Earn experience and moneky ";
                        line3 = "to customize Blocky. New enemies will appear";
                        line4 = "as you progress, with new abilities ...so watch out.";

                    }
                    else if (page == 2)
                    {
                        names = "Retro Mode";
                        line1 = "This is a one off survival mode.";
                        line2 = "Last as long as you can you only have one life!";
                        line3 = "Unlock extra features in Retro mode by progressing";
                        line4 = "through Waves mode.";

                    }
                    maxpage = 2;
                    break;
                case 17:
                    line5 = "";
                    names = "Controls";
                    if (page == 0)
                    {
                        line1 = "Left Analogue - Movements for Blocky";
                        line2 = "Left Trigger - Slow Blocky down for more precision";
                        line3 = "Right Trigger - Show available items (WAVES ONLY)";
                        line4 = "Start - Pause game";

                    }
                    maxpage = 0;
                    break;
            }
        }


        /// <summary>
        /// Moves helpman in a straight line from start to finish over steps 0 to 30 of
        /// helpanicount. It reaches finish on step 30 and then stays still until a caller resets
        /// the count. For 540 to 362 each step is 178 / 30, about 5.93, so step 15 puts it at 451.
        /// </summary>
        public void helpmananim(Vector2 start, Vector2 finish)
        {
            if (helpanicount <= 30)
            {



                helpman.Position = start - (start - finish) / (float)30 * (float)helpanicount;
                helpanicount++;
            }



        }
        #endregion

        #region anim


        /// <summary>
        /// Advances the frames of icons 0 to 15 from the shared counter and keeps the grid chain on
        /// icon 4; icons 16 and 17 are static. It then advances the counter, setting it back to 0
        /// at 9999999 so it stays bounded.
        /// </summary>
        public void anim()
        {
            helpsprites[0].anim(animcounter, 100, 0, 5, 10);
            helpsprites[1].animlr(animcounter, 200, 0, 10, 7);
            helpsprites[2].animlr(animcounter, 200, 0, 5, 7);
            helpsprites[3].anim(animcounter, 200, 0, 5, 10);
            helpsprites[4].animlr(animcounter, 200, 0, 5, 10);
            chainsup();
            helpsprites[5].anim(animcounter, 200, 0, 5, 10);
            helpsprites[6].animlr(animcounter, 361, 0, 3, 15);
            helpsprites[7].anim(animcounter, 89, 0, 3, 10);
            helpsprites[8].anim(animcounter, 50, 0, 3, 6);
            helpsprites[9].anim(animcounter, 200, 0, 1, 5);
            helpsprites[10].anim(animcounter, 200, 0, 3, 10);
            helpsprites[11].anim(animcounter, 154, 0, 3, 10);
            helpsprites[12].anim(animcounter, 100, 0, 2, 10);
            helpsprites[13].anim(animcounter, 200, 0, 1, 5);
            helpsprites[14].anim(animcounter, 255, 0, 4, 5);
            helpsprites[15].animlr(animcounter, 200, 0, 8, 3);
            animcounter++;
            if (animcounter >= 9999999)
            {
                animcounter = 0;
            }

        }

        /// <summary>
        /// Centres the grid chain on icon 4 using the same 35x35 box that draw uses for that icon.
        /// </summary>
        public void chainsup()
        {
            chain.updatepos(helpsprites[4].Position, new Rectangle(0, 0, 35, 35));
        }

        public void chainsup2(Vector2 posi)
        {
            chain.updatepos(posi, new Rectangle(0, 0, 50, 50));
        }
        #endregion

        #region draw
        /// <summary>
        /// Draws the frame after update has set positions and tints. The grid, header, snake and
        /// chain are drawn in both views, faded by the shared tint. With select true the chosen
        /// entry's thumbnail, illustration, picture, helpman and, once settled, its text go on top;
        /// otherwise helpman and Blocky do. Several illustrations advance their own animations
        /// here, so their speed follows the draw rate.
        /// </summary>
        public void draw(SpriteBatch batch, bPlayer player, Sprite sheild, Sprite circle, magpow magnetpow, powerbar eatpower)
        {
            // The tail is drawn first so the icons cover it.
            snaketail.draw(batch);

            // The header lines take their alpha from the shared tint, so they fade with the grid.
            // With the tint at full white, the first line is (210, 235, 255) and the second (255,
            // 255, 210).
            info.Draw(batch, info.centrestring("MOVE BLOCKY &", 1.9f) - new Vector2(0, 25) + OFFY, "MOVE BLOCKY &", new Color(helpsprites[1].change.R - 45, helpsprites[1].change.G - 20, (int)helpsprites[1].change.B, (int)helpsprites[1].change.A), 1.9f);
            info.Draw(batch, info.centrestring("PRESS A FOR INFO", 1.9f) + new Vector2(0, 25) + OFFY, "PRESS A FOR INFO", new Color((int)helpsprites[1].change.R, (int)helpsprites[1].change.G, helpsprites[1].change.B - 45, (int)helpsprites[1].change.A), 1.9f);

            for (int i = 0; i < amountsprites; i++)
            {
                // Icons 4 and 5 are drawn at 35x35 to match the chain's box, 16 and 17 are drawn
                // wide, and the rest at 50x50. All of them use element 1's tint, not their own.
                if (i == 4 || i == 5)
                {

                    batch.Draw(helpsprites[i].mSpriteTexture, new Rectangle((int)helpsprites[i].Position.X, (int)helpsprites[i].Position.Y, 35, 35), helpsprites[i].Source, helpsprites[1].change);
                }
                else if (i == 16 || i == 17)
                {
                    batch.Draw(helpsprites[i].mSpriteTexture, new Rectangle((int)helpsprites[i].Position.X, (int)helpsprites[i].Position.Y, 100, i == 16 ? 50 : nrect.Height), helpsprites[i].Source, helpsprites[1].change);
                }
                else
                {
                    batch.Draw(helpsprites[i].mSpriteTexture, new Rectangle((int)helpsprites[i].Position.X, (int)helpsprites[i].Position.Y, 50, 50), helpsprites[i].Source, helpsprites[1].change);
                }
            }

            // The chain is drawn after the icons so it passes over them.
            chain.draw(batch);
            if (select)
            {
                    Rectangle photopos = new Rectangle();

                    // Thumbnail of the chosen icon on the left, fading with the page.
                    batch.Draw(helpsprites[currentselected].mSpriteTexture, new Rectangle((int)startposselected.X, (int)startposselected.Y, 100, 100), helpsprites[currentselected].Source, selectedcolor);

                    {
                        // Each case chooses photopos for the main picture, and some draw an extra
                        // scene beside it.
                        switch (currentselected)
                        {
                            case 2:
                                {
                                    photopos = new Rectangle(125, 150, 150, 150);
                                    // Re-animates Blocky's own sprite for this scene. update calls
                                    // player.Updateanim only in the grid view, so nothing
                                    // overrides this frame while the page is open.
                                    player.anim(animcounter, 100, 1300, 5, 2);
                                    batch.Draw(player.mSpriteTexture, new Rectangle(525, 150, 150, 150), player.Source, selectedcolor);
                                }
                                break;
                            case 6:
                                {
                                    photopos = new Rectangle(125, 150, 150, 150);
                                    // Puts the boss in eat mode and steps its health, shield and
                                    // weakness animations, then draws them over the boss picture.
                                    bosse.Position = new Vector2(525, 150);
                                    bosse.updatehealth();
                                    bosse.currentmode = bosssprite.bossmode.eat;
                                    bosse.updatesheild(animcounter);
                                    bosse.updateweaknessanim(animcounter);
                                    batch.Draw(helpsprites[currentselected].mSpriteTexture, new Rectangle(525, 150, 150, 150), helpsprites[currentselected].Source, selectedcolor);
                                    bosse.healthbar.Draw(batch);
                                    bosse.sheild.Draw(batch);
                                    bosse.drawweak(batch);
                                }
                                break;
                            case 8:
                                {
                                    photopos = new Rectangle(125, 150, 150, 150);
                                    player.animlr(animcounter, 100, 500, 5, 7);
                                    // The bar is given an x of 400 minus twice its outer width,
                                    // because both layers below are drawn at scale 2 and shifted
                                    // 60 to the right.
                                    eatpower.loop(animcounter, new Vector2(400 - eatpower.barout.Size.Width * 2, 200));
                                    batch.Draw(eatpower.barout.mSpriteTexture, eatpower.barout.Position + new Vector2(60, 0), eatpower.barout.Source, selectedcolor, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                                    batch.Draw(eatpower.barin.mSpriteTexture, eatpower.barin.Position + new Vector2(60, 0), eatpower.barin.Source, selectedcolor, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                                    batch.Draw(player.mSpriteTexture, new Rectangle(605, 275, 150, 150), player.Source, selectedcolor);
                                }
                                break;
                            case 9:
                                {
                                    photopos = new Rectangle(125, 150, 150, 150);
                                    player.animlr(animcounter, 100, 500, 5, 7);
                                    batch.Draw(player.mSpriteTexture, new Rectangle(605, 275, 150, 150), player.Source, selectedcolor);
                                    magnetpow.help(animcounter);
                                    // Two magnet layers: first a fixed 130x117 frame in the page
                                    // tint, then the animated source at 1.28 times its height in
                                    // the magnet's own colour. A 117-high source becomes 149
                                    // pixels after truncation, just under the 150 box.
                                    batch.Draw(magnetpow.magnet.mSpriteTexture, new Rectangle(345, 225, 150, 150), new Rectangle(0, 0, 130, 117), selectedcolor);
                                    batch.Draw(magnetpow.magnet.mSpriteTexture, new Rectangle(345, 225, 150, (int)(magnetpow.magnet.Source.Height * 1.28f)), magnetpow.magnet.Source, magnetpow.magnet.change);

                                }
                                break;
                            case 11:
                                {
                                    photopos = new Rectangle(125, 150, 150, 150);
                                    player.anim(animcounter, 100, 0, 5, 7);
                                    bosse.updatesheild(animcounter);
                                    // The shield animation comes from the boss's shield sprite.
                                    batch.Draw(bosse.sheild.mSpriteTexture, new Rectangle(345, 225, 150, 150), bosse.sheild.Source, selectedcolor);
                                    batch.Draw(player.mSpriteTexture, new Rectangle(605, 275, 150, 150), player.Source, selectedcolor);

                                }
                                break;
                            case 12:
                                {
                                    photopos = new Rectangle(125, 150, 150, 150);
                                    batch.Draw(circle.mSpriteTexture, new Rectangle(605, 275, 150, 150), circle.Source, selectedcolor);
                                }
                                break;
                            case 5:
                                {
                                    // The picture and the tail follow sincurves2, offset to (300,
                                    // 150). animcounter2 advances only here, so this snake moves
                                    // only while its page is drawn.
                                    Rectangle rect = new Rectangle();
                                    Vector2 vect = Vector2.Zero;
                                    sincurves2.nextpos(20f, 150);
                                    vect = sincurves2.currentvect() + new Vector2(300, 150);
                                    rect = new Rectangle((int)vect.X, (int)vect.Y, 150, 150);
                                    photopos = rect;
                                    snaketail2.movements(vect, .75f, animcounter2, Vector2.Zero);
                                    snaketail2.draw(batch);
                                    animcounter2++;

                                }
                                break;
                            case 4:
                                {
                                    photopos = new Rectangle(300, 150, 150, 150);
                                    // chain2 is anchored at the picture's corner. It is drawn here
                                    // and again after the picture, so it also shows on top of it.
                                    chain2.updatepos(new Vector2(300, 150), new Rectangle(0, 0, 150, 150));
                                    chain2.draw(batch);
                                }
                                break;
                            case 16:
                                {
                                    photopos = new Rectangle(355, 200, 250, 100);
                                }
                                break;
                            default:
                                {
                                    photopos = new Rectangle(330, 150, 280, 200);
                                }
                                break;

                        }

                        // Entries that use the upper text panel have their picture moved 125 down,
                        // below that panel: the default (330, 150) becomes (330, 275).
                        if (currentselected >= 8 && currentselected != 16)
                        {
                            photopos.Y = photopos.Y + 125;
                        }

                        batch.Draw(helpsprites[currentselected].mSpriteTexture, photopos, helpsprites[currentselected].Source, selectedcolor);

                        if (currentselected == 4)
                        {
                            chain2.draw(batch);
                        }
                        // helpman is drawn after the picture so its panel covers it while sliding.
                        helpman.Draw(batch);

                        // Markers and text appear only when no slide is running.
                        if (!helpmove)
                        {
                            arrowd.Draw(batch);
                            arrow.Draw(batch);
                            if (currentselected < 8 || currentselected == 16)
                            {
                                // Lower-panel layout: four lines from y 380 in 35-pixel steps,
                                // lighter further down, with the title at the top and the level
                                // note at (550, 305).
                                info.Draw(batch, new Vector2(35, 380), line1, new Color(5, 5, 15, 255), 1.2f);
                                info.Draw(batch, new Vector2(35, 415), line2, new Color(25, 25, 50, 255), 1.2f);
                                info.Draw(batch, new Vector2(35, 450), line3, new Color(45, 45, 85, 255), 1.2f);
                                info.Draw(batch, new Vector2(35, 485), line4, new Color(65, 65, 120, 255), 1.2f);

                                // The title is drawn twice, first white at 2.55 one pixel higher,
                                // then dark at 2.5, so a white rim shows around the dark letters.
                                info.Draw(batch, new Vector2(info.centrestringX(names, 2.55f), 49), names, new Color(255, 255, 255, 255), 2.55f);
                                info.Draw(batch, new Vector2(info.centrestringX(names, 2.5f), 50), names, new Color(5, 5, 15, 255), 2.5f);
                                info.Draw(batch, new Vector2(550, 305), line5, new Color(125, 65, 65, 255), 1.2f);


                            }
                            else
                            {
                                // Upper-panel layout mirrors the lower one, with the lines at the
                                // top and the title near the bottom.
                                info.Draw(batch, new Vector2(35, 25), line1, new Color(25, 25, 50, 255), 1.2f);
                                info.Draw(batch, new Vector2(35, 65), line2, new Color(25, 25, 50, 255), 1.2f);
                                info.Draw(batch, new Vector2(35, 105), line3, new Color(45, 45, 85, 255), 1.2f);
                                info.Draw(batch, new Vector2(35, 140), line4, new Color(65, 65, 120, 255), 1.2f);
                                info.Draw(batch, new Vector2(info.centrestringX(names, 2.55f), 475.4f), names, new Color(255, 255, 255, 255), 2.55f);
                                info.Draw(batch, new Vector2(info.centrestringX(names, 2.5f), 475), names, new Color(5, 5, 15, 255), 2.5f);
                                info.Draw(batch, new Vector2(550, 240), line5, new Color(125, 65, 65, 255), 1.2f);
                                
                            }
                        }
                }

            }
            else
            {
                // Grid view: helpman is drawn wherever the last slide left it, with Blocky on top.
                helpman.Draw(batch);
                player.Draw(batch);

            }



        }
        #endregion
    }
}
