/*
 * Runs the title menu's screens: a main list, game select, world select, options, sound levels,
 * delete-save confirmation and credits, all switched by the substate field. Update is called once
 * per frame with fresh input and the shared game objects. It moves the cursor index selcount,
 * wraps it to the active screen's row count, acts on confirm or back presses and places the
 * highlight sprite. Draw then renders only the active screen from that state. Draw shifts
 * menubutton downward row by row, and the next Update puts it back at menustart, so each Draw
 * needs an Update before it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace blocky
{
    /// <summary>
    /// One instance holds all menu state across frames. Other screens are reached by calling change
    /// on the gamemode object passed to Update, and the exit flag is read from outside.
    /// </summary>
    class menu
    {
        
        //Control Input
        KeyboardState currentkey;
        /// <summary>
        /// Copies of the frame's input states, stored at the start of Update. The transition
        /// branches later overwrite the previous-state copies with the current ones.
        /// </summary>
        KeyboardState lastkey;
        GamePadState lastpad;
        GamePadState currentpad;
        // World Select Help Man stuff
        bool helpmove = false;
        
        //menu sprites create
        Sprite load = new Sprite();
        /// <summary>
        /// Shared button and highlight sprites. Each screen reuses the single menubutton sprite by
        /// moving it down once per row while drawing.
        /// </summary>
        Sprite menubutton = new Sprite();
        Sprite menuselect = new Sprite();
        Sprite arrow = new Sprite();
        Sprite arrowd = new Sprite();
        Sprite worldsel = new Sprite();
        Sprite helpman = new Sprite();
        Sprite button = new Sprite();
        
        /// <summary>
        /// Cursor row on the active screen. Input can push it one past either end, and each
        /// screen's block then wraps it: main uses 0..4, options and game select 0..3, delete and
        /// sounds 0..1.
        /// </summary>
        public int selcount;
        /// <summary>
        /// Set when the cursor moves. While it is true, Update grows the highlight back from 0.35
        /// toward 0.42 scale.
        /// </summary>
        bool menustretch;
        public bool exit = false; //bool set in game1 to exit the game
        /// <summary>
        /// Step counter for helpmananim, which runs from 0 to 30. It is reset to 0 whenever the
        /// help figure must start a new slide.
        /// </summary>
        int helpanicount = 0;
        /// <summary>
        /// Screens of the menu. Update and Draw each test substate against these with independent
        /// if blocks rather than a switch.
        /// </summary>
        public enum submenu
        {
            main,
            highscore,
            howtoplay,
            options,
            loading,
            gameselect,
            worldselect,
            sounds,
            delete,
            credits,
            pregame
        }

        /// <summary>
        /// Top-left of the first button row. Update copies it into both menubutton and the
        /// highlight every frame.
        /// </summary>
        static Vector2 menustart = new Vector2(50, 50);

        //create crazy background for the blocky logo
        crazybackground blockylogo = new crazybackground();

        //menu rectangles
        Rectangle optsource = new Rectangle(0, 0, 360, 325);
        Rectangle retrosource = new Rectangle(365, 0, 228, 45);
        Rectangle levelsource = new Rectangle(365, 50, 228, 45);
        
        //position variables
        Vector2 normpos = new Vector2(20, 20);
        Vector2 levelpos = new Vector2(400, 30);
        Vector2 worldselstart = new Vector2(280, 15);

        //sounds
        Sprite barout = new Sprite();
        Sprite barin = new Sprite();

        //world select var
        int levcount = 1;
        /// <summary>
        /// Becomes true when the second main-menu row is confirmed. It returns to false only when
        /// the cursor leaves that row, and Draw shows the sign-in message only in trial mode.
        /// </summary>
        bool cantbuy = false;
        Vector2 cantbuypos = new Vector2(345, 150);

        /// <summary>
        /// Volume levels, stored as crop rectangles for the inner bar image. Width runs from 0 to
        /// 264, so the visible fill is the fraction width / 264, and the fields are public so other
        /// code can read them.
        /// </summary>
        public Rectangle sound = new Rectangle(0, 0, 264, 54);
        public Rectangle music = new Rectangle(0, 0, 264, 54);
        /// <summary>
        /// The menu starts on pregame. Update neither navigates nor handles buttons for that
        /// screen, so something outside this class must move substate off it.
        /// </summary>
        public submenu substate = submenu.pregame; //creates variable for menu status
        text menutxt = new text();

        //loads menu content 
        public void LoadContent(ContentManager theContentManager, Vector2 worldMax)
        {
            // The logo background needs its asset name set before LoadContent, since that call
            // loads the named content.
            blockylogo.asset = "blockylogo";//sets the crazy background asset as blockylogo set in the xml file
            blockylogo.LoadContent(theContentManager, worldMax);//loads the bacground
            blockylogo.Position = new Vector2(550, 380);//position on the screen

            //menu button 
            menubutton.LoadContent(theContentManager, "newmenu");
            // Resting button scale. The highlight uses 0.42 at rest and 0.35 just after a move, so
            // it is drawn slightly larger than the button it covers.
            menubutton.Scale = 0.35f;
            // Default button tint. Game select temporarily greys it for the unavailable Continue
            // row and then restores this value.
            menubutton.change = new Color(200, 200, 200, 200);

            //menu highlighter button
            menuselect.LoadContent(theContentManager, "newmenusel");
            menuselect.Scale = 0.42f;
            menuselect.change = Color.White;

            // The text helper receives worldMax, which its centrestringX calls later use to centre
            // strings horizontally.
            menutxt.LoadContent(theContentManager, worldMax);

            //load sounds
            barout.LoadContent(theContentManager, "volbarout");
            // Both volume bar layers share the same scale so the inner fill lines up with the
            // outline.
            barout.Scale = 0.75f;

            barin.LoadContent(theContentManager, "volbarin");
            barin.Scale = 0.75f;

            //load arrow for world select
            arrow.LoadContent(theContentManager, "arrow");
            // Both arrows are scaled here before their Size is read for horizontal centring below.
            arrow.Scale = 0.25f;

            //load down arrow
            arrowd.LoadContent(theContentManager, "arrowdown");
            arrowd.Scale = 0.25f;

            //help man for world select
            helpman.LoadContent(theContentManager, "shopman");
            helpman.Position = new Vector2(0, 600);

            //load button for back/change which one you love
            //xbox button that you don't
            button.LoadContent(theContentManager, "xboxbuttons");
            // Selects a 50x40 cell of the button sheet. That cell is the back-prompt icon drawn on
            // credits, sounds and delete.
            button.Source = new Rectangle(40, 0, 50, 40);
            button.Scale = 0.75f;

            //load world sle
            worldsel.LoadContent(theContentManager, "worldselect2");
            // Scale is set before the worldselstart calculation below reads worldsel.Size, so the
            // box is centred using its final width.
            worldsel.Scale = 1;
            
            //initialise where the world select box should be drawn on the menu
            worldselstart = new Vector2(worldMax.X / 2 - worldsel.Size.Width / 2, 15);

            // arrow positions that point at the world select 
            arrow.Position = new Vector2(worldMax.X / 2 - arrow.Size.Width / 2, 35);
            // The world box and both arrows are centred on worldMax.X / 2. The up arrow sits at y
            // 35 and the down arrow at y 285, above and below the box that starts at y 15.
            worldsel.Position = worldselstart;
            // Each X is half the screen width minus half the sprite width, for example (960 / 2) -
            // (100 / 2) = 430 for a 100-wide arrow on a 960-wide screen.
            arrowd.Position = new Vector2(worldMax.X / 2 - arrowd.Size.Width / 2, 285);
        }

        /// pass it the current stuffs
        public virtual void Update(GameTime theGameTime, KeyboardState currentk, KeyboardState lastk, GamePadState currentg, GamePadState lastg, gamemode place, fire ball, levelcontroller levelcontrol, gamemode nextplace, howto howtoplay,controls controlp1,bPlayer player,SoundBank sounds)
        {
            // The screen blocks below are separate ifs run in order. A substate set by an earlier
            // block is therefore handled by later blocks in the same call, with selcount as
            // already modified.
            lastkey = lastk;
            currentkey = currentk;
            lastpad = lastg;
            currentpad = currentg;
            // pregame is the screen you see before the actual menu after the logos have displayed
            if (substate != menu.submenu.pregame && substate != menu.submenu.sounds)
            {
               //update the crazybackground for blocky logo
                blockylogo.Update(theGameTime, 20, 10, 1);
                 //Move cursor left
                if (controlp1.checkboth(controls.controlkey.left, controls.controlpad.leftanalogueleft) || controlp1.checkpad(controls.controlpad.dirleft) || controlp1.checkboth(controls.controlkey.up, controls.controlpad.leftanalogueup) || controlp1.checkpad(controls.controlpad.dirup))
                {
                    // Left or up moves the cursor one row up. The value can briefly reach -1 here
                    // until the active screen's block wraps it.
                    selcount--;
                    sounds.PlayCue("menumove");
                    // On world select the same press raises the world number instead, so up steps
                    // toward higher worlds. levcount is clamped to 1..maxworld in the world-select
                    // block further down.
                    if (substate == submenu.worldselect)
                    {
                        levcount ++;
                    }
                    // Shrinking the highlight to 0.35 restarts the stretch animation, giving
                    // visible feedback on every move.
                    menustretch = true;
                    menuselect.Scale = 0.35f;
                }
                 //move cursor right
                if (controlp1.checkpad(controls.controlpad.dirright) || controlp1.checkboth(controls.controlkey.right, controls.controlpad.leftanalogueright) || controlp1.checkboth(controls.controlkey.down, controls.controlpad.leftanaloguedown) || controlp1.checkpad(controls.controlpad.dirdown))
                {
                    // Right or down moves the cursor one row down. The active screen's block wraps
                    // it back to 0 past the last row.
                    selcount++;
                    sounds.PlayCue("menumove");
                    if (substate == submenu.worldselect)
                    {
                        levcount --;
                    }
                    menustretch = true;
                    menuselect.Scale = 0.35f;
                }
            }
            // controls for sound menu
            if (substate == submenu.sounds)
            {
                // The sounds screen only reacts to up and down here, because left and right adjust
                // the volume bars further down.
                if (controlp1.checkboth(controls.controlkey.up, controls.controlpad.leftanalogueup) || controlp1.checkpad(controls.controlpad.dirup))
                {
                    selcount--;
                    sounds.PlayCue("menumove");
                    if (substate == submenu.worldselect)
                    {
                        levcount++;
                    }
                    menustretch = true;
                    menuselect.Scale = 0.35f;
                }
                if (controlp1.checkboth(controls.controlkey.down, controls.controlpad.leftanaloguedown) || controlp1.checkpad(controls.controlpad.dirdown))
                {
                    selcount++;
                    sounds.PlayCue("menumove");
                    if (substate == submenu.worldselect)
                    {
                        levcount--;
                    }
                    menustretch = true;
                    menuselect.Scale = 0.35f;
                }
            
            }
            #region options
                //options controls
            if (substate == submenu.options)
            {
                // Wraps the four options rows. For example, selcount 4 after moving down from Back
                // becomes 0, and -1 becomes 3.
                if (selcount >= 4)
                {
                    selcount = 0;
                }
                if (selcount <= -1)
                {
                    selcount = 3;
                }

                //change to main menu if backspace is pressed.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    // Back from options lands on the main menu with the cursor on row 3, which is
                    // the Options row there.
                    substate = submenu.main;
                    lastpad = currentpad;
                    lastkey = currentkey;
                    // The main block runs later in this same call with selcount 3, which is within
                    // its 0..4 range.
                    selcount = 3;
                }

                //selection buttons
                if (controlp1.checkpad(controls.controlpad.start) || controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    lastpad = currentpad;
                    lastkey = currentkey;
                    sounds.PlayCue("menuselect");
                    // The rows are Sounds, Delete Save, Credits and Back, matching the draw order
                    // in Draw.
                    if (selcount == 0)
                    {
                        substate = submenu.sounds;
                    }
                    if (selcount == 1)
                    {
                        // Delete opens with the cursor on No (row 0), so a second confirm does not
                        // pick Yes.
                        selcount = 0;
                        substate = submenu.delete;
                    }
                    if (selcount == 2)
                    {
                        substate = submenu.credits;
                    }
                    if (selcount == 3)
                    {
                        // Choosing Back here also lands on the main menu, but with the cursor on
                        // Play.
                        substate = submenu.main;
                        selcount = 0;
                    }
                }
            }
            #endregion

            #region mainmenu
                //update main options
            if (substate == submenu.main)
            {
                // Wraps the five main rows: Play, Buy Game or HighScore, How To Play, Options and
                // Exit.
                if (selcount >= 5)
                {
                    selcount = 0;
                }
                // Moving up from Play wraps to Exit.
                if (selcount <= -1)
                {
                    selcount = 4;
                }

                //backspace goes to pregame
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    // Back from the main menu returns to the pregame screen, where this class does
                    // no input handling.
                    lastpad = currentpad;
                    lastkey = currentkey;
                    substate = submenu.pregame;
                    selcount = 0;
                }
                // Leaving row 1 clears the purchase-failure message so it is shown only while that
                // row is selected.
                if (selcount != 1)
                {
                    cantbuy = false;
                }
                //selection
                if (controlp1.checkpad(controls.controlpad.start) || controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    sounds.PlayCue("menuselect");
                    lastpad = currentpad;
                    lastkey = currentkey;
                    // Play opens game select. The game-select block then runs in the same call
                    // with the current selcount.
                    if (selcount == 0)
                    {
                        substate = submenu.gameselect;
                    }
                    // Row 1 does double duty. In trial mode it offers the marketplace when the
                    // controlling profile can buy, otherwise it opens the high score screen.
                    if (selcount == 1)
                    {
                        //checks if the player is only trialling the game
                        //if he is then they can buy the game otherwise a highscore tab
                        cantbuy = true;
                        // Guide.IsTrialMode and the marketplace calls come from XNA GamerServices.
                        if (Guide.IsTrialMode)
                        {
                            // When the controlling profile cannot buy, no marketplace is opened
                            // and only the cantbuy message remains.
                            if (controlp1.controllingplayer.CanBuyGame())
                            {
                                Guide.ShowMarketplace(controlp1.controllingplayer);
                             
                            }
                            else
                            {
                                cantbuy = true;
                            }
                        }
                        else
                        {
                            // Highscores are a separate game mode, so the menu substate is left
                            // unchanged for when control returns.
                            place.change(gamemode.GameMode.menuhigh); // highscore
                        }

                    }
                    // How To Play is told to return to the menu mode when it finishes.
                    if (selcount == 2)
                    {
                        place.change(gamemode.GameMode.howtoplay);
                        howtoplay.setchangemode(gamemode.GameMode.menu);
                        // Controls are refreshed before the mode switch, which keeps the current
                        // press from also counting on the next screen.
                        controlp1.updateboth();

                    }
                    // Options opens with the cursor on its first row, Sounds.
                    if (selcount == 3)
                    {
                        substate = submenu.options;
                        selcount = 0;
                        lastpad = currentpad;
                    }
                    // Only raises the public exit flag. Closing the game is left to whoever reads
                    // the flag.
                    if (selcount == 4)
                    {
                        exit = true; //exit
                    }




                }
            }
            #endregion
            #region xboxmenu
                //xbox menu selectable buttons
            if (substate == submenu.delete)
            {
                // Delete has two rows: No (0) and Yes (1).
                if (selcount >= 2)
                {
                    selcount = 0;
                }
                if (selcount <= -1)
                {
                    selcount = 1;
                }

                // order them from bottom to top
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    // Back from delete, or choosing No, returns to options with the cursor on
                    // Sounds.
                    lastpad = currentpad;
                    lastkey = currentkey;
                    substate = submenu.options;
                    selcount = 0;
                }
                if (controlp1.checkpad(controls.controlpad.start) || controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    sounds.PlayCue("menuselect");
                    lastpad = currentpad;
                    lastkey = currentkey;
                    // Row 0 is No. Because selcount is not reset here, options opens with its
                    // cursor on row 0.
                    if (selcount == 0)
                    {
                        substate = submenu.options;
                    }
                    if (selcount == 1)
                    {
                        // Yes hands off to the delete game mode, which does the actual removal of
                        // saved data.
                        place.change(gamemode.GameMode.delete);
                    }

                }
            }
            #endregion

                //sounds control
            if (substate == submenu.sounds)
            {
                // Row 0 is the sound-effects bar and row 1 is the music bar.
                if (selcount >= 2)
                {
                    selcount = 0;
                }
                if (selcount <= -1)
                {
                    selcount = 1;
                }
              //sound control uses the music and sound levels and moves the little box around
                if (controlp1.checkbothdwn(controls.controlkey.left, controls.controlpad.leftanalogueleft) || controlp1.checkpaddwn(controls.controlpad.dirleft))
                {
                    // The held-down checks apply to left and right, so holding a direction changes
                    // a level by 1 every frame. Going from full to empty takes 264 frames.
                    if (selcount == 0)
                    {
                        // Width is clamped to 0..264 so the bar's source rectangle never goes
                        // negative or past the bar image's 264 width.
                        if (sound.Width > 0)
                        {
                            sound.Width--;
                        }
                    }
                    else if (selcount == 1)
                    {
                        if (music.Width > 0)
                        {
                            music.Width--;
                        }
                    }
                }
                else if (controlp1.checkbothdwn(controls.controlkey.right, controls.controlpad.leftanalogueright) || controlp1.checkpaddwn(controls.controlpad.dirright))
                {
                    if (selcount == 0)
                    {
                        // The upper limit of 264 matches the rectangle's initial width, which is
                        // full volume.
                        if (sound.Width < 264)
                        {
                            sound.Width++;
                        }
                    }
                    else if (selcount == 1)
                    {
                        if (music.Width < 264)
                        {
                            music.Width++;
                        }
                    }
                }

                // Only the B or backspace combination is checked here; the back-button pair used
                // on the other screens is not.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) )
                {
                    lastpad = currentpad;
                    lastkey = currentkey;
                    substate = submenu.options;
                    selcount = 0;
                }

            }
            #region gameselect

            //game selection (retro,level,new)
            if (substate == submenu.gameselect)
            {
                 //update crazy background
                blockylogo.Update(theGameTime, 20, 10, 1);
                // Wraps the four game-select rows: Continue, New Game, Retro and Menu.
                if (selcount >= 4)
                {
                    selcount = 0;
                }
                if (selcount <= -1)
                {
                    selcount = 3;
                }

                // Backing out lands on the main menu with the cursor on Play.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    substate = submenu.main;
                    lastpad = currentpad;
                    lastkey = currentkey;
                    selcount = 0;
                }  
                
                //selctable crap on the game selection
                if (controlp1.checkpad(controls.controlpad.start) || controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    lastpad = currentpad;
                    lastkey = currentkey;
                    sounds.PlayCue("menuselect");
                    // Continue only acts when the level controller's wave is neither 0 nor 1.
                    // Otherwise pressing it does nothing beyond the sound cue.
                    if (selcount == 0)
                    {
                        //if it has been recently played allow to play
                        if (levelcontrol.wave != 0 && levelcontrol.wave != 1)
                        {
                            // Continuing goes straight to the level screen with the controller's
                            // existing world and wave.
                            place.change(gamemode.GameMode.levelscreen);
                        }
                    }
                    // New Game does not start at once. It opens world select with the cursor
                    // reset.
                    if (selcount == 1)
                    {
                        selcount = 0;
                        substate = submenu.worldselect;
                    }
                    // Retro switches to its own pre-game mode and leaves the menu substate as game
                    // select.
                    if (selcount == 2)
                    {
                        place.change(gamemode.GameMode.preretro); //go to retro
                    }
                    // Back to the main menu. The cursor ends on Play.
                    if (selcount == 3)
                    {
                        selcount = 0;
                        substate = submenu.main;
                        selcount = 0;
                        lastpad = currentpad;
                    }

                }
            }
            #endregion

                //credits controls
            if (substate == submenu.credits)
            {
                // Credits has no cursor, only a back action. Back returns to options and keeps the
                // selcount the options screen already had.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    substate = submenu.options;
                    lastpad = currentpad;
                    lastkey = currentkey;
                }
            }

            // also world selctio
            if (substate == submenu.worldselect)
            {
                // While helpmove is true the help figure slides down off the preview position.
                // Once it arrives, the chosen world starts.
                if (helpmove) //world selection menu if the player has selected one of them 
                    // then the help man preview box will go away
                {
                    // The slide runs from y 362 to y 540 over 30 frames. helpanicount is reset to
                    // 0 at selection so it starts from the first step.
                    helpmananim(new Vector2(0, 362), new Vector2(0, 540));

                    // The slide ends at helpanicount 30, exactly at y 540, so this test passes on
                    // that frame.
                    if (helpman.Position.Y >= 540)
                    {
                        helpmove = false;
                        // The controller is reset before the world is assigned, so the chosen
                        // world is the last value written to it.
                        levelcontrol.reset(); // start the level at set levels
                        player.lives = 3;
                        // levcount has already been clamped to 1..maxworld on an earlier frame,
                        // before the selection was made.
                        levelcontrol.world = levcount;
                        place.change(gamemode.GameMode.levelscreen);
                        // The menu returns to main for when control comes back from the game.
                        substate = submenu.main;
                        helpanicount = 0;
                    }

                }
                else
                {
                    // Without a selection, the figure slides up from y 540 to y 362 and stays
                    // there after 30 steps.
                    helpmananim(new Vector2(0, 540), new Vector2(0, 362));

                }
                // Clamps the world choice to 1..maxworld. For example, with maxworld 3, pressing
                // up at 3 gives 4, which is set back to 3 here.
                if (levcount > levelcontrol.maxworld)
                {
                    levcount = levelcontrol.maxworld;
                }
                // Values at or below 0 become 1, so a maxworld of 0 or less still leaves levcount
                // at 1.
                if (levcount <= 0)
                {
                    levcount = 1;
                }
                // Back restarts the help animation counter so the figure slides up again the next
                // time world select opens.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    substate = submenu.gameselect;
                    helpanicount = 0;
                    // Row 1 of game select is New Game, the entry that opened this screen.
                    selcount = 1; // world select is next to menu
                    lastpad = currentpad;
                    lastkey = currentkey;
                }
                if (!helpmove)
                {
                    // Confirming is blocked while the slide-out is running, so one selection
                    // cannot be triggered twice.
                    if (controlp1.checkpad(controls.controlpad.start) || controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                    {
                        sounds.PlayCue("menuselect");
                        helpanicount = 0;
                        // Wave 1 marks a fresh start. Game select treats waves 0 and 1 as having
                        // no game to continue.
                        levelcontrol.wave = 1;
                        //puts you in avoid mode because the game needs to be reset for move and collectmode
                        levelcontrol.gametype = levelcontroller.leveltype.avoid;
                        lastpad = currentpad;
                        lastkey = currentkey;
                        // Starts the slide-out. The level itself begins a few frames later, when
                        // the figure reaches y 540.
                        helpmove = true;
                    }
                }
            }

            //selector stretching
            if (menustretch == true)
            {
                // Grows the highlight by 0.005 per frame. Starting from 0.35, it needs about 14
                // frames to reach 0.42, when stretching stops.
                if (menuselect.Scale < 0.42)
                {
                    // Draw feeds this scale into the label size as 1.5 + (scale - 0.4) * 10, which
                    // gives 1.0 at 0.35 and 1.7 at 0.42.
                    menuselect.Scale += 0.005f;
                }
                else
                {
                    menustretch = false;
                }
            }

            //Select the right menu button + Cursor move commands
            if (substate != submenu.delete)
            {
                // Every list screen except delete starts its rows at menustart.
                menuselect.Position = menustart;
            }
            else
            {
                // Delete draws its buttons from (330, 290), so the highlight uses the same origin.
                menuselect.Position = new Vector2(330, 290);
            }
            // Centres the larger highlight over the button by subtracting half of each size
            // difference. For example, a highlight 20 wider and 10 taller moves 10 left and 5 up.
            menuselect.Position -= new Vector2((menuselect.Size.Width - menubutton.Size.Width) / 2, (menuselect.Size.Height - menubutton.Size.Height) / 2);
            // Moves down one row per cursor step with the same height + 25 spacing Draw uses
            // between buttons. Since both use the sprites' sizes, the spacing stays aligned if the
            // art changes.
            menuselect.Position.Y += selcount * (menubutton.Size.Height + 25);
            //selcount to standardize the movement amongst stuffs
            //if menu stuffs change sizes then it will continue to work

            menubutton.Position = menustart;

        }

        /// <summary>
        /// Linear slide between two points over 30 steps. Each call advances one step, and the
        /// sprite stays at finish once the counter passes 30.
        /// </summary>
        public void helpmananim(Vector2 start, Vector2 finish)
        {
            // helpanicount reaches 31 after the final step. Further calls then leave the position
            // alone until the counter is reset.
            if (helpanicount <= 30)
            {
                // Position is start minus step/30 of the distance. From 540 toward 362, step 15
                // gives 540 - 178 / 30 * 15 = 451, and step 30 gives 362.
                helpman.Position = start - (start - finish) / 30 * (float)helpanicount;
                helpanicount++;
            }
        }
        /// <summary>
        /// Draws only the screen named by substate. It uses the sprite positions and selcount
        /// prepared by Update, and it moves menubutton downward as it lays out rows.
        /// </summary>
        public virtual void Draw(SpriteBatch theSpriteBatch,levelcontroller levelcontrol)
        {
            //Default select color but with stuffs below in credits draw it stops
            menuselect.change = Color.White;
            // Credits is static text. Each line is centred horizontally through centrestringX at
            // the same scale it is drawn with, on fixed Y rows.
            if (substate == submenu.credits)
            {

                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Credits", 2.5f), 30), "Credits", new Color(125, 125, 140, 255), 2.5f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Game Design/Programming", 1.5f), 110), "Game Design/Programming", new Color(95, 99, 129, 255), 1.5f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Dana Whitfield", 1.3f), 150), "Dana Whitfield", new Color(175, 175, 145, 255), 1.3f);

                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Art", 1.5f), 200), "Art", new Color(95, 99, 129, 255), 1.5f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Dana Whitfield & Robin Castell", 1.3f), 240), "Dana Whitfield & Robin Castell", new Color(175, 175, 145, 255), 1.3f);

                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Sound Effects", 1.5f), 290), "Sound Effects", new Color(95, 99, 129, 255), 1.5f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Dana Whitfield", 1.3f), 330), "Dana Whitfield", new Color(175, 175, 145, 255), 1.3f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Music", 1.5f), 380), "Music", new Color(95, 99, 129, 255), 1.5f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("The Copper Kettles", 1.3f), 420), "The Copper Kettles", new Color(175, 175, 145, 255), 1.3f);
                // The back-button icon is placed beside its prompt text.
                button.Position = new Vector2(320, 485);
                button.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, new Vector2(380, 490), "Return To Main Menu");
            }
            
            // The bar being edited is drawn at full white, and the other bar and label are dimmed,
            // so the selected control stands out.
            if (substate == submenu.sounds)
            {
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Sound Levels", 2.5f), 45), "Sound Levels", new Color(125, 125, 140, 255), 2.5f);

                // Row 0 is sound effects (upper bar at y 207), and row 1 is music (lower bar at y
                // 360).
                if (selcount == 0)
                {
                    menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Music", 1.5f), 288), "music", new Color(50,50,50, 250), 1.5f);
                    menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Sound Effects", 1.5f), 135), "Sound Effects", Color.White, 1.5f);

                    // barin's source is the sound rectangle, so only the left width / 264 of the
                    // fill image is shown, which is the current level.
                    barin.Source = sound;
                    // Both layers are centred on x 480 using the outline's width so the fill
                    // starts at the outline's left edge. The fill is drawn first so the outline
                    // frames it.
                    barin.Position = new Vector2(480 - barout.Size.Width / 2, 207);
                    barin.change = new Color(255, 255, 255, 255);
                    barout.change = new Color(255, 255, 255, 255);
                    barin.Draw(theSpriteBatch);
                    barout.Position = new Vector2(480 - barout.Size.Width / 2, 207);
                    barout.Draw(theSpriteBatch);
                    // The same fill sprite is reused for the music bar by swapping its source
                    // rectangle.
                    barin.Source = music;
                    barin.change = new Color(50, 50, 50, 50);
                    barout.change = new Color(50, 50, 50, 250);
                    barin.Position = new Vector2(480 - barout.Size.Width / 2, 360);
                    barin.Draw(theSpriteBatch);
                    barout.Position = new Vector2(480 - barout.Size.Width / 2, 360);
                    barout.Draw(theSpriteBatch);                    
                }
                else if (selcount == 1)
                {
                    menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Music", 1.5f), 288), "music", Color.White, 1.5f);
                    menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Sound Effects", 1.5f), 135), "Sound Effects", new Color(50, 50, 50, 250), 1.5f);
                    barin.Source = sound;
                    barin.change = new Color(50,50,50, 50);
                    barout.change = new Color(50, 50, 50, 250);
                    barin.Position = new Vector2(480 - barout.Size.Width / 2, 207);
                    barin.Draw(theSpriteBatch);
                    barout.Position = new Vector2(480 - barout.Size.Width / 2, 207);
                    barout.Draw(theSpriteBatch);
                    barout.change = new Color(255, 255, 255, 255);
                    barin.change = new Color(255, 255, 255, 255);
                    barin.Source = music;
                    barin.Position = new Vector2(480 - barout.Size.Width / 2, 360);
                    barin.Draw(theSpriteBatch);
                    barout.Position = new Vector2(480 - barout.Size.Width / 2, 360);
                    barout.Draw(theSpriteBatch);
                }
                // Places the back prompt icon for the sound screen, a little above the one on
                // credits.
                button.Position = new Vector2(320, 505-59.5f);
                button.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, new Vector2(380, 450), "Return To Main Menu");
            }
            // Confirmation screen with two buttons. Update positions the highlight at the same
            // (330, 290) origin.
            if (substate == submenu.delete)
            {
                // r is the text box for the first button. Labels are centred inside the rectangle
                // passed to menutxt.Draw.
                Rectangle r = new Rectangle(330, 290, menubutton.Size.Width, menubutton.Size.Height);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Delete Save Data", 2.5f), 50), "Delete Save Data", new Color(125, 125, 140, 255), 2.5f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("Are you sure you want to Delete ALL Game Data?", 1.3f), 170), "Are you sure you want to Delete ALL Game Data?", new Color(175, 175, 145, 255), 1.3f);
                menutxt.Draw(theSpriteBatch, new Vector2(menutxt.centrestringX("YOU CAN NOT UNDO THIS!", 1.3f), 230), "YOU CAN NOT UNDO THIS!", new Color(175, 5, 5, 255), 1.3f);

                //menu options
                menubutton.Position = new Vector2(r.X, 290);
                //back
                button.Position = new Vector2(320, 485);
                button.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, new Vector2(380, 490), "Return To Main Menu");
                menubutton.Draw(theSpriteBatch);
                //you have to draw the rectangle information because the rectangle is used to centre all the text
                //if a rectangle isn't used then the offset of text will be messed up
                //all the menu options can basically be copied from the original
                menutxt.Draw(theSpriteBatch, r, "No", Color.Black, 1.5f);
                // Moves to the second row with the same height + 25 spacing Update uses for the
                // highlight.
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                // r follows the button down so Yes is centred in the second button.
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Yes", Color.Black, 1.5f);

                //initalise rectangle again so it matches the select cursor
                r = new Rectangle((int)menuselect.Position.X, (int)menuselect.Position.Y, menuselect.Size.Width, menuselect.Size.Height);
                // The highlight is drawn over the buttons, then the selected label is drawn again
                // on top at its animated scale.
                menuselect.Draw(theSpriteBatch);
                //draw the correct selection button
                switch (selcount)
                {
                    // Label scale grows with the highlight stretch: 1.0 right after a move, up to
                    // 1.7 at rest.
                    case 0:
                        menutxt.Draw(theSpriteBatch, r, "No", Color.Black, 1.5f + ((menuselect.Scale-0.4f)*10));
                        break;
                    case 1:
                        menutxt.Draw(theSpriteBatch, r, "Yes", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    default:
                        break;
                }
            }

            // The help figure is drawn before the world box, so the box appears in front where
            // they overlap.
            if (substate == submenu.worldselect)
            {
                helpman.Draw(theSpriteBatch);
                worldsel.Draw(theSpriteBatch);
                // if you can't pass any more worlds then make it go grey
                if (levcount != levelcontrol.maxworld)
                {
                    // The up arrow is full white while a higher world remains, and greyed when
                    // levcount equals maxworld.
                    arrow.change = Color.White;

                }
                else
                {
                    // The greyed tint is half-transparent grey.
                    arrow.change = new Color(150,150,150,150);
                }
                arrow.Draw(theSpriteBatch);
                // The down arrow greys out at world 1, the lowest value levcount is clamped to.
                if (levcount != 1)
                {
                    arrowd.change = Color.White;
                }
                else
                {
                    arrowd.change = new Color(150, 150, 150, 150);
                }
                arrowd.Draw(theSpriteBatch);
                // The world number is centred inside the world box's rectangle at scale 4.
                menutxt.Draw(theSpriteBatch, new Rectangle((int)worldsel.Position.X, (int)worldsel.Position.Y, worldsel.Size.Width, worldsel.Size.Height), levcount.ToString(), Color.Black, 4);
                // The hint text appears only once the rising help figure has passed y 402 on its
                // way to 362, and disappears early in the slide-out.
                if (helpman.Position.Y <= 402)
                {
                    menutxt.Draw(theSpriteBatch, new Vector2(45, 425), "Choose which world you would like to start on", new Color(25, 25, 40, 255), 1.25f);
                    menutxt.Draw(theSpriteBatch, new Vector2(45, 470), "You can't choose a world you have not yet completed ", new Color(45, 45, 70, 255), 1.25f);
                }
            }

            //draw the options menu buttons
            #region optionsmenucode
            if (substate == submenu.options)
            {
                // menubutton starts this frame at menustart, where Update placed it. Each row
                // below adds height + 25 to its Y.
                Rectangle r = new Rectangle((int)menubutton.Position.X, (int)menubutton.Position.Y, menubutton.Size.Width, menubutton.Size.Height);
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Sounds", Color.Black, 1.5f);
                // This shift persists in menubutton.Position until the next Update resets it to
                // menustart.
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Delete Save", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Credits", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Back", Color.Black, 1.5f);

                //cursor
                r = new Rectangle((int)menuselect.Position.X, (int)menuselect.Position.Y, menuselect.Size.Width, menuselect.Size.Height);
                // The highlight is drawn after the four buttons so it covers the selected one. The
                // logo follows, then the enlarged label.
                menuselect.Draw(theSpriteBatch);
                blockylogo.Draw(theSpriteBatch);
                // Redraws the selected row's label on top of the highlight, centred in the
                // highlight's rectangle.
                switch (selcount)
                {
                    case 0:
                        menutxt.Draw(theSpriteBatch, r, "Sounds", Color.Black, 1.5f + ((menuselect.Scale-0.4f)*10));
                        break;
                    case 1:
                        menutxt.Draw(theSpriteBatch, r, "Delete Save", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    case 2:
                        menutxt.Draw(theSpriteBatch, r, "Credits", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    case 3:
                        menutxt.Draw(theSpriteBatch, r, "Back", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    default:
                        break;
                }
            }
            #endregion

            //code to draw the main menu buttons
            #region basemenucode
            if (substate == submenu.main)
            {
                // Five rows share one sprite. Row 1's label depends on trial mode, which matches
                // how Update handles that row.
                menubutton.Draw(theSpriteBatch);
                Rectangle r = new Rectangle((int)menubutton.Position.X, (int)menubutton.Position.Y, menubutton.Size.Width, menubutton.Size.Height);
                menutxt.Draw(theSpriteBatch, r, "Play", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                // In trial mode row 1 offers the purchase. The HighScore label appears only in the
                // full version.
                if (Guide.IsTrialMode)
                {
                    menutxt.Draw(theSpriteBatch, r, "Buy Game", Color.Black, 1.5f);
                    // The sign-in message shows while cantbuy is set, which lasts until the cursor
                    // leaves row 1.
                    if (cantbuy)
                    {
                        menutxt.Draw(theSpriteBatch, cantbuypos, "You need an Xbox Live account", new Color(125, 0, 0, 255), 1.5f);
                        menutxt.Draw(theSpriteBatch, cantbuypos+new Vector2(0,30), "Please Sign In and try again", new Color(125, 0, 0, 255), 1.5f);
                    }

                }
                else
                {
                    menutxt.Draw(theSpriteBatch, r, "HighScore", Color.Black, 1.5f);

                }
                // The row offset accumulates, so the fifth button ends 4 × (height + 25) below
                // menustart.
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "How To Play", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Options", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Exit", Color.Black, 1.5f);
                // Highlight, logo and then the enlarged label are drawn last, so they appear on
                // top of the button list.
                menuselect.Draw(theSpriteBatch);
                blockylogo.Draw(theSpriteBatch);
                //Rectangle for position has to be initialised again because the menu cursor moves too
                r = new Rectangle((int)menuselect.Position.X, (int)menuselect.Position.Y, menuselect.Size.Width, menuselect.Size.Height);
                // The label chosen for case 1 repeats the trial-mode test so it matches the button
                // beneath.
                switch (selcount)
                {
                    case 0:
                        menutxt.Draw(theSpriteBatch, r, "Play", Color.Black, 1.5f + ((menuselect.Scale-0.4f)*10));
                        break;
                    case 1:
                        if (Guide.IsTrialMode)
                        {
                            menutxt.Draw(theSpriteBatch, r, "Buy Game", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        }
                        else
                        {
                            menutxt.Draw(theSpriteBatch, r, "HighScore", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        }

                        break;
                    case 2:
                        menutxt.Draw(theSpriteBatch, r, "How To Play", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    case 3:
                        menutxt.Draw(theSpriteBatch, r, "Options", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    case 4:
                        menutxt.Draw(theSpriteBatch, r, "Exit", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    default:
                        break;
                }
            #endregion
            }
            // The loading screen draws a single sprite. Its texture is not loaded in LoadContent.
            if (substate == submenu.loading)
            {
                load.Draw(theSpriteBatch);
            }
           //game select menu
            if (substate == submenu.gameselect)
            {
                // r starts at the first row, Continue, using menubutton's position reset by
                // Update.
                Rectangle r = new Rectangle((int)menubutton.Position.X, (int)menubutton.Position.Y, 
                    menubutton.Size.Width, menubutton.Size.Height);
                //select continue button
                if (levelcontrol.wave != 1 && levelcontrol.wave != 0)
                {
                    // With a game to continue (wave not 0 or 1), Continue is drawn normally, as
                    // Update only acts on it in that case.
                    menubutton.Draw(theSpriteBatch);
                    menutxt.Draw(theSpriteBatch, r, "Continue", Color.Black, 1.5f);
                }
                else if (selcount != 0)
                {
                    // Otherwise Continue is drawn greyed and translucent. When the cursor is on
                    // it, the button underneath is left undrawn and the selector tint below covers
                    // that row instead.
                    menubutton.change = new Color(105, 105, 105, 95);
                    menubutton.Draw(theSpriteBatch);
                    menutxt.Draw(theSpriteBatch, r, "Continue", new Color(15,15,15,95), 1.5f);
                }
                //Set the color back
                menubutton.change = new Color(200, 200, 200, 200);
                // New Game, Retro and Menu follow with the usual height + 25 spacing, after the
                // tint is restored.
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "New Game", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
               
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Retro", Color.Black, 1.5f);
                menubutton.Position.Y += (menubutton.Size.Height + 25);
                r.Y = (int)menubutton.Position.Y;
                menubutton.Draw(theSpriteBatch);
                menutxt.Draw(theSpriteBatch, r, "Menu", Color.Black, 1.5f);

                
                // r is rebuilt from the highlight's own position and size so the enlarged label
                // centres on the highlight rather than the button.
                r = new Rectangle((int)menuselect.Position.X, (int)menuselect.Position.Y, menuselect.Size.Width, menuselect.Size.Height);
                // The highlight is dimmed only when it sits on Continue while wave is 1.
                if (levelcontrol.wave != 1 || selcount != 0)
                {
                    menuselect.change = Color.White;
                }
                else
                {
                    menuselect.change = new Color(105, 105, 105, 95);
                }
                menuselect.Draw(theSpriteBatch);
                blockylogo.Draw(theSpriteBatch);

                // Continue's enlarged label is greyed when wave is 1, matching the dimmed
                // highlight.
                switch (selcount)
                {
                    case 0:
                        if (levelcontrol.wave != 1)
                        {
                            menutxt.Draw(theSpriteBatch, r, "Continue", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        }
                        else
                        {
                            menutxt.Draw(theSpriteBatch, r, "Continue", new Color(15, 15, 15, 95), 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        }
                        break;
                    case 1:
                        menutxt.Draw(theSpriteBatch, r, "New Game", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    case 2:
                        menutxt.Draw(theSpriteBatch, r, "Retro", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    case 3:
                        menutxt.Draw(theSpriteBatch, r, "Menu", Color.Black, 1.5f + ((menuselect.Scale - 0.4f) * 10));
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
