/*
 * Walks the menu screens by pressing keys through the driver, checking both the game state and the
 * strings drawn: high scores, buy game, how to play, sounds and credits, and exit. Text output is
 * captured by swapping a game object's text field, read and written by name, for a spytext. The
 * spytext records each string and then draws it as usual. frame empties that record before drawing
 * one frame, so each check sees only that frame's strings.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class MenuScreensTests
    {
        // Keeps every string the game draws through one of its text objects, then draws it.
        sealed class spytext : text
        {
            public readonly List<string> drawn = new List<string>();

            /// <summary>
            /// Both Draw overloads are overridden, positioned and boxed text alike, so no string is
            /// drawn unrecorded; base.Draw still runs, so the frame renders as before.
            /// </summary>
            public override void Draw(SpriteBatch batch, Vector2 pos, string tex, Color colour, float scale)
            {
                drawn.Add(tex);
                base.Draw(batch, pos, tex, colour, scale);
            }

            public override void Draw(SpriteBatch batch, Rectangle box, string tex, Color colour, float scale)
            {
                drawn.Add(tex);
                base.Draw(batch, box, tex, colour, scale);
            }
        }

        // Puts a spytext with the same font in place of the owner's text field.
        static List<string> spy(object owner, string name)
        {
            // The spy takes the old object's Font1 and worldMax so it draws the same way; its
            // other fields keep spytext's own starting values.
            text old = driver.get<text>(owner, name);
            spytext spy = new spytext();
            driver.set(spy, "Font1", driver.get<object>(old, "Font1"));
            driver.set(spy, "worldMax", driver.get<object>(old, "worldMax"));
            driver.set(owner, name, spy);
            return spy.drawn;
        }

        // What one frame draws through the spied text.
        static List<string> frame(driver d, List<string> drawn)
        {
            // Clearing first drops strings from earlier frames, so Contains and DoesNotContain
            // speak about this one frame.
            drawn.Clear();
            d.frames(1);
            return drawn;
        }

        [Fact]
        public void high_scores_out_of_trial_show_the_loaded_tables_and_switch_with_left_right()
        {
            // Out of trial mode, the high scores row opens the tables. The finally block puts
            // trial mode back, the state the buy game test below relies on.
            Guide.SimulateTrialMode = false;
            try
            {
                using (driver d = new driver())
                {
                    highscore waves = new highscore(), retro = new highscore();
                    waves.empty();
                    retro.empty();
                    waves.add(500, "wave ace", 3);
                    retro.add(700, "retro ace", 0);
                    // After empty(), each table holds one entry: 500 for waves and 700 for retro.
                    Game1.highscoresave tables = new Game1.highscoresave { highlvl = waves.returnlist(), highret = retro.returnlist() };
                    // The tables are written as XML to the shared file before the menu is reached,
                    // so they are in place when the game loads.
                    Directory.CreateDirectory(Path.GetDirectoryName(d.shared));
                    using (FileStream stream = File.Create(d.shared))
                    {
                        new XmlSerializer(typeof(Game1.highscoresave)).Serialize(stream, tables);
                    }
                    d.tomainmenu();
                    List<string> drawn = spy(d.game, "score");
                    d.press(Keys.Down);
                    d.press(Keys.Enter);
                    Assert.Equal(gamemode.GameMode.menuhigh, d.place);
                    Assert.Contains("WAVES HISCORE", frame(d, drawn));
                    Assert.Contains("wave ace", drawn);
                    Assert.Contains("500", drawn);
                    d.press(Keys.Right);
                    Assert.Contains("RETRO HISCORE", frame(d, drawn));
                    Assert.Contains("retro ace", drawn);
                    // Right swaps to the retro table, and the waves entry is no longer drawn.
                    Assert.DoesNotContain("wave ace", drawn);
                    d.press(Keys.Left);
                    Assert.Contains("WAVES HISCORE", frame(d, drawn));
                    d.press(Keys.Back);
                    d.frames(1);
                    Assert.Equal(gamemode.GameMode.menu, d.place);
                    Assert.Equal(menu.submenu.main, d.menu.substate);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        [Fact]
        public void buy_game_in_trial_with_nobody_signed_in_asks_for_an_xbox_live_account()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                List<string> drawn = spy(d.menu, "menutxt");
                d.press(Keys.Down);
                Assert.Contains("Buy Game", frame(d, drawn));
                // The message is absent before Enter, so the later Contains proves that Enter
                // brought it.
                Assert.DoesNotContain("You need an Xbox Live account", drawn);
                d.press(Keys.Enter);
                // cantbuy is read by name; with nobody signed in, the menu stays where it is and
                // only sets this flag.
                Assert.True(driver.get<bool>(d.menu, "cantbuy"));
                Assert.Equal(gamemode.GameMode.menu, d.place);
                Assert.Contains("You need an Xbox Live account", frame(d, drawn));
                // Leaving the row takes the message away.
                d.press(Keys.Down);
                Assert.DoesNotContain("You need an Xbox Live account", frame(d, drawn));
            }
        }

        [Fact]
        public void how_to_play_pages_open_from_the_grid_and_backspace_returns_to_the_menu_or_the_level_screen()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                d.press(Keys.Down);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.howtoplay, d.place);
                howto help = d.get<howto>("howtoplay");
                // Blocky walks up onto the game logo and Enter opens its three pages.
                for (int i = 0; i < 40 && !help.helpmove; i++)
                {
                    // Up and Enter are pressed together each frame, up to 40 times, until helpmove
                    // turns true.
                    d.press(Keys.Up, Keys.Enter);
                }
                d.until(() => help.select && !help.helpmove, 40, "help page");
                Assert.Equal("The Game", driver.get<string>(help, "names"));
                // The pages run The Game, Waves Mode, Retro Mode: two Downs reach index 2, a third
                // Down stays there, and Up gives index 1.
                d.press(Keys.Down);
                d.press(Keys.Down);
                Assert.Equal("Retro Mode", driver.get<string>(help, "names"));
                // The last page stops Down; Up turns back.
                d.press(Keys.Down);
                Assert.Equal(2, driver.get<int>(help, "currentpage"));
                d.press(Keys.Up);
                Assert.Equal("Waves Mode", driver.get<string>(help, "names"));
                d.press(Keys.Back);
                // The first Backspace closes the pages back to the grid inside howtoplay; the
                // second Backspace leaves howtoplay.
                d.until(() => !help.select && !help.helpmove, 40, "help grid");
                Assert.Equal(gamemode.GameMode.howtoplay, d.place);
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.menu, d.place);
                // From the level screen Backspace opens the help and Backspace returns there.
                d.press(Keys.Up);
                // Up twice moves from the how to play row back to the top row, the row tomainmenu
                // leaves the cursor on before newgame in the other tests.
                d.press(Keys.Up);
                d.newgame();
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.howtoplay, d.place);
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
            }
        }

        [Fact]
        public void options_sounds_hold_left_right_to_set_the_xact_volumes_then_credits_and_back()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                List<string> drawn = spy(d.menu, "menutxt");
                // Up from the top row reaches the exit row, as the exit test shows, so two Ups
                // land on the options row.
                d.press(Keys.Up);
                d.press(Keys.Up);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.options, d.menu.substate);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.sounds, d.menu.substate);
                // Each held frame takes one pixel off the bar; Update hands width / 264 to the
                // XACT category.
                d.press(64, Keys.Left);
                // 64 frames taken off a full 264-pixel bar leave 200, and the sound category gets
                // 200 / 264.
                Assert.Equal(200, d.menu.sound.Width);
                Assert.Equal(200 / 264f, volume(d, "soundscat"));
                d.press(Keys.Down);
                d.press(132, Keys.Left);
                d.press(150, Keys.Right);
                // Down selects the music bar: 264 - 132 = 132, then 150 more would make 282, which
                // stops at 264; the sound bar stays at 200.
                Assert.Equal(264, d.menu.music.Width);
                Assert.Equal(200, d.menu.sound.Width);
                d.press(66, Keys.Left);
                // 66 frames off 264 leave 198, and 198 / 264 = 0.75.
                Assert.Equal(0.75f, volume(d, "musiccat"));
                d.press(Keys.Back);
                Assert.Equal(menu.submenu.options, d.menu.substate);
                d.press(Keys.Down);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.credits, d.menu.substate);
                // Credits text is drawn through the same spied menutxt.
                Assert.Contains("The Copper Kettles", frame(d, drawn));
                d.press(Keys.Back);
                d.press(Keys.Down);
                // Back returns to options, and the row below credits returns to the main menu.
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.main, d.menu.substate);
                Assert.Equal(gamemode.GameMode.menu, d.place);
            }
        }

        static float volume(driver d, string category)
        {
            // AudioCategory keeps its volume in a private array read by name; its first slot holds
            // the value the menu set.
            return driver.get<float[]>(d.get<AudioCategory>(category), "_volume")[0];
        }

        [Fact]
        public void the_exit_row_and_escape_end_the_game()
        {
            using (driver d = new driver())
            {
                int exits = 0;
                // Each exit is counted and cancelled, so the same game can show both ways.
                d.game.Exiting += (sender, args) =>
                {
                    exits++;
                    args.Cancel = true;
                };
                d.tomainmenu();
                d.press(Keys.Escape);
                Assert.Equal(1, exits);
                // Escape ends the game from the main menu at once; moving up to the exit row alone
                // does not.
                d.press(Keys.Up);
                Assert.Equal(1, exits);
                d.press(Keys.Enter);
                Assert.True(d.menu.exit);
                // The check asks only for at least one more exit after the Escape, not for an
                // exact count.
                Assert.True(exits > 1);
            }
        }
    }
}
