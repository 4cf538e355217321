/*
 * Runs an XNA arcade game as a mode machine. Each Update frame shifts input states, keeps music
 * and volume in step with the menu sliders, then runs the block for whichever mode `place` names.
 * Draw paints the matching screen onto a 960x540 virtual canvas that is scaled to the window.
 * Modes hand off through `place` and `nextplace`: the save and load modes write or read the
 * player's file and the shared high-score file, then switch to `nextplace`. Camera scrolling is
 * kept in `screenoffset`, and each frame's shift in `screenmovspeed` is pushed onto the world
 * objects so they stay put in the arena. Level setup, end-of-run scoring, sound sequencing and a
 * scripted ending animation are driven by flag and counter fields.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IndependentResolutionRendering;
using System.IO;

namespace blocky
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>

    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        crazybackground back;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Update copies current into last before reading fresh states, so an edge check such as "A
        /// pressed now and released last frame" compares two consecutive frames; mode changes also
        /// copy current into last so the press that caused the change is not read again on the next
        /// screen.
        /// </summary>
        KeyboardState currentkey, lastkey;
        GamePadState lastpad, currentpad;
        controls controlp1;
        /// <summary>
        /// Camera offset of the arena against the 960x540 view; it is recomputed as -((worldsize -
        /// (960,540)) / 2) whenever the arena is reset, and then drifts as screenmovements scrolls.
        /// </summary>
        Vector2 screenoffset;
        /// <summary>
        /// Camera shift for the current frame only; screenmovements fills it and either othercam
        /// applies it to every world object or it is handed to the level and help updates, and it
        /// is zeroed again after use.
        /// </summary>
        Vector2 screenmovspeed;
        levelcontroller levelcontrol;
        fire ball;
        power ppower, eatpower, hampower, hatpower, magpower, lifepower, shrinkpower, spiralpower;
        stats statshop;
        bPlayer player;
        fire magballs, sparks, horder, chains, snakes;
        Sprite backborder;
        hatsmisc boughthats = new hatsmisc();
        AudioEngine audioengine;
        WaveBank wavebank;
        SoundBank soundbank;
        WaveBank wavebankmusic;
        SoundBank soundbankmusic;
        AudioCategory soundscat,musiccat;
        Cue musiccue;
        /// <summary>
        /// One-shot guard: while true, the next level screen or game-over pass runs its full setup
        /// and then clears it, so setup happens once per visit rather than every frame.
        /// </summary>
        bool resettrue = true;
        string diedat = "";
        /// <summary>
        /// Frame counter handed to the shop and level updates and to the shield animation; the shop
        /// wraps it back to 1 at 999999 and each new level or game over restarts it at 1.
        /// </summary>
        int elapsed=1;
        /// <summary>
        /// Also used as the save file name inside the container, so each signed-in name gets its
        /// own progress file; it is filled by getplayername when a controller is chosen.
        /// </summary>
        string playername=" ";
        Cue cue;

        private string containerName = "blocky";
        /// <summary>
        /// Progress written as one value per text line by DoSaveGame and read back in the same
        /// order by DoLoadGame. Some field names differ from the stats they carry (shopsize holds
        /// teleportitem, size holds hamlev, points holds pmaglev, mag holds lucklev), so the two
        /// methods' mappings, not the names, define each slot.
        /// </summary>
        public struct SaveGameData
        {
            public string PlayerName;
            public int Level;
            public int exp;
            public int moneky;
            public int blocks;
            public int expup;
            public int expnext;
            public int exptotal;
            public int currenthat;

            public int shopsize;
            public int shopspeed;
            public int shopsheild;
            public int shopham;
            public int shopsize2;
            public int shopspeed2;
            public int shopsheild2;
            public int shopham2;
            public int speed;
            public int size;
            public int mag;
            public int points;
            public int wave;
            public int wavecount;
            public int Score;
            public int maxworld;
            public int world;
            public int lives;
        }
        /// <summary>
        /// Both high-score tables, written together as XML to the shared file by savehigh and read
        /// back by shareload.
        /// </summary>
        public struct highscoresave
        {
            public highscore.highscoredat[] highlvl;
            public highscore.highscoredat[] highret;
        }
        powerbar powerbar;
        explode splode;
        text score;
        Sprite button;
        Sprite sheild;
        menu mainmenu;
        hammer hammertime;
        centre Centre;
        highscore highscorelvls,highscoreretro;
        bool highlevselected;
        magpow magnet;
        PlayerIndex controllingplayer;
        SignedInGamer gamer;
        vibrationcontroller vibrates;
        /// <summary>
        /// Seconds elapsed in the last frame, so camera scrolling is speed times time; for example
        /// a speed of 240 at 1/60 s moves the view 4 units per frame.
        /// </summary>
        float camspeed;
        crazybackground suck;
        /// <summary>
        /// `place` is the active mode and `nextplace` is where the save, load and end-of-level
        /// screens go once their work is done.
        /// </summary>
        gamemode nextplace, place;
        pointtxt bonus;
        int count;
        Random randgen;
        Vector2 worldsize;
        public Vector2 screenFullRatio = new Vector2(1.2f, 0.9f);
        private Vector2 gameSpaceRatio = new Vector2(1.2f, 1.2f);
        private Vector2 worldsizestart = new Vector2(960, 720);
        private Vector2 worldMax= new Vector2(960, 540);
        loadassets loadall;
        /// <summary>
        /// Sound-sequencing state for the end-of-level screen: 0 idle, 1 game over, 3 wave failed,
        /// 5 wave complete, 2 and 4 queue the high-score and unlock jingles, and -1 means done
        /// until the screen is left.
        /// </summary>
        int gameoversounds;
        boss bosses;
        howto howtoplay;
        /// <summary>
        /// Sum of every camera shift made on the hammer-circle path, kept so
        /// resetbackgroundcentreavatar can undo the whole scroll in one step.
        /// </summary>
        Vector2 circlecameracounter;
        endoflevelstats endoflevel;
        /// <summary>
        /// Step index of the ending animation in gamewinanim; drawend also reads it to decide which
        /// extra sprites to paint.
        /// </summary>
        int endanimcount;
        /// <summary>
        /// Top-left of the second picture in the ending animation; drawend paints it 80 units
        /// further right, and (-100,-100) parks it off screen.
        /// </summary>
        Vector2 secondarypic;
        int currentlyselectedanim;
        Vector2 secondarysize;
        Global storageAttributes;

        /// <summary>
        /// Stays null until the first Start or Enter press in the pre-game menu creates the shared
        /// save device in setcontroller; the save, load and delete methods use it after that point.
        /// </summary>
        EasyStorage.IAsyncSaveDevice saveDevice;
        private string sharename = "shareddata.sav";

        /// <summary>
        /// Sets up the resolution helper before any content exists, so Draw can later use its
        /// transformation matrix.
        /// </summary>
        public Game1()
        {

            resettrue = true;
            playername = " ";
            containerName = "blocky";
            graphics = new GraphicsDeviceManager(this);
            Resolution.Init(ref graphics);
            Content.RootDirectory = "Content";
            // Setting initial mode.
            Resolution.SetVirtualResolution((int)worldMax.X, (int)worldMax.Y);
            // The window is 1280x720, so the virtual canvas is drawn 4/3 larger.
            Resolution.SetResolution(1280, 720, false);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        
        protected override void Initialize()
        {
            // The logo starts as fully transparent black; Update raises every channel by 1 per
            // frame to fade it in, and LoadContent places it again once its texture is loaded.
            taltadorlogo = new Sprite();
            taltadorlogo.change = new Color(0, 0, 0, 0);
            taltadorlogo.Position = taltadorlogo.centresprite(new Vector2(480, 720));
            storageAttributes = new Global();
            player = new bPlayer();
            backborder = new Sprite();
            backborder.Position = new Vector2(-311.5f,-100);
            loadall = new loadassets();
            screenoffset = new Vector2();
            endoflevel = new endoflevelstats();
            button = new Sprite();
            Centre = new centre();
            back = new crazybackground();
            ball = new fire();
            sparks = new fire();
            howtoplay = new howto();
            screenmovspeed = new Vector2();
            controlp1 = new controls();
            worldsize = new Vector2(800, 600);
            // Each of these fire groups gets a 200-pixel frame size and a start scale; LoadContent
            // then scales its loaded sprites to match.
            sparks.mScale = 0.15f;
            sparks.startscale = sparks.mScale;
            sparks.mframesize = 200;
            horder = new fire();
            horder.mframesize = 200;
            horder.startscale = 0.25f;
            chains = new fire();
            chains.mframesize = 200;
            chains.startscale = 0.2f;
            snakes = new fire();
            snakes.startscale = 0.25f;
            snakes.mframesize = 200;
            ppower = new power();
            camspeed = 0.001f;
            ppower.spawnsound = "points";
            eatpower = new power();
            eatpower.spawnsound = "points";
            hampower = new power();
            hatpower = new power();
            lifepower = new power();
            spiralpower=new power();
            magpower = new power();
            statshop = new stats();
            endanimcount = 0;
            circlecameracounter = new Vector2();
            vibrates = new vibrationcontroller();
            levelcontrol = new levelcontroller();
            score = new text();
            powerbar = new powerbar();
            place = new gamemode();
            nextplace = new gamemode();
            suck = new crazybackground();
            secondarysize = new Vector2(0, 0);
            mainmenu = new menu();
            bonus = new pointtxt();
            splode = new explode();
            hammertime = new hammer();
            sheild = new Sprite();
            magnet = new magpow();
            shrinkpower = new power();
            // Seeded from the clock ticks cast to int, so each launch gets a different sequence
            // for background choice, bosses and level rolls.
            randgen = new Random((int)DateTime.Now.Ticks);
            magballs = new fire();
            magballs.startscale = 0.25f;
            magballs.mScale = 0.25f;
            magballs.mframesize = 200;
            magballs.mframemax = 10;
            highscorelvls = new highscore();
            highscorelvls.empty();
            highscoreretro = new highscore();
            highlevselected = true;
            highscoreretro.empty();
            bosses = new boss();
            secondarypic = new Vector2(-100,-100);
            currentlyselectedanim =0;
            suck.Source = new Rectangle(0, 50, 172, 65);
            suck.Scale = 1.5f;
            // In XNA, base.Initialize calls LoadContent, so every object LoadContent touches must
            // be created above this line.
            base.Initialize();

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>

        protected override void LoadContent()
        {
            // Loads every sprite and sound, then resets game state; the resets go last because
            // they use the sound bank and loaded objects.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            loadall.load(Content);
            EasyStorage.Language[] languages = { EasyStorage.Language.English };
            EasyStorage.EasyStorageSettings.SetSupportedLanguages(languages);
            taltadorlogo.LoadContent(Content,"taltador logo");
            taltadorlogo.Position = taltadorlogo.centresprite(new Vector2(480, 270));
            gameoversounds = 0;
            statshop.load(Content);
            backborder.LoadContent(Content, "backoutline");
            player.LoadContent(Content);
            mainmenu.LoadContent(Content, worldMax);
            button.LoadContent(Content, "xboxbuttons");
            howtoplay.load(Content, worldMax);
            button.Source = new Rectangle(40, 0, 50, 40);
            button.Scale = 0.75f;
            ball.Loadall(Content, "ninjas");
            ball.scaleall(0.5f);  
            sparks.Loadall(Content, "sparkstrip");
            sparks.scaleall(sparks.startscale);
            magballs.Loadall(Content, "ballmagnet");
            magballs.scaleall(0.25f);
            horder.Loadall(Content, "horders");
            chains.Loadall(Content, "chain middle");
            chains.scaleall(0.15f);
            snakes.Loadall(Content, "face of snake");
            snakes.scaleall(0.25f);
            back.LoadContent(Content, worldMax);
            ppower.LoadContent(Content, "power2", 0.28f, 3, 89);
            eatpower.LoadContent(Content, "powerup", 0.5f, 3, 50);
            hampower.LoadContent(Content, "hampow", 0.3f, 2, 100);
            hatpower.LoadContent(Content, "sheildpower", 0.2f, 3, 154);
            magpower.LoadContent(Content, "magnet", 0.15f, 1, 200);
            shrinkpower.LoadContent(Content, "shrink", 0.13f, 3, 200);
            lifepower.LoadContent(Content, "extra life", 0.15f, 1, 200);
            spiralpower.LoadContent(Content, "spiralpow", 0.15f, 4, 255);
            levelcontrol.LoadContent(Content, worldMax);
            magnet.load(Content);
            hatpower.change = Color.Azure;
            sheild.LoadContent(Content, "shield");
            sheild.Scale = 0.5f;
            sheild.Source = new Rectangle(0, 0, 208, 208);
            // The engine file must be created before its wave banks and sound banks, and the sound
            // banks before any cue is fetched below.
            audioengine = new AudioEngine(@"Content\blockysounds.xgs");
            wavebank = new WaveBank(audioengine, @"Content\Wave Bank sounds.xwb");
            // The music bank is opened for streaming (offset 0, packet size 16), while the
            // sound-effect bank above is loaded in memory.
            wavebankmusic = new WaveBank(audioengine, @"Content\Wave Bank music.xwb",0,16);
            soundscat = audioengine.GetCategory("sounds");
            musiccat = audioengine.GetCategory("Music");
            bosses.load(Content);
            endoflevel.load(Content,worldMax); 
            boughthats.load(Content);
            score.LoadContent(Content, worldMax);
            powerbar.LoadContent(Content);
            hammertime.load(Content);
            suck.asset = "yousuck";
            suck.LoadContent(Content, worldMax);
            bonus.LoadContent(Content, worldMax);
            splode.load(Content);
            suck.amount = 0.025f;
            if (wavebank != null)
            {
                soundbank = new SoundBank(audioengine, @"Content\Sound Bank.xsb");
            }
            if (wavebankmusic != null)
            {
                soundbankmusic = new SoundBank(audioengine, @"Content\Sound Bank music.xsb");
            }
            audioengine.Update();
            // resetgameover adds the current score to a high-score table, and settoreset then
            // empties both tables and the shop, so startup begins with clean tables and a max
            // world of 1.
            resetgameover();
            settoreset();
            // Started once here; Update fetches a fresh "all" cue whenever this one stops, which
            // keeps the music looping.
            musiccue = soundbankmusic.GetCue("all");
            musiccue.Play();
            resettrue = true;
            levelcontrol.wavename = soundbank.GetCue("intro");
            resetbackground();
            base.LoadContent();

        }
        void saveDevice_SaveCompleted(object sender, EasyStorage.FileActionCompletedEventArgs args)
        {
        }
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {


            graphics.GraphicsDevice.Clear(Color.Black);
            audioengine.Update();
            // Menu slider widths set the two volume categories; a width of 264 gives full volume
            // 1.0, and 132 gives 0.5.
            musiccat.SetVolume(mainmenu.music.Width / 264f);
            soundscat.SetVolume(mainmenu.sound.Width / 264f);
            if (musiccue.IsStopped)
            {
                musiccue = soundbankmusic.GetCue("all");
                musiccue.Play();
            }
            // Music pauses for as long as the player is in the dying state and resumes from the
            // same point afterwards.
            if (this.player.mCurrentState == bPlayer.State.dying)
            {
                musiccue.Pause();
            }
            else
            {
                    if (musiccue.IsPaused)
                    {
                        musiccue.Resume();
                    }
            }
            lastkey = currentkey;
            currentkey = Keyboard.GetState();
            lastpad = currentpad;
            currentpad = GamePad.GetState(controllingplayer);

            controlp1.updateboth();
            if (currentkey.IsKeyDown(Keys.Escape))
                this.Exit();

            // The border and the background animation scale with the arena width; an 800-wide
            // arena gives 1, and a 1000-wide one gives 1.25.
            backborder.Scale=worldsize.X/800;
            back.Update(gameTime, 30f * (worldsize.X / 800), 2, worldsize.X / 800);

            camspeed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Modes are checked with separate ifs rather than else-ifs, so a mode switched to by
            // an earlier block can run its own block in the same frame (preretro hands to game
            // this way), while a switch to an earlier block waits for the next frame.
            if (place.what() == gamemode.GameMode.logo)
            {
                // At one step per frame the fade takes 255 frames to reach opaque white, and then
                // the menu takes over.
                if (taltadorlogo.change.A < 255)
                {
                    taltadorlogo.change.A += 1;
                    taltadorlogo.change.R += 1;
                    taltadorlogo.change.G += 1;
                    taltadorlogo.change.B += 1;
                }
                else
                {
                    place.change(gamemode.GameMode.menu);
                }
            }
            // While the hammer is active outside a hammer-type level (and levelcontrol.count is
            // not 19), camspeed is 0, so the player path of screenmovements cannot scroll the
            // view.
            if (player.mCurrentState == bPlayer.State.hammer)
            {
                if (levelcontrol.gametype != levelcontroller.leveltype.hammer && levelcontrol.count != 19)
                {
                    camspeed = 0;
                }
            }

            if (place.what() == gamemode.GameMode.game||place.what()==gamemode.GameMode.howtoplay)
            {
                // Runs before the mode blocks so that the shift it leaves in screenmovspeed
                // reaches updatelevels or the help update later in this frame.
                screenmovements();
            }
            // Both storage modes wait in loadsavemanager until storage can be used, then jump to
            // nextplace.
            if (place.what() == gamemode.GameMode.load)
            {
                back.changepic(9);
                loadsavemanager();
            }
            if (place.what() == gamemode.GameMode.save)
            {
                back.changepic(9);
                loadsavemanager();
            }
            // Score is cleared on every menu frame; in the pre-game submenu the first Start or
            // Enter press goes to setcontroller to pick the pad and storage.
            if (place.what() == gamemode.GameMode.menu)
            {
                vibrates.update(controllingplayer);
                back.changepic(9);
                player.totalscore = 0;
                mainmenu.Update(gameTime,currentkey, lastkey, currentpad, lastpad,place,ball,levelcontrol,nextplace,howtoplay,controlp1,player,soundbank);
                if (mainmenu.exit)
                {
                    this.Exit();
                }
                if (mainmenu.substate == menu.submenu.pregame)
                {
                        setcontroller();
                }
            }
            // Removes both save files and resets progress, then returns to the pre-game menu so a
            // controller and device are chosen again.
            if (place.what() == gamemode.GameMode.delete)
            {
                Delete();
                place.change(gamemode.GameMode.menu);
                mainmenu.substate = menu.submenu.pregame;
            }

            // Sets up a retro run (wave 0) in one frame and switches straight to game mode, which
            // then runs in this same frame.
            if (place.what() == gamemode.GameMode.preretro)
            {
                player.centrescreen();
                levelcontrol.wave = 0;
                powerbar.reset();
                levelcontrol.gametype = levelcontroller.leveltype.normal;
                // The arena grows with the blocky level: level 30 gives 800x600 * (1 + 30/150) =
                // 960x720, so the offset becomes (0,-90) and the border lands at (-373.8,-210).
                worldsize = new Vector2(800, 600) * (1 + (statshop.blockylevel) / 150f);
                back.Position -= screenoffset;
                back.orig(worldsize);
                backborder.Position -= screenoffset;
                back.changepic((int)(randgen.NextDouble() * 8 + 1));
                screenoffset = new Vector2(((worldsize.X - 960) / 2), ((worldsize.Y - 540) / 2)) * -1;
                back.Position = screenoffset;
                backborder.Position = -new Vector2(311.5f, 100) + screenoffset;
                backborder.Position -= new Vector2(311.5f * ((worldsize.X - 800) / 800), 100 * ((worldsize.X - 800) / 800));
                place.change(gamemode.GameMode.game);
                player.reset(worldsize);
                levelcontrol.setretrospeeds(statshop.blockylevel, ball, magballs, sparks, snakes, chains, horder);
                // Base speed 240 grows by levelupinc for each speed level bought in the shop.
                player.speedchange(240f * (1 + statshop.levelupinc * statshop.speedlev));
            }
            if (place.what() == gamemode.GameMode.howtoplay)
            {
                back.changepic(1);
                howtoplay.update(gameTime, screenmovspeed,player,controlp1,screenoffset,worldsize);
                // Back or B leaves only when no help item is selected and no help movement is
                // running; the mode to return to was stored with setchangemode by the screen that
                // opened help.
                if (!howtoplay.select && !howtoplay.helpmove)
                {
                    if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.B) || controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                    {
                        player.Position = new Vector2(375, 275);
                        resetbackground();
                        howtoplay.reset();
                        howtoplay.snaketail.reset();
                        place.change(howtoplay.getchangemode());
                    }
                }
            }
            // Once per frame the shop reads the pad and keyboard and may switch place itself.
            if (place.what() == gamemode.GameMode.shop)
            {
                vibrates.update(controllingplayer);
                statshop.shopmenu(elapsed, currentpad, lastpad, currentkey, lastkey, place,boughthats,controllingplayer,nextplace,soundbank);
                elapsed++;
                if (elapsed >= 999999)
                {
                    elapsed = 1;
                }
            }
            // Left or right on stick, d-pad or keys flips between the wave table and the retro
            // table; B or Backspace goes straight back to the menu.
            if (place.what() == gamemode.GameMode.menuhigh)
            {

                if (controlp1.checkboth(controls.controlkey.left, controls.controlpad.leftanalogueleft) || controlp1.checkpad(controls.controlpad.dirleft) || controlp1.checkpad(controls.controlpad.dirright) || controlp1.checkboth(controls.controlkey.right, controls.controlpad.leftanalogueright))
                {
                    soundbank.PlayCue("menumove") ;
                    if (highlevselected)
                    {
                        highlevselected = false; 
                    }
                    else
                    {
                        highlevselected = true; 
                    } 
                }

                GamePadButtons buttons = currentpad.Buttons;
                if (buttons.B == ButtonState.Pressed || currentkey.IsKeyDown(Keys.Back))
                {
                    place.change(gamemode.GameMode.menu);
                }
                
            }
            if (place.what() == gamemode.GameMode.gameover)
            {
                vibrates.update(controllingplayer);
                // The game can continue only with lives left, on a wave run rather than retro
                // (wave 0, the normal level type). Otherwise the run is over and progress is
                // wiped.
                if (player.lives > 0 && levelcontrol.wave!= 0&&levelcontrol.gametype!=levelcontroller.leveltype.normal)
                {
                    if (controlp1.checkpad(controls.controlpad.start)||controlp1.checkboth(controls.controlkey.enter,controls.controlpad.A))
                    {
                        nextplace.change(gamemode.GameMode.levelscreen);
                        place.change(gamemode.GameMode.save);
                        resettrue = true;
                        lastpad = currentpad;
                        lastkey = currentkey;
                        GamePad.SetVibration(controllingplayer, 0, 0);
                    }
                }
                else
                {
                    // Reached for a retro run or when lives are gone. A wave run resets lives,
                    // money and items and saves before the menu; a retro run stores the high
                    // scores, then reloads the save before the menu.
                    if (resettrue)
                    {
                        resetgameover();
                    }
                    player.totalscore = 0;
                    if (levelcontrol.wave != 0)
                    {
                        player.lives = 3;
                        mainmenu.selcount = 0;
                        statshop.moneky = 0;
                        statshop.resetitems();
                        nextplace.change(gamemode.GameMode.menu);
                        mainmenu.substate = menu.submenu.main;
                        place.change(gamemode.GameMode.save);
                    }
                    else
                    {
                        // savehigh switches place to the old nextplace, but the two lines below
                        // overwrite both at once, so the load screen always runs next.
                        savehigh();
                        nextplace.change(gamemode.GameMode.menu);
                        place.change(gamemode.GameMode.load);
                    }
                    resettrue = true;
                    lastpad = currentpad;
                    // Puts the arena back to 800x600, the same steps as resetbackground: offset
                    // (80,-30), border at (-231.5,-130).
                    worldsize = new Vector2(800, 600);
                    back.Position -= screenoffset;
                    back.orig(worldsize);
                    screenoffset = new Vector2(((worldsize.X - 960) / 2), ((worldsize.Y - 540) / 2)) * -1;
                    back.Position = screenoffset;
                    backborder.Position = -new Vector2(311.5f, 100) + screenoffset;
                    backborder.Position -= new Vector2(311.5f * ((worldsize.X - 800) / 800), 100 * ((worldsize.X - 800) / 800));
                }
            }
            
            // The paused block comes before the game block, so a pause made in the game block is
            // first read here on the next frame.
            if (place.what() == gamemode.GameMode.paused)
            {
                if (controlp1.checkboth(controls.controlkey.pause, controls.controlpad.start))
                {
                    place.change(gamemode.GameMode.game);
                }
                // Leaving from pause resets the run; if the hammer was active, the hammer level
                // setup is undone as well.
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    resetbackground();
                    place.change(gamemode.GameMode.menu);
                    mainmenu.substate = menu.submenu.main;
                    resetgameover();
                    resettrue = true;
                    mainmenu.selcount = 0;
                    if (player.mCurrentState == bPlayer.State.hammer)
                    {
                        player.resethamlevel();
                    }
                }
                vibrates.update(controllingplayer);
            }
            if (place.what() == gamemode.GameMode.game)
            {

                // If the system guide opens over the game, the game pauses itself.
                if (Guide.IsVisible)
                {
                    place.change(gamemode.GameMode.paused);
                }

                // While held, the Backspace and Enter keys raise or lower ball.ballmaker by 5 each
                // frame.
                if (controlp1.checkkeys(controls.controlkey.backspace))
                {
                    ball.ballmaker += 5;
                }
                if (controlp1.checkkeys(controls.controlkey.enter))
                {
                    ball.ballmaker -= 5;
                }
                // Blocky level 100 or more turns on the golden look; below that it is turned off
                // every frame.
                if (statshop.blockylevel >= 100)
                {
                    player.setgolden(true);
                    player.goldenblocky();
                }
                else
                {
                    player.setgolden(false);
                    player.goldenblocky();

                }
                if (controlp1.checkboth(controls.controlkey.pause, controls.controlpad.start))
                {
                    place.change(gamemode.GameMode.paused);
                    lastpad = currentpad;
                    lastkey = currentkey;
                }
                else
                {
                    // The hammer signals through this flag when the view should re-centre; the
                    // flag is cleared first, so the re-centring runs only once.
                    if (hammertime.resetbackground)
                    {
                        hammertime.resetbackground = false;
                        resetbackgroundcentreavatar();
                    }
                    // The main gameplay step takes every object together with the camera offset
                    // and this frame's shift, and may itself change place, for example to dying or
                    // the end-of-level screen.
                    levelcontrol.updatelevels(gameTime, elapsed, player, ball, eatpower, ppower, hatpower, magpower, shrinkpower, powerbar, splode, bonus, randgen, soundbank, place, sheild, magnet, hampower, suck, hammertime, lastpad, statshop, boughthats, magballs, controllingplayer, nextplace, currentkey, highscorelvls, vibrates, lifepower, sparks, screenoffset, screenmovspeed, horder, chains, snakes, worldsize, bosses, spiralpower,endoflevel);
                    elapsed++;
                }
               
            }
            // player.dying receives place and can itself end the dying mode; a confirm press ends
            // it at once, and a wave run sends it through the stats screen to game over.
            if (place.what() == gamemode.GameMode.dying)
            {
                player.dying(place, nextplace, controllingplayer, levelcontrol.wave,soundbank);
                if (levelcontrol.wave == 0)
                {
                    endoflevel.setretrodata(player.totalscore);
                }
                if (controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    player.diecount = 0;
                    player.mCurrentState = bPlayer.State.normal;
                    if (levelcontrol.wave != 0)
                    {
                        nextplace.change(gamemode.GameMode.gameover);
                        place.change(gamemode.GameMode.endlevelstats);
                    }
                    else
                    {
                        place.change(gamemode.GameMode.endlevelstats);
                    }
                }
               
                 // Checked after the possible mode change, so for a wave run the life loss and
                 // stats run in exactly the frame dying ends. For example, a wave score of 500,
                 // luck level 2 and expup 10 give (int)(500 * 1.2 / 10) = 60 exp.
                 if (place.what() != gamemode.GameMode.dying)
                {
                        if (levelcontrol.wave != 0)
                        {
                            statshop.statsupdatetrue = true;
                            player.lives -= 1;
                            statshop.statsupdate(levelcontrol.wavescore, ppower.pointcount);
                            endoflevel.setstatsdata(levelcontrol.wavecount, levelcontrol.world, levelcontrol.wavescore, player.totalscore, ppower.pointcount, (int)((levelcontrol.wavescore) * (1 + 0.1f * statshop.lucklev) / statshop.expup), statshop.totalexp, ppower.monekyvalue, statshop.moneky, statshop.leveltrue, gamemode.GameMode.gameover, statshop, levelcontrol.totty);
                        }
                }
            }
            // The queued jingles wait for the previous cue to finish; these checks sit before the
            // end-of-level block, so they test the cue started there on an earlier frame.
            if (gameoversounds==4 && !cue.IsPlaying)
            {
                cue = soundbank.GetCue("unlock");
                cue.Play();
                gameoversounds = -1;
            }
            if (gameoversounds == 2 && !cue.IsPlaying)
            {
                cue = soundbank.GetCue("highscore");
                cue.Play();
                gameoversounds = -1;
            }
            if (place.what() == gamemode.GameMode.endlevelstats)
            {
                vibrates.update(controlp1.controllingplayer);
                // Chosen once on entering the screen: wave complete when endoflevel will go on to
                // the level screen, game over when lives are 0 or the run is retro, and wave
                // failed otherwise.
                if (gameoversounds == 0)
                {
                    resetbackground();
                    if (levelcontrol.wave != 0)
                    {
                        if (endoflevel.nextplace.what() != gamemode.GameMode.levelscreen)
                        {
                            if (player.lives == 0)
                            {
                                gameoversounds = 1;
                            }
                            else
                            {
                                gameoversounds = 3;
                            }
                        }
                        else
                        {
                            gameoversounds = 5;
                        }
                    }
                    else
                    {
                        gameoversounds = 1;
                    }
                }
                // Each sound state plays its cue once and moves on to 4, 2 or -1 in the same pass,
                // so none of them repeats; 4 is picked when a hat, retro item or (below blocky
                // level 40) a level-up was gained.
                if (gameoversounds == 5)
                {
                    cue = soundbank.GetCue("wave complete");
                    cue.Play();
                    if (endoflevel.newHat || endoflevel.newretro || (endoflevel.levelup&&statshop.blockylevel<40))
                    {
                        gameoversounds = 4;
                    }
                    else
                    {
                        gameoversounds =-1;
                    }
                }
                if (gameoversounds == 1)
                {
                    cue = soundbank.GetCue("game over");
                    cue.Play();
                    // A high score in the run's own table (retro runs read as normal) queues the
                    // high-score jingle after the game-over sound.
                    if ((levelcontrol.gametype != levelcontroller.leveltype.normal ? highscorelvls : highscoreretro).rankcheck(player.totalscore, levelcontrol.wave) != -1)
                    {
                        gameoversounds = 2; 
                    }
                    else
                    {
                        gameoversounds = -1;
                    }
                }
                
                if (gameoversounds == 3)
                {
                    cue = soundbank.GetCue("wave failed");
                    cue.Play();
                    if (endoflevel.newHat || endoflevel.newretro || (endoflevel.levelup&&statshop.blockylevel<40))
                    {
                        gameoversounds = 4;
                    }
                    else
                    {
                        gameoversounds =-1;
                    }
                }
                // Retro runs and runs with no lives left use the final-results mode of endoflevel;
                // otherwise a won game redirects its next screen to the ending animation.
                if (levelcontrol.wave == 0||player.lives==0)
                {
                    endoflevel.update(controlp1,place,true);
                }
                else
                {
                    if (levelcontrol.gamewin)
                    {
                        endoflevel.nextplace.change(gamemode.GameMode.gamewin);
                    }
                    endoflevel.update(controlp1, place,false);
                }
            }
            else if (gameoversounds == -1)
            {
                gameoversounds = 0;
            }
            if (place.what() == gamemode.GameMode.gamewin)
            {
                gamewinanim();
            }
            // Back opens help and marks it to return here; resettrue stays set so this screen
            // rebuilds the level when it comes back.
            if (place.what() == gamemode.GameMode.levelscreen)
            {
                if (controlp1.checkboth(controls.controlkey.backspace, controls.controlpad.back))
                {
                    mainmenu.substate = menu.submenu.howtoplay;
                    howtoplay.setchangemode(gamemode.GameMode.levelscreen);
                    mainmenu.selcount = 0;
                    place.change(gamemode.GameMode.howtoplay);
                    back.changepic(9);
                    resettrue = true;
                }
                // Full level setup, run once per visit: stops vibration, absorbs the current
                // press, resets every entity and places bosses so setlevels can use them.
                if (resettrue)
                {
                    GamePad.SetVibration(controllingplayer, 0, 0);
                    lastkey = currentkey;
                    lastpad = currentpad;
                    count = 1;
                    ball.reset();
                    chains.reset();
                    snakes.reset();
                    horder.reset();
                    player.reset(worldsize);
                    eatpower.reset();
                    hampower.reset();
                    magballs.reset();
                    endoflevel.reset();
                    sparks.reset();
                    ppower.reset();
                    levelcontrol.gamewin = false;
                    hatpower.reset();
                    sheild.visible = false;
                    magpower.reset();
                    powerbar.reset();
                    shrinkpower.reset();
                    elapsed = 1;
                    splode.reset();
                    levelcontrol.spiral.reset();
                    bosses.reset();
                    bosses.settup(worldsize, screenoffset, randgen, player, levelcontrol.world, soundbank);
                    levelcontrol.setlevels(player, ball, magballs, sparks, snakes, chains, horder,worldsize,bosses,soundbank);
                    bonus.reset();
                    // Worlds 6 and up use a 1000x750 arena, which gives offset (-20,-105) and the
                    // border at (-409.375,-230); lower worlds use 800x600.
                    if (levelcontrol.world >= 6&&place.what()!=gamemode.GameMode.howtoplay)
                    {
                        worldsize = new Vector2(1000, 750);
                    }
                    else
                    {
                        worldsize = new Vector2(800, 600);
                    }
                    back.Position -= screenoffset;
                    back.orig(worldsize);
                    screenoffset = new Vector2(((worldsize.X - 960) / 2), ((worldsize.Y - 540) / 2)) * -1;
                    back.Position = screenoffset;
                    backborder.Position = -new Vector2(311.5f, 100) + screenoffset;
                    backborder.Position -= new Vector2(311.5f * ((worldsize.X - 800) / 800), 100 * ((worldsize.X - 800) / 800));
                    // The arena rests on the world that setlevels may just have rolled over, so
                    // the bosses, placed above for setlevels to count, are placed again for it.
                    bosses.reset();
                    bosses.settup(worldsize, screenoffset, randgen, player, levelcontrol.world, soundbank);
                    // Applies shop upgrades to the player and power-ups for the current world;
                    // this needs setlevels to have run first.
                    statshop.setlevelup(player, ball, ppower, eatpower, hampower, magpower, lifepower, shrinkpower, hatpower, magnet,levelcontrol.world,false);
                    resettrue = false;
                    // The background picture follows the wave number within the world.
                    back.changepic(levelcontrol.wavecount);
                    boughthats.update(player.Position, player.Scale);
                    levelcontrol.totty = 0;
                }

                // Selector range 0 to 2: play, shop, and save and quit.
                levelcontrol.moveselector(1, 0, 2, currentpad, lastpad, currentkey, lastkey,soundbank);
                GamePadButtons buttons = currentpad.Buttons;
                // Confirm needs a new press, so holding A or Enter from the previous screen does
                // nothing.
                if (buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released || currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))
                {
                    
                    resettrue = true;
                    if (levelcontrol.selectno == 0)
                    {
                        place.change(gamemode.GameMode.game);

                    }
                    // Goes to the shop with the selector reset to 0; resettrue stays true, so on
                    // return the level screen is built again.
                    if (levelcontrol.selectno == 1)
                    {
                        levelcontrol.selectno = 0;
                        statshop.menucontrols.stretchstats.clear();
                        place.change(gamemode.GameMode.shop);

                    }

                    // Saves, then goes to the main menu with the arena back to 800x600.
                    if (levelcontrol.selectno == 2)
                    {
                        resettrue = true;
                        levelcontrol.selectno = 0;
                        mainmenu.selcount = 0;
                        nextplace.change(gamemode.GameMode.menu);
                        place.change(gamemode.GameMode.save);
                        mainmenu.substate = menu.submenu.main;
                        worldsize = new Vector2(800, 600);
                        resetbackground();
                    }
                    lastpad = currentpad;
                    lastkey = currentkey;
                }
                if (place.what() == gamemode.GameMode.howtoplay)
                {
                    resettrue = true;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Takes the old offset out of the background position before back.orig resizes it, then
        /// applies the offset for the current worldsize. For 800x600 the offset is -((800-960)/2,
        /// (600-540)/2) = (80,-30), and the border sits at (-311.5,-100) + (80,-30) =
        /// (-231.5,-130), with an extra pull scaled by how far the width exceeds 800.
        /// </summary>
        public void resetbackground()
        {
            back.Position -= screenoffset;
            back.orig(worldsize);
            screenoffset = new Vector2(((worldsize.X - 960) / 2), ((worldsize.Y - 540) / 2)) * -1;
            back.Position = screenoffset;
            backborder.Position = -new Vector2(311.5f, 100) + screenoffset;
            backborder.Position -= new Vector2(311.5f * ((worldsize.X - 800) / 800), 100 * ((worldsize.X - 800) / 800));
        }
        /// <summary>
        /// Undoes all the hammer-circle scrolling at once: the offset, background and border move
        /// back by the stored total, every world object is shifted by its negative through
        /// othercam, and the total is cleared. For example, a total of (30,-12) moves everything by
        /// (-30,12).
        /// </summary>
        public void resetbackgroundcentreavatar()
        {
            screenoffset -= circlecameracounter;
            back.Position -= circlecameracounter;
            backborder.Position -= circlecameracounter;
            screenmovspeed = -circlecameracounter;
            othercam();
            screenmovspeed = Vector2.Zero;
            circlecameracounter = Vector2.Zero;
        }

        /// <summary>
        /// Clears all entities and vibration, then files the score in the table for the run type. A
        /// wave run also resets the levels and shop costs. A retro run switches gametype to avoid
        /// and applies level-ups with the retro flag set.
        /// </summary>
        void resetgameover()
        {
            GamePad.SetVibration(controllingplayer, 0, 0);
            count = 1;
            player.reset(worldsize);
            ball.reset();
            chains.reset();
            snakes.reset();
            horder.reset();
            eatpower.reset();
            hampower.reset();
            magballs.reset();
            endoflevel.reset();
            levelcontrol.gamewin = false;
            sparks.reset();
            ppower.reset();
            bonus.reset();
            hatpower.reset();
            powerbar.reset();
            splode.reset();
            magpower.reset();
            shrinkpower.reset();
            levelcontrol.spiral.reset();
            // diedat keeps the wave reached as text.
            diedat = levelcontrol.wave.ToString();
            bosses.reset();
            bosses.settup(worldsize, screenoffset, randgen, player, levelcontrol.world, soundbank);
            if (levelcontrol.gametype != levelcontroller.leveltype.normal)
            {
                highscorelvls.add(player.totalscore, playername, levelcontrol.wave);
                levelcontrol.reset();
                statshop.resetcosts();
                resettrue = false;
                statshop.setlevelup(player, ball, ppower, eatpower, hampower, magpower, lifepower, shrinkpower, hatpower, magnet, levelcontrol.world, false);
            }
            else 
            {
                highscoreretro.add(player.totalscore, playername, levelcontrol.wave);
                levelcontrol.gametype = levelcontroller.leveltype.avoid;
                statshop.setlevelup(player, ball, ppower, eatpower, hampower, magpower, lifepower, shrinkpower, hatpower, magnet, levelcontrol.world, true);
            }

            elapsed = 1;
            player.Scale = 0.5f;
            resettrue = false;
            boughthats.update(player.Position, player.Scale);
            levelcontrol.totty = 0;

        }


        /// <summary>
        /// Moves the camera with the player, or with the hammer circle when the circle is visible,
        /// the player holds the hammer outside a hammer level, or teleport is on. The player path
        /// sets screenmovspeed and returns from every Y case, leaving the shift for updatelevels.
        /// The circle path applies the shift itself through othercam, adds it to
        /// circlecameracounter (unless teleporting) and then clears it.
        /// </summary>
        void screenmovements()
        {
            if (!hammertime.circle.visible)
            {
                if (this.player.mCurrentState != bPlayer.State.hammer || this.player.mCurrentState == bPlayer.State.hammer && this.levelcontrol.gametype == levelcontroller.leveltype.hammer)
                {
                    if (!statshop.teleport)
                    {
                        // While a circle scroll is still waiting to be undone, the player's speed
                        // is zeroed, so the moves below shift nothing.
                        if (this.circlecameracounter != Vector2.Zero)
                        {
                            this.player.mSpeed = Vector2.Zero;
                        }
                        if (this.player.mDirection.X < 0.0f)
                        {  
                            // The camera scrolls only when the player is outside the screen band
                            // of 350 to 450 on X, or 250 to 350 on Y, and only while screenoffset
                            // stays in range. The X range is -worldsize.X + 780 to 180 and the Y
                            // range is -worldsize.Y + 445 to 95. For the 800x600 arena that is X
                            // from -20 to 180 and Y from -155 to 95.
                            if (screenoffset.X < 180 && player.Position.X <= 450)
                            {
                                screenoffset.X = screenoffset.X + camspeed * player.mSpeed.X;
                                back.Position.X = back.Position.X + camspeed * player.mSpeed.X;
                                backborder.Position.X = backborder.Position.X + camspeed * player.mSpeed.X;
                                screenmovspeed.X = camspeed * player.mSpeed.X;
                            }
                            else
                            {
                                screenmovspeed.X = 0f;
                            }
                        }
                        else if (this.player.mDirection.X > 0.0f)
                        {
                            if (screenoffset.X > -worldsize.X+780 && player.Position.X >= 350)
                            {
                                screenoffset.X = screenoffset.X - camspeed * player.mSpeed.X;
                                back.Position.X = back.Position.X - camspeed * player.mSpeed.X;
                                backborder.Position.X = backborder.Position.X - camspeed * player.mSpeed.X;
                                screenmovspeed.X = -camspeed * player.mSpeed.X;
                            }
                            else
                            {
                                screenmovspeed.X = 0f;
                            }
                        }
                        else
                        {
                            screenmovspeed.X = 0f;
                        }
                        if (this.player.mDirection.Y > 0.0f)
                        {
                            if (screenoffset.Y > -worldsize.Y + 445 && this.player.Position.Y >= 250)
                            {
                                this.screenoffset.Y = this.screenoffset.Y - this.camspeed * this.player.mSpeed.Y;
                                this.back.Position.Y = this.back.Position.Y - this.camspeed * this.player.mSpeed.Y;
                                this.backborder.Position.Y = this.backborder.Position.Y - this.camspeed * this.player.mSpeed.Y;
                                this.screenmovspeed.Y = -this.camspeed * this.player.mSpeed.Y;
                                return;
                            }
                            this.screenmovspeed.Y = 0f;
                            return;
                        }
                        else if (this.player.mDirection.Y < 0.0f)
                        {
                            if (this.screenoffset.Y < 95 && this.player.Position.Y <= 350)
                            {
                                this.screenoffset.Y = this.screenoffset.Y + this.camspeed * this.player.mSpeed.Y;
                                this.back.Position.Y = this.back.Position.Y + this.camspeed * this.player.mSpeed.Y;
                                this.backborder.Position.Y = this.backborder.Position.Y + this.camspeed * this.player.mSpeed.Y;
                                this.screenmovspeed.Y = this.camspeed * this.player.mSpeed.Y;
                                return;
                            }
                            this.screenmovspeed.Y = 0f;
                            return;
                        }
                        else
                        {
                            this.screenmovspeed.Y = 0f;
                            return;
                        }
                    }
                }
            }
            // The same bands and limits as the player path, tested against the hammer circle's
            // position and speed instead.
            if (this.hammertime.mDirection.X < 0.0f)
            {
                if (screenoffset.X < 180 && hammertime.circle.Position.X <= 450)
                {
                    screenoffset.X = screenoffset.X + camspeed * hammertime.mSpeed.X;
                    back.Position.X = back.Position.X + camspeed * hammertime.mSpeed.X;
                    backborder.Position.X = backborder.Position.X + camspeed * hammertime.mSpeed.X;
                    screenmovspeed.X = camspeed * hammertime.mSpeed.X;
                }
                else
                {

                    screenmovspeed.X = 0f;
                }
            }
            else if (this.hammertime.mDirection.X > 0.0f)
            {
                if (screenoffset.X > -worldsize.X + 780 && hammertime.circle.Position.X >= 350)
                {
                    screenoffset.X = screenoffset.X - camspeed * hammertime.mSpeed.X;
                    back.Position.X = back.Position.X - camspeed * hammertime.mSpeed.X;
                    backborder.Position.X = backborder.Position.X - camspeed * hammertime.mSpeed.X;
                    screenmovspeed.X = -camspeed * hammertime.mSpeed.X;
                }
                else
                {
                    screenmovspeed.X = 0f;
                }
            }
            else
            {
                screenmovspeed.X = 0f;
            }
            if (this.hammertime.mDirection.Y > 0.0f)
            {
                if (screenoffset.Y > -worldsize.Y + 445 && this.hammertime.circle.Position.Y >= 250)
                {
                    this.screenoffset.Y = this.screenoffset.Y - this.camspeed * this.hammertime.mSpeed.Y;
                    this.back.Position.Y = this.back.Position.Y - this.camspeed * this.hammertime.mSpeed.Y;
                    this.backborder.Position.Y = this.backborder.Position.Y - this.camspeed * this.hammertime.mSpeed.Y;
                    this.screenmovspeed.Y = -this.camspeed * this.hammertime.mSpeed.Y;
                }
                else
                {
                    this.screenmovspeed.Y = 0f;
                }
            }
            else if (this.hammertime.mDirection.Y < 0.0f)
            {
                if (screenoffset.Y < 95 && this.hammertime.circle.Position.Y <= 350)
                {
                    this.screenoffset.Y = this.screenoffset.Y + this.camspeed * this.hammertime.mSpeed.Y;
                    this.back.Position.Y = this.back.Position.Y + this.camspeed * this.hammertime.mSpeed.Y;
                    this.backborder.Position.Y = this.backborder.Position.Y + this.camspeed * this.hammertime.mSpeed.Y;
                    this.screenmovspeed.Y = this.camspeed * this.hammertime.mSpeed.Y;
                }
                else
                {
                    this.screenmovspeed.Y = 0f;
                }
            }
            else
            {
                this.screenmovspeed.Y = 0f;
            }
            // This path moves the world objects immediately and records the shift so
            // resetbackgroundcentreavatar can reverse it later.
            othercam();
            if (!this.statshop.teleport)
            {
                this.circlecameracounter = this.circlecameracounter + this.screenmovspeed;
            }
            this.screenmovspeed = Vector2.Zero;
        }


        /// <summary>
        /// Shifts every world object by this frame's camera move so they stay fixed in the arena
        /// while the view scrolls; an object missing from this list would drift with the screen.
        /// </summary>
        void othercam()
        {
            player.Position += screenmovspeed;
            ball.moveall(screenmovspeed);
            magballs.moveall(screenmovspeed);
            horder.moveall(screenmovspeed);
            sparks.moveall(screenmovspeed);
            chains.moveall(screenmovspeed);
            snakes.moveall(screenmovspeed);
            ppower.moveall(screenmovspeed);
            eatpower.moveall(screenmovspeed);
            hampower.moveall(screenmovspeed);
            magpower.moveall(screenmovspeed);
            lifepower.moveall(screenmovspeed);
            shrinkpower.moveall(screenmovspeed);
            hatpower.moveall(screenmovspeed);
            powerbar.barin.Position += screenmovspeed;
            powerbar.barout.Position += screenmovspeed;
            levelcontrol.spiral.moveall(screenmovspeed);
            magnet.move(screenmovspeed);
            bonus.move(screenmovspeed);
            splode.move(screenmovspeed);
            boughthats.move(screenmovspeed);
            sheild.Position += screenmovspeed;
            bosses.moveall(screenmovspeed);
            spiralpower.moveall(screenmovspeed);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Everything is drawn in virtual 960x540 units; the resolution matrix scales it to the
            // window, and immediate mode draws in call order, so later calls appear on top.
            Resolution.BeginDraw();
            spriteBatch.Begin(SpriteSortMode.Immediate, 
                BlendState.AlphaBlend, null, null, null, null, 
                Resolution.getTransformationMatrix());

            back.Draw(spriteBatch);

            // The arena border shows only on screens that use the arena.
            if (place.what() != gamemode.GameMode.menu && place.what() != gamemode.GameMode.logo && place.what() !=gamemode.GameMode.menuhigh && place.what()!= gamemode.GameMode.gamewin)
            {
                backborder.Draw(spriteBatch);
            }
           


            if (place.what() == gamemode.GameMode.logo)
            {
                taltadorlogo.Draw(spriteBatch);
            }
            if (place.what() == gamemode.GameMode.menu)
            {
                mainmenu.Draw(spriteBatch,levelcontrol);
                if (mainmenu.substate == menu.submenu.pregame)
                {
                    // Each title is drawn twice: a black copy at a slightly larger size goes under
                    // the white one to give it an outline.
                    Vector2 pos = score.centrestring("PRESS START", 3.1f);
                    score.Draw(spriteBatch, pos, "PRESS START", Color.Black, 3.1f);
                    pos = score.centrestring("PRESS START", 3f);
                    score.Draw(spriteBatch, pos, "PRESS START", Color.White, 3f);
                }
            }
            if (place.what() == gamemode.GameMode.howtoplay)
            {
                
                howtoplay.draw(spriteBatch,player,sheild,hammertime.circle,magnet,powerbar);
            }
            
            // The lives count appears only when the run can continue, matching the condition used
            // in Update.
            if (place.what() == gamemode.GameMode.gameover&&levelcontrol.wave!=0)
            {
                spriteBatch.Draw(endoflevel.background.mSpriteTexture, new Rectangle(0,0,(int)worldMax.X,(int)worldMax.Y), Color.White);
                if (player.lives > 0&&levelcontrol.gametype!=levelcontroller.leveltype.normal)
                {
                    spriteBatch.Draw(statshop.liveslogo.mSpriteTexture, new Vector2(280,200), Color.White);
                    score.Draw(spriteBatch, new Vector2(580, 250),": "+ player.lives.ToString(),Color.White,4);
                    
                }
            }
            if (place.what() == gamemode.GameMode.endlevelstats)
            {
                if (levelcontrol.wave != 0&&player.lives!=0)
                {
                    endoflevel.draw(spriteBatch);
                }
                else
                {
                    if (levelcontrol.wave != 0 && player.lives == 0)
                    {
                        endoflevel.drawretro(spriteBatch);
                        if (endoflevel.gameovercol.A == 255)
                        {
                            // rankcheck gives -1 when the score misses the table, and otherwise a
                            // rank that is shown as rank + 1; the extra lines appear only once the
                            // game-over colour is fully opaque.
                            if (highscorelvls.rankcheck(player.totalscore, levelcontrol.wave) != -1)
                            {
                                score.Draw(spriteBatch, score.centrestring("NEW HIGHSCORE! Rank: " + (highscorelvls.rankcheck(player.totalscore, levelcontrol.wave) + 1), 1.4f) + new Vector2(0, 55), "NEW HIGHSCORE! - Rank: " + (highscorelvls.rankcheck(player.totalscore, levelcontrol.wave) + 1), Color.Gold, 1.4f);
                            }
                            if (endoflevel.levelup)
                            {
                                score.Draw(spriteBatch, new Vector2(score.centrestringX("LEVELED UP!", 1.3f), 360), "LEVELED UP!", Color.Gold, 1.3f);
                            }
                            if (endoflevel.newHat)
                            {
                                score.Draw(spriteBatch, new Vector2(score.centrestringX("NEW HAT UNLOCKED!!", 1.3f), 390), "NEW HAT UNLOCKED!!", Color.Gold, 1.3f);
                            }
                            if (endoflevel.newretro)
                            {
                                score.Draw(spriteBatch, new Vector2(score.centrestringX("NEW RETRO ITEM UNLOCKED!!", 1.3f), 420), "NEW RETRO ITEM UNLOCKED!!", Color.Gold, 1.3f);
                            }
                        }
                    }
                    else
                    {
                        endoflevel.drawretro(spriteBatch);
                        if (endoflevel.gameovercol.A == 255)
                        {
                            if (highscoreretro.rankcheck(player.totalscore, levelcontrol.wave) != -1)
                            {
                                score.Draw(spriteBatch, score.centrestring("NEW HIGHSCORE! Rank: " + (highscoreretro.rankcheck(player.totalscore, levelcontrol.wave) + 1), 1.8f) + new Vector2(0, 55), "NEW HIGHSCORE! - Rank: " + (highscoreretro.rankcheck(player.totalscore, levelcontrol.wave) + 1), Color.Gold, 1.8f);
                            }
                        }
                    }

                }

            }

            if (place.what() == gamemode.GameMode.shop)
            {
                
                statshop.draw(spriteBatch,player,score);

            }

            if (place.what() == gamemode.GameMode.paused)
            {

                score.Draw(spriteBatch, new Vector2(score.centrestringX("PAUSED",2.6f), 49), "PAUSED", Color.Black, 2.6f);
                score.Draw(spriteBatch, new Vector2(score.centrestringX("PAUSED", 2.5f), 50), "PAUSED", Color.White, 2.5f);
                
                
                // The two button icons come from one sheet by source rectangle and are spaced as 2
                // of 3 columns across the view.
                button.Position = new Vector2(Centre.centremultiX(button.Size, 3, 1)+80, 500) ;
                button.Source = new Rectangle(192,3,38,36);
                button.Draw(spriteBatch);
                score.Draw(spriteBatch, button.Position + new Vector2(-10, -30), "Menu", Color.Black);

                button.Position = new Vector2(Centre.centremultiX(button.Size, 3, 2)+80, 500);
                button.Source = new Rectangle(239, 3, 38, 36);
                button.Draw(spriteBatch);
                score.Draw(spriteBatch, button.Position + new Vector2(-10, -30), "Game", Color.Black);
                if (levelcontrol.wave != 0)
                {
                    levelcontrol.levelinfo.Draw(spriteBatch);
                }

            }
             
            if (place.what() == gamemode.GameMode.game)
            {
                levelcontrol.drawlevels(spriteBatch, player, ball, eatpower, ppower,hatpower, magpower, shrinkpower, hampower, splode, bonus, powerbar, sheild ,magnet,hammertime,count, suck,statshop,boughthats,magballs, button,lifepower,sparks,horder,chains,snakes,bosses,spiralpower);

                score.Draw(spriteBatch, new Vector2(625, 30), "Score");
                score.Draw(spriteBatch, new Vector2(725, 30), player.totalscore.ToString());
                if (levelcontrol.wave != 0)
                {
                    score.Draw(spriteBatch, new Vector2(625, 55), "Wave");
                    score.Draw(spriteBatch, new Vector2(715, 55), levelcontrol.world + " : " + levelcontrol.wavecount);
                    
 
                    // Timed waves show minutes and seconds with a zero pad: timeleft (1,5) prints
                    // "1: 05".
                    if (levelcontrol.timer)
                    {
                        if (levelcontrol.timeleft.Y < 10)
                        {
                            score.Draw(spriteBatch, new Vector2(520, 32), levelcontrol.timeleft.X.ToString() + ": 0" + levelcontrol.timeleft.Y.ToString());
                        }
                        else
                        {
                            score.Draw(spriteBatch, new Vector2(520, 32), levelcontrol.timeleft.X.ToString() + ": " + levelcontrol.timeleft.Y.ToString());
                        }
                        score.Draw(spriteBatch, new Vector2(350, 32), levelcontrol.target.ToString());
                    }
                    else
                    {
                        score.Draw(spriteBatch, new Vector2(350, 32), levelcontrol.target.ToString());
                        score.Draw(spriteBatch, new Vector2(520, 32), levelcontrol.currentamount.ToString());
                    }
                }
            }
            if (place.what() == gamemode.GameMode.dying)
            {
                player.Draw(spriteBatch);
            }
            if (place.what() == gamemode.GameMode.levelscreen)
            {
                spriteBatch.Draw(endoflevel.background.mSpriteTexture, new Rectangle(0, 0, (int)worldMax.X, (int)worldMax.Y), Color.White);
                button.Source = new Rectangle(192, 3, 38, 36);
                button.Position = new Vector2(worldMax.X / 2 - button.Source.Width / 2 - 45, worldMax.Y / 3.6f - button.Source.Height / 2);
                button.Draw(spriteBatch);
                score.Draw(spriteBatch, button.Position + new Vector2(45, 5), "Help");
                // count is set to 1 by the level-screen setup, so the wave and lives panel appears
                // once the level is built.
                if (count == 1)
                {
                    Rectangle livesrect = new Rectangle((int)worldMax.X - 210, 70, 60, 65);
                    levelcontrol.drawwave(spriteBatch, score, worldMax);
                    spriteBatch.Draw(statshop.liveslogo.mSpriteTexture, livesrect, Color.White);
                    score.Draw(spriteBatch, new Vector2(livesrect.X + 80, livesrect.Y + 10), ": " + player.lives, Color.White, 2f);
                }
            }
            if (place.what() == gamemode.GameMode.menuhigh)
            {
                
                if (highlevselected)
                {
                    score.Draw(spriteBatch, new Vector2(score.centrestringX("WAVES HISCORE", 1.5f), 25), "WAVES HISCORE", new Color(125, 125, 140, 255), 1.5f);

                    score.Draw(spriteBatch, new Vector2(170, 80), "Rank");

                    score.Draw(spriteBatch, new Vector2(280, 80), "Name");

                    score.Draw(spriteBatch, new Vector2(610, 80), "HiScore");

                    score.Draw(spriteBatch, new Vector2(710, 80), "Wave");
                    // Ten rows, 35 units apart from y 115, so the last row sits at 430; returnlist
                    // must hold at least 10 entries.
                    for (int i = 0; i < 10; i++)
                    {
                        score.Draw(spriteBatch, new Vector2(190, 115 + i * 35), (i + 1).ToString(), Color.White, 0.8f);
                        score.Draw(spriteBatch, new Vector2(240, 115 + i * 35), highscorelvls.returnlist()[i].name.ToString(), Color.White, 0.8f);
                        score.Draw(spriteBatch, new Vector2(650, 115 + i * 35), highscorelvls.returnlist()[i].hscore.ToString(), Color.White, 0.8f);
                        score.Draw(spriteBatch, new Vector2(730, 115 + i * 35), highscorelvls.returnlist()[i].wave.ToString(), Color.White, 0.8f);
                    }
                }
                else
                {
                    score.Draw(spriteBatch, new Vector2(score.centrestringX("RETRO HISCORE", 1.5f), 25), "RETRO HISCORE", new Color(125, 125, 140, 255), 1.5f);

                    score.Draw(spriteBatch, new Vector2(170, 80), "Rank");

                    score.Draw(spriteBatch, new Vector2(280, 80), "Name");

                    score.Draw(spriteBatch, new Vector2(670, 80), "HiScore");
                    for (int i = 0; i < 10; i++)
                    {
                        score.Draw(spriteBatch, new Vector2(190, 115 + i * 35), (i + 1).ToString(), Color.White, 0.8f);
                        score.Draw(spriteBatch, new Vector2(240, 115 + i * 35), highscoreretro.returnlist()[i].name.ToString(), Color.White, 0.8f);
                        score.Draw(spriteBatch, new Vector2(710, 115 + i * 35), highscoreretro.returnlist()[i].hscore.ToString(), Color.White, 0.8f);
                    }
                }
                button.Position = new Vector2(330, 480);
                button.Source = new Rectangle(40, 0, 50, 40);
                button.Draw(spriteBatch);
                score.Draw(spriteBatch, new Vector2(380, 480), "Return To Main Menu");
                // The two arrow sprites are turned a quarter turn about their centres and drawn at
                // 0.2 scale beside the table.
                spriteBatch.Draw(howtoplay.arrow.mSpriteTexture, new Vector2(710, 460), howtoplay.arrow.Source, Color.White, (float)(Math.PI / 2), new Vector2(howtoplay.arrow.Size.Width / 2, howtoplay.arrow.Size.Height / 2), 0.2f, SpriteEffects.None, 0);
                spriteBatch.Draw(howtoplay.arrowd.mSpriteTexture, new Vector2(280, 460), howtoplay.arrowd.Source, Color.White, (float)(Math.PI / 2), new Vector2(howtoplay.arrowd.Size.Width / 2, howtoplay.arrowd.Size.Height / 2), 0.2f, SpriteEffects.None, 0);
            }
            if (place.what() == gamemode.GameMode.load)
            {
                // Clearing here wipes the background already drawn this frame, leaving the text on
                // black.
                graphics.GraphicsDevice.Clear(Color.Black);
                score.Draw(spriteBatch, new Vector2(score.centrestringX("LOADING...", 2f), 200), "LOADING...", Color.Red, 2f);
                score.Draw(spriteBatch, new Vector2(score.centrestringX("Please do not remove storage device", 1f), 250), "Please do not remove storage device");

            }
            if (place.what() == gamemode.GameMode.save)
            {
                graphics.GraphicsDevice.Clear(Color.Black);
                score.Draw(spriteBatch, new Vector2(score.centrestringX("SAVING...", 2f), 200), "SAVING...", Color.Red, 2f);
                score.Draw(spriteBatch, new Vector2(score.centrestringX("Please do not remove storage device", 1f), 250), "Please do not remove storage device");

            }
            if (place.what() == gamemode.GameMode.gamewin)
            {
                drawend(spriteBatch);
                // The ending pins the border to its 800x600 place at scale 1, whatever arena was
                // last used.
                backborder.Position = new Vector2(-231.5f,-130);
                backborder.Scale = 1;
                backborder.Draw(spriteBatch);
            }


            spriteBatch.End();
            base.Draw(gameTime);
        }

        private Sprite taltadorlogo;
        private bool alreadyasked;

        /// <summary>
        /// Searches pads One to Four, so a keyboard Enter selects pad One. The first press creates
        /// the shared save device, prompts for it and starts gamer services. A later press, once
        /// alreadyasked is set, takes that pad, reads the name and goes through the load screen to
        /// the main menu.
        /// </summary>
        private void setcontroller()
        {
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed || currentkey.IsKeyDown(Keys.Enter))
                {
                    if (alreadyasked)
                    {
                        controlp1.setpad(i);
                        controllingplayer = i;
                        playername = getplayername();
                        soundbank.PlayCue("intro");
                        nextplace.change(gamemode.GameMode.menu);
                        mainmenu.substate = menu.submenu.main;
                        place.change(gamemode.GameMode.load);
                    }
                    if (alreadyasked)
                    {
                        break;
                    }
                    EasyStorage.Language[] languages = { EasyStorage.Language.English };
                    EasyStorage.EasyStorageSettings.SetSupportedLanguages(languages);
                    EasyStorage.SharedSaveDevice ssd = new EasyStorage.SharedSaveDevice();
                    Components.Add(ssd);
                    saveDevice = ssd;
                    // Both handlers answer Force, so cancelling the selector or losing the device
                    // brings the prompt back instead of going on without storage.
                    ssd.DeviceSelectorCanceled += (s, e) =>
                    {
                        e.Response = EasyStorage.SaveDeviceEventResponse.Force;
                    };
                    ssd.DeviceDisconnected += (s, e) =>
                    {
                        e.Response = EasyStorage.SaveDeviceEventResponse.Force;
                    };

                    ssd.PromptForDevice();
                    Components.Add(new GamerServicesComponent(this));
                    alreadyasked = true;
                    break;
                }
                else
                {
                    // A ready device starts the game only while alreadyasked is false.
                    if (saveDevice != null)
                    {
                        if (saveDevice.IsReady)
                        {
                            if (!alreadyasked)
                            {
                                controlp1.setpad(i);
                                controllingplayer = i;
                                playername = getplayername();
                                soundbank.PlayCue("intro");
                                nextplace.change(gamemode.GameMode.menu);
                                mainmenu.substate = menu.submenu.main;
                                place.change(gamemode.GameMode.load);
                                alreadyasked = true;
                            }
                            
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Uses the gamertag signed in on the chosen pad, or a fixed fallback name when none is
        /// signed in.
        /// </summary>
        string getplayername()
        {
            gamer = Gamer.SignedInGamers[controllingplayer];
            if (gamer != null)
                return gamer.Gamertag;
            else
                return "Anonymous Blocker";
        }
        /// <summary>
        /// Waits while the guide is open or no device has been set up; then it saves, or loads high
        /// scores and progress, and jumps to nextplace.
        /// </summary>
        void loadsavemanager()
        {
            if(!Guide.IsVisible&&alreadyasked)
            {
                if (place.what() == gamemode.GameMode.save)
                {
                    DoSaveGame();
                }
                if (place.what() == gamemode.GameMode.load)
                {
                    shareload();
                    DoLoadGame();
                }
                place.change(nextplace.what());
            }
        }
        /// <summary>
        /// Snapshots progress from the shop, level controller and player into the struct. It writes
        /// 27 lines only if the device is ready, then always saves high scores and goes to
        /// nextplace.
        /// </summary>
        void DoSaveGame()
        {
            // Create the data to save.
            SaveGameData data = new SaveGameData();
            data.PlayerName = playername;
            data.wave = levelcontrol.wave;
            data.wavecount = levelcontrol.wavecount;

            data.exp = statshop.exp;
            data.exptotal = statshop.totalexp;
            data.expnext = statshop.explevelup;
            data.expup = statshop.expup;
            data.Level = statshop.blockylevel;
            data.moneky = statshop.moneky;
            data.blocks = statshop.blocks;
            data.currenthat = statshop.hatchoice;

            data.shopsize = statshop.teleportitem;
            data.shopspeed = statshop.speedred;
            data.shopsheild = statshop.sheilditem;
            data.shopham = statshop.hammeritem;
            data.shopsize2 = statshop.teleportcost;
            data.shopspeed2 = statshop.speedredcost;
            data.shopsheild2 = statshop.hatcost;
            data.shopham2 = statshop.hammercost;
            data.speed = statshop.speedlev;
            data.size = statshop.hamlev;
            data.points = statshop.pmaglev;
            data.mag = statshop.lucklev;

            data.Score = player.totalscore;
            data.maxworld = levelcontrol.maxworld;
            data.world = levelcontrol.world;
            data.lives = player.lives;

            if (saveDevice.IsReady)
            {
                saveDevice.Save(
                    containerName,
                    playername,
                    stream =>
                    {
                        // The line order here is the file format; DoLoadGame reads the same 27
                        // lines in the same order, so any change must be made in both places.
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.WriteLine(data.PlayerName);
                            writer.WriteLine(data.wave);
                            writer.WriteLine(data.wavecount);

                            writer.WriteLine(data.exp);
                            writer.WriteLine(data.exptotal);
                            writer.WriteLine(data.expnext);
                            writer.WriteLine(data.expup);
                            writer.WriteLine(data.Level);
                            writer.WriteLine(data.moneky);
                            writer.WriteLine(data.blocks);
                            writer.WriteLine(data.currenthat);

                            writer.WriteLine(data.shopsize);
                            writer.WriteLine(data.shopspeed);
                            writer.WriteLine(data.shopsheild);
                            writer.WriteLine(data.shopham);
                            writer.WriteLine(data.shopsize2);
                            writer.WriteLine(data.shopspeed2);
                            writer.WriteLine(data.shopsheild2);
                            writer.WriteLine(data.shopham2);
                            writer.WriteLine(data.speed);
                            writer.WriteLine(data.size);
                            writer.WriteLine(data.points);
                            writer.WriteLine(data.mag);

                            writer.WriteLine(data.Score);
                            writer.WriteLine(data.maxworld);
                            writer.WriteLine(data.world);
                            writer.WriteLine(data.lives);
                        }
                    });
            }
            savehigh();
            place.change(nextplace.what());
        }
        /// <summary>
        /// Serializes both tables as XML into the shared file, then switches to nextplace; unlike
        /// DoSaveGame it does not check IsReady first.
        /// </summary>
        void savehigh()
        {
            highscoresave sharedata = new highscoresave();
            sharedata.highlvl = highscorelvls.returnlist();
            sharedata.highret = highscoreretro.returnlist();
            saveDevice.Save(
                containerName,
                sharename,
                stream =>
                {
                    using (StreamWriter writer = new StreamWriter(stream)){
                        // The serializer writes straight to the stream; the using block around it
                        // only closes the writer, and with it the stream, when done.
                        System.Xml.Serialization.XmlSerializer xmlser = new System.Xml.Serialization.XmlSerializer(typeof(highscoresave));
                        xmlser.Serialize(stream, sharedata);
                    }
                });
            place.change(nextplace.what());
        }
        /// <summary>
        /// Does nothing when there is no file for this name. Otherwise it parses the 27 lines into
        /// the captured struct and copies them out. A missing or non-numeric line makes int.Parse
        /// throw.
        /// </summary>
        void DoLoadGame()
        {
            SaveGameData data = new SaveGameData();
            if (saveDevice.FileExists(containerName,playername))
            {
                saveDevice.Load(
                    containerName,
                    playername,
                    stream =>
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            data.PlayerName = reader.ReadLine();
                            data.wave = int.Parse(reader.ReadLine());
                            data.wavecount = int.Parse(reader.ReadLine());

                            data.exp = int.Parse(reader.ReadLine());
                            data.exptotal = int.Parse(reader.ReadLine());
                            data.expnext = int.Parse(reader.ReadLine());
                            data.expup = int.Parse(reader.ReadLine());
                            data.Level = int.Parse(reader.ReadLine());
                            data.moneky = int.Parse(reader.ReadLine());
                            data.blocks = int.Parse(reader.ReadLine());
                            data.currenthat = int.Parse(reader.ReadLine());

                            data.shopsize = int.Parse(reader.ReadLine());
                            data.shopspeed = int.Parse(reader.ReadLine());
                            data.shopsheild = int.Parse(reader.ReadLine());
                            data.shopham = int.Parse(reader.ReadLine());
                            data.shopsize2 = int.Parse(reader.ReadLine());
                            data.shopspeed2 = int.Parse(reader.ReadLine());
                            data.shopsheild2 = int.Parse(reader.ReadLine());
                            data.shopham2 = int.Parse(reader.ReadLine());
                            data.speed = int.Parse(reader.ReadLine());
                            data.size = int.Parse(reader.ReadLine());
                            data.points = int.Parse(reader.ReadLine());
                            data.mag = int.Parse(reader.ReadLine());

                            data.Score = int.Parse(reader.ReadLine());
                            data.maxworld = int.Parse(reader.ReadLine());
                            data.world = int.Parse(reader.ReadLine());
                            data.lives = int.Parse(reader.ReadLine());
                        }
                    });
                // These copies read data after Load returns, so they rely on the callback having
                // filled it by then.
                playername = data.PlayerName;
                levelcontrol.wave = data.wave;
                levelcontrol.wavecount = data.wavecount;

                statshop.exp = data.exp;
                statshop.totalexp = data.exptotal;
                statshop.explevelup = data.expnext;
                statshop.expup = data.expup;
                statshop.blockylevel = data.Level;
                statshop.moneky = data.moneky;
                statshop.blocks = data.blocks;
                statshop.currenthatselected = data.currenthat;

                statshop.teleportitem = data.shopsize;
                statshop.teleportcost = data.shopsize2;
                statshop.speedred = data.shopspeed;
                statshop.speedredcost = data.shopspeed2;
                statshop.sheilditem = data.shopsheild;
                player.lives = data.lives;
                levelcontrol.maxworld = data.maxworld;
                levelcontrol.world = data.world;


                statshop.hatcost = data.shopsheild2;
                statshop.hammeritem = data.shopham;
                statshop.hammercost = data.shopham2;
                statshop.speedlev = data.speed;
                statshop.hamlev = data.size;
                statshop.pmaglev = data.points;
                statshop.lucklev = data.mag;

                player.totalscore = data.Score;
                place.change(nextplace.what());
                // Levels are rebuilt from the loaded world and wave before the upgrades are
                // applied to them, then the saved hat is selected.
                levelcontrol.setlevels(player, ball, magballs, sparks, snakes, chains, horder, worldsize,bosses,soundbank);
                statshop.setlevelup(player, ball, ppower, eatpower, hampower, magpower, lifepower, shrinkpower, hatpower, magnet, levelcontrol.world, false);
                boughthats.currenthat = boughthats.getnexthat(this.statshop.currenthatselected);
                statshop.hatunlockcheck();
                // Set after hatunlockcheck, so the saved hat choice is the one that remains.
                statshop.hatchoice = data.currenthat;
                statshop.resetbars();
            }
        }
        /// <summary>
        /// Removes this player's file and the shared high-score file. It then sets wave 1 and
        /// clears tables, shop, hats and the max world.
        /// </summary>
        void Delete()
        {
            saveDevice.Delete(
                containerName,
                playername);
            saveDevice.Delete(
                containerName,
                sharename);
            levelcontrol.wave = 1;
            settoreset();
        }
        /// <summary>
        /// Replaces both tables from the shared file when it exists; if the file is missing, the
        /// tables in memory are kept.
        /// </summary>
        void shareload()
        {

            highscoresave data = new highscoresave();
            if (saveDevice.FileExists(containerName, sharename))
            {
                saveDevice.Load(
                containerName,
                sharename,
                stream =>
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        System.Xml.Serialization.XmlSerializer xmlser = new System.Xml.Serialization.XmlSerializer(typeof(highscoresave));
                        data = (highscoresave)xmlser.Deserialize(stream);
                    }
                });
                highscorelvls.loadlist(data.highlvl);
                highscoreretro.loadlist(data.highret);
            }
        }
        /// <summary>
        /// Scripted ending, one step per frame, driven by endanimcount from 0 to 30. Each case
        /// either sets up positions and sprites and moves on at once, or moves sprites with
        /// movesprite until targetmet or dancearound reports done. Case 30 files the score, resets
        /// the run and saves before the pre-game menu.
        /// </summary>
        void gamewinanim()
        {
            howtoplay.anim();
            player.Updateanim(howtoplay.animcounter);
            switch(endanimcount)
            {
                // Resets the scene: player centred at (455,275), second picture parked off screen,
                // magnet and shield cleared, and the help sprites prepared for the snake pass.
                case 0:
                    secondarysize = new Vector2(25, 25);
                    player.Position = new Vector2(455, 275);
                    endanimcount = 1;
                    secondarypic = new Vector2(-100, -100);
                    magpower.reset();
                    magnet.reset();
                    sheild.visible= false;
                    sheild.Scale = 0.66f * player.Scale;
                    sheild.Position = new Vector2(-150, -150);
                    howtoplay.helpsprites[5].Position.Y=125;
                    howtoplay.helpsprites[5].Position.X = -1000;
                    howtoplay.snakesup2(screenoffset);
                    howtoplay.chain.scalenormal();
                    howtoplay.snaketail.colchange(255);
                    break;
                case 1:
                    if (player.dancearound())
                    {
                        endanimcount += 1;
                    }
                break;
                case 2:
                    secondarypic = new Vector2(45, 45);
                    secondarysize = new Vector2(25, 25);
                    currentlyselectedanim = 7;
                    endanimcount += 1;
                    break;
                // The player walks to (254,165) at speed 1 while the picture trails at 0.45; the
                // step ends when the player arrives.
                case 3:
                    player.Position = movesprite(player.Position, 1, new Vector2(254, 165));
                    secondarypic = movesprite(secondarypic, 0.45f, new Vector2(115, 125));
                    if (targetmet(player.Position, new Vector2(254, 165)))
                    {
                        endanimcount += 1;
                    }
                    break;
                case 4:
                    secondarypic = new Vector2(-100, -100);
                    player.mCurrentState = bPlayer.State.angry;
                    endanimcount += 1;
                    break;
                case 5:
                    if (player.Position.X >= 280)
                    {
                        player.mCurrentState = bPlayer.State.normal;
                    }
                    if (player.dancearound())
                    {
                        endanimcount += 1;
                    }
                    break;
                case 6:
                    secondarypic = new Vector2(25, 25);
                    secondarysize = new Vector2(50, 50);
                    currentlyselectedanim =0;
                    endanimcount += 1;
                    break;
                // The picture moves to (206,275) until X reaches 125, then to (256,275) until X
                // reaches 175, and then both run off to the right; the step ends when the player
                // reaches (980,275).
                case 7:
                    if (secondarypic.X < 125)
                    {
                        secondarypic = movesprite(secondarypic, 1.5f, new Vector2(206, 275));
                    }
                    else if (secondarypic.X >= 125 && secondarypic.X < 175)
                    {
                        secondarypic = movesprite(secondarypic, 1.5f, new Vector2(256, 275));
                    }
                    else
                    {
                        player.Position = movesprite(player.Position, 1, new Vector2(980, 275));
                        secondarypic = movesprite(secondarypic, 1.15f, new Vector2(800, 275));
                    }
                    if (targetmet(player.Position, new Vector2(980, 275)))
                    {
                        secondarypic.X = 1100;
                        endanimcount += 1;
                    }
                    break;
                // The snake help sprite follows the picture's X while both cross back to the left
                // edge.
                case 8:
                    player.Position = movesprite(player.Position, 1, new Vector2(-112, 275));
                    secondarypic = movesprite(secondarypic, 1.15f, new Vector2(-100, 275));
                    howtoplay.snakesup2(screenoffset);
                    howtoplay.helpsprites[5].Position.X = secondarypic.X;
                    if (targetmet(player.Position, new Vector2(-112, 275)))
                    {
                        endanimcount += 1;
                    }
                    break;
                case 9:
                    player.mCurrentState = bPlayer.State.angry;
                    player.Position.X = -220;
                    secondarypic = new Vector2(-100, 275);
                    endanimcount += 1;
                    break;
                case 10:
                    player.Position = movesprite(player.Position, 1.15f, new Vector2(901, 275));
                    secondarypic = movesprite(secondarypic, 1, new Vector2(800, 275));
                    howtoplay.snakesup2(screenoffset);
                    howtoplay.helpsprites[5].Position.X = secondarypic.X;
                    if (targetmet(player.Position, new Vector2(901, 275)))
                    {
                        endanimcount += 1;
                    }
                    break;
                case 11:
                    secondarypic = new Vector2(1010, 275);
                    secondarysize = new Vector2(50, 50);
                    currentlyselectedanim = 1;
                    endanimcount +=1;
                    player.mCurrentState = bPlayer.State.normal;
                    break;
                case 12:
                    player.Position = movesprite(player.Position, 1, new Vector2(-52, 275));
                    secondarypic = movesprite(secondarypic, 1.15f, new Vector2(-100, 275));
                    if (targetmet(player.Position, new Vector2(-52, 275)))
                    {
                        endanimcount += 1;
                    }
                    break;
                case 13:
                    sheild.visible = true;
                    secondarysize = new Vector2(50, 50);
                    currentlyselectedanim = 4;
                    endanimcount += 1;
                    howtoplay.snaketail.reset();
                    break;
                // The shield is kept centred on the player and animated while the player dances.
                // If the player is already within 2 units of (-50,275) when the dance ends,
                // endanimcount rises twice and step 15's setup is skipped.
                case 14:
                    sheild.Scale = 0.66f * player.Scale;
                    sheild.Position = player.Position-new Vector2(16.5f*player.Scale, 16.5f*player.Scale);
                    sheild.animlr(elapsed, 208, 0, 6, 20);
                    if(player.dancearound())
                    {
                        endanimcount += 1;  
                        howtoplay.chain.spiraltime = 140;
                        secondarypic = new Vector2(340, 190);
                        if (targetmet(player.Position, new Vector2(-50, 275)))
                        {
                            endanimcount += 1;
                        }
                    }
                    break;
                case 15:
                    sheild.visible = false;
                    player.mCurrentState = bPlayer.State.aftersheild;
                    howtoplay.chainsup2(secondarypic);
                    howtoplay.chainsup2(secondarypic);
                    endanimcount += 1;
                    break;
                // player.sheild() runs until the player leaves the aftersheild state; the player
                // then turns angry and the next step begins.
                case 16:
                    howtoplay.chainsup2(secondarypic);
                    player.sheild();
                    player.Position = movesprite(player.Position, 0.8f, new Vector2(180, 462));
                    if (player.mCurrentState != bPlayer.State.aftersheild)
                    {
                        player.mCurrentState = bPlayer.State.angry;
                        endanimcount += 1;
                    }
                    break;
                case 17:
                    howtoplay.chainsup2(secondarypic);
                    // drawend paints the picture 80 units to the right of secondarypic, so aiming
                    // at secondarypic + (80,0) puts the player on the picture as seen.
                    player.Position = movesprite(player.Position, 1, secondarypic + new Vector2(80, 0));
                    if (targetmet(player.Position, secondarypic + new Vector2(80, 0)))
                    {
                        secondarypic = new Vector2(-100, -100);
                        endanimcount += 1;
                    }
                    break;
                case 18:
                    secondarysize = new Vector2(50, 50);
                    secondarypic = new Vector2(150, 400);
                    currentlyselectedanim = 3;
                    endanimcount += 1;
                    break;
                case 19:
                    secondarypic = movesprite(secondarypic, 1, new Vector2(-100,600));
                    player.Position = movesprite(player.Position, 1.5f, new Vector2(-51, 652));
                    if (targetmet(player.Position, new Vector2(-51, 652)))
                    {
                        player.mCurrentState = bPlayer.State.angry;
                        endanimcount += 1;
                        player.Position = new Vector2(-370, 275);
                        secondarypic = new Vector2(-50, 275);
                    }
                    break;
                case 20:
                    player.Position = movesprite(player.Position, 1.15f, new Vector2(376, 275));
                    secondarypic = movesprite(secondarypic, 1, new Vector2(800, 275));
                    // The player heads for (376,275) but stops as soon as it is within 2 units of
                    // (296,275), where targetmet snaps it.
                    if (targetmet(player.Position, new Vector2(296, 275)))
                    {
                        player.Position = new Vector2(296, 275);
                        endanimcount += 1;
                        howtoplay.helpsprites[9].Position = new Vector2(575, 195);
                    }
                    break;
                case 21:
                    howtoplay.helpsprites[9].Position = movesprite(howtoplay.helpsprites[9].Position, 0.7f, new Vector2(475, 275));
                    player.Position = movesprite(player.Position, 1.2f, new Vector2(532, 275));
                    secondarypic = movesprite(secondarypic, 1, new Vector2(800, 275));
                    if (targetmet(player.Position, new Vector2(532, 275)))
                    {
                        endanimcount += 1;
                        player.mCurrentState = bPlayer.State.magnet;
                    }
                    break;
                case 22:
                    magnet.poschange(player);
                    player.Position = movesprite(player.Position, 1, new Vector2(-84, 275));
                    secondarypic = movesprite(secondarypic, 1.25f, new Vector2(-100, 275));
                    if (targetmet(player.Position, new Vector2(-84, 275)))
                    {
                        endanimcount += 1;
                    }
                    break;
                case 23:
                    magnet.reset();
                    player.hammerlevel();
                    player.mCurrentState = bPlayer.State.hammer;
                    player.Position = new Vector2(-270, 250);
                    secondarypic = new Vector2(-50, 275);
                    endanimcount += 1;
                    break;
                case 24:
                    player.Position = movesprite(player.Position, 1.15f, new Vector2(909, 250));
                    secondarypic = movesprite(secondarypic, 1, new Vector2(800, 275));
                    player.hamhitmove(howtoplay.animcounter,200,10,2,vibrates);
                    if (targetmet(player.Position, new Vector2(909, 250)))
                    {
                        endanimcount += 1;
                    }
                    break;
                case 25:
                    player.resethamlevel();
                    endanimcount += 1;
                    break;
                case 26:
                    if (player.dancearound())
                    {
                        endanimcount += 1;
                        secondarypic = new Vector2(800, 200);
                        secondarysize = new Vector2(200, 200);
                        currentlyselectedanim = 6;
                    }
                        break;
                case 27:
                    // A speed of 0.25 moves 1 unit per frame, so the picture takes 250 frames to
                    // go from X 800 to 550.
                    secondarypic = movesprite(secondarypic, 0.25f, new Vector2(550, 200));
                    if (secondarypic.X <= 550)
                    {
                        endanimcount += 1;
                    }
                    break;
                case 28:
                    // Grows 0.025 per frame; from a scale of 0.5 it passes 5 after 180 frames and
                    // ends at 9.5 after 360. It stays centred on (480,300), and the picture slides
                    // away once the scale is past 5.
                    player.Scale += 0.025f;
                    player.Position = player.centresprite(new Vector2(480, 300));
                    if (player.Scale > 5)
                    {
                        secondarypic = movesprite(secondarypic, 1.5f, new Vector2(800, 200));
                    }
                    if (player.Scale >= 9.5)
                    {
                        endanimcount += 1;
                        howtoplay.animcounter = 0;
                    }
                break;
                case 29:
                    // Holds the final score screen until howtoplay.animcounter, reset to 0 at the
                    // end of step 28, passes 650.
                    if (howtoplay.animcounter > 650)
                    {
                        endanimcount += 1;
                    }
                break;
                case 30:
                // Files the finished run in the wave table, restores lives, levels and scale, and
                // goes through the save screen to the pre-game menu.
                highscorelvls.add(player.totalscore, playername, levelcontrol.wave);

                player.lives = 3;
                levelcontrol.reset();
                mainmenu.selcount = 0;
                player.Scale = 0.5f;
                endanimcount = 0;
                nextplace.change(gamemode.GameMode.menu);
                mainmenu.substate = menu.submenu.pregame;
                place.change(gamemode.GameMode.save);
                player.centrescreen();
                howtoplay.chain.scaleall();
                break;
            }
                
        }
        /// <summary>
        /// Paints the ending scene from endanimcount. Sprites tied to the second picture are drawn
        /// 80 units to the right of their stored X, and the chosen help sprite is drawn at
        /// secondarypic with secondarysize every frame, so parking the picture off screen hides it.
        /// </summary>
        void drawend(SpriteBatch batch)
        {
            player.Draw(batch);
            if (sheild.visible)
            {
                sheild.Draw(batch);
            }
            if (endanimcount == 8 || endanimcount == 10)
            {
                if (secondarypic.X < 8000)
                {
                    howtoplay.snaketail.drawend(batch);
                    batch.Draw(howtoplay.helpsprites[5].mSpriteTexture, new Rectangle((int)howtoplay.helpsprites[5].Position.X + 80, (int)howtoplay.helpsprites[5].Position.Y, (int)secondarysize.X, (int)secondarysize.Y), howtoplay.helpsprites[5].Source, Color.White);
                }
            }
            if (endanimcount == 21)
            {
                batch.Draw(howtoplay.helpsprites[9].mSpriteTexture, new Rectangle((int)howtoplay.helpsprites[9].Position.X + 80, (int)howtoplay.helpsprites[9].Position.Y, 25, 25), howtoplay.helpsprites[9].Source, Color.White);
            }
            magnet.draw(batch);
            batch.Draw(howtoplay.helpsprites[currentlyselectedanim].mSpriteTexture, new Rectangle((int)secondarypic.X + 80, (int)secondarypic.Y, (int)secondarysize.X, (int)secondarysize.Y), howtoplay.helpsprites[currentlyselectedanim].Source, Color.White);
            if (endanimcount == 16 || endanimcount == 17)
            {
                howtoplay.snaketail.draw(batch);
                // The chain is moved 80 to the right only for drawing and moved straight back, so
                // its stored position stays unchanged.
                howtoplay.chain.move(new Vector2(80, 0));
                howtoplay.chain.draw(batch);
                howtoplay.chain.move(new Vector2(-80, 0));
            }
            if (endanimcount == 29)
            {
                score.Draw(batch, new Vector2(score.centrestringX("Total Score :    " + player.totalscore, 1.2f), 150), "Total Score :    " + player.totalscore, Color.LemonChiffon, 1.2f);
                if (highscorelvls.rankcheck(player.totalscore, levelcontrol.wave) != -1)
                {
                    score.Draw(spriteBatch, new Vector2(score.centrestringX("NEW HIGHSCORE! Rank: " + (highscorelvls.rankcheck(player.totalscore, levelcontrol.wave) + 1), 1.2f), 200) + new Vector2(0, 55), "NEW HIGHSCORE! - Rank: " + (highscorelvls.rankcheck(player.totalscore, levelcontrol.wave) + 1), Color.Gold, 1.2f);

                }
            }
        }
        /// <summary>
        /// Takes one step of length speed * 4 from pos toward target. The angle from atan gives the
        /// share on each axis, and the comparisons give the sign. From (0,0) to (30,40) at speed 1:
        /// cos 0.6 and sin 0.8 give a step of (2.4,3.2). With equal X the slope is infinite, atan
        /// gives pi/2, and only Y moves; an axis that already matches is left as it is.
        /// </summary>
        Vector2 movesprite(Vector2 pos,float speed,Vector2 target)
        {
            float diag=4;
            Vector2 steps = Vector2.Zero;
            float theta=0;

            theta =(float)Math.Atan((target.Y - pos.Y)/ (target.X - pos.X));
            steps=pos;
            if (pos.X > target.X)
            {
                steps.X-=(float)(speed * diag * Math.Sqrt(Math.Pow(Math.Cos(theta),2)));
            }
            else if(pos.X<target.X)
            {
                steps.X+=(float)(speed * diag * Math.Sqrt(Math.Pow(Math.Cos(theta), 2)));
            }
            if (pos.Y > target.Y)
            {
                steps.Y-=(float)(speed * diag * Math.Sqrt(Math.Pow(Math.Sin(theta), 2)));
            }
            else if (pos.Y < target.Y)
            {
                steps.Y+=(float)(speed * diag * Math.Sqrt(Math.Pow(Math.Sin(theta), 2)));
            }
            
            return steps;
        }
        /// <summary>
        /// True when pos is within 2 units (strictly) of target on both axes; it then snaps
        /// player.Position to target, whichever position was passed in. For example, (253,166)
        /// against (254,165) differs by -1 and 1, so it counts as met.
        /// </summary>
        bool targetmet(Vector2 pos, Vector2 target)
        {
            if (pos.X - target.X < 2 && pos.Y - target.Y < 2 && pos.X - target.X > -2 && pos.Y - target.Y > -2)
            {
                player.Position = target;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Clears both high-score tables, all shop stats and bought hats, and sets the max world
        /// back to 1; it is used at startup and after Delete.
        /// </summary>
        void settoreset()
        {
            highscorelvls.empty();
            highscoreretro.empty();
            statshop.resetall();
            boughthats.resethat();
            levelcontrol.maxworld = 1;

        }
    }
}
