using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class SaveTests
    {
        // Line numbers in the progress file, in Game1.DoSaveGame's order: name, wave, wavecount,
        // exp, exptotal, expnext, expup, Level, moneky, blocks, currenthat, teleportitem,
        // speedred, sheilditem, hammeritem, teleportcost, speedredcost, hatcost, hammercost,
        // speedlev, hamlev, pmaglev, lucklev, Score, maxworld, world, lives.
        internal const int wave = 1, level = 7, moneky = 8, blocks = 9, hat = 10, speedred = 12, sheild = 13, speedlev = 19;

        internal static string progress(driver d)
        {
            return Path.Combine(d.saveroot, "blocky", "Anonymous Blocker");
        }

        internal static string shared(driver d)
        {
            return Path.Combine(d.saveroot, "blocky", "shareddata.sav");
        }

        // Writes the progress file of a player at world 1 wave 1 with nothing earned, changed at
        // the given (line, value) pairs; the game reads it after PRESS START.
        internal static void writesave(driver d, params int[] changes)
        {
            string[] lines = { "Anonymous Blocker", "1", "1", "0", "0", "50", "12", "0", "0", "0", "0", "0", "0", "0", "0", "5", "10", "3", "25", "0", "0", "0", "0", "0", "1", "1", "3" };
            for (int i = 0; i < changes.Length; i += 2)
            {
                lines[changes[i]] = changes[i + 1].ToString();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(progress(d)));
            File.WriteAllLines(progress(d), lines);
        }

        [Fact]
        public void a_played_wave_is_saved_from_the_level_screen_and_a_new_game_loads_it()
        {
            Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
            using (driver d = new driver())
            {
                d.tomainmenu();
                ShopTests.tolevelscreen(d);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.game, d.place);
                d.press(Keys.F1);
                d.until(() => d.place == gamemode.GameMode.endlevelstats, 60, "end-of-wave stats");
                for (int i = 0; i < 200 && d.place != gamemode.GameMode.levelscreen; i++)
                {
                    d.press(Keys.Enter);
                }
                Assert.Equal(2, d.get<levelcontroller>("levelcontrol").wave);
                // Level screen > Menu saves on the way to the main menu.
                d.press(Keys.Right);
                d.press(Keys.Right);
                d.press(Keys.Enter);
                d.until(() => d.place == gamemode.GameMode.menu, 5, "menu after saving");
                Assert.Equal("2", File.ReadAllLines(progress(d))[wave]);
                using (FileStream stream = File.OpenRead(shared(d)))
                {
                    Game1.highscoresave tables = (Game1.highscoresave)new XmlSerializer(typeof(Game1.highscoresave)).Deserialize(stream);
                    Assert.Equal(10, tables.highlvl.Length);
                    Assert.Equal(10, tables.highret.Length);
                }
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(progress(d))))
                {
                    saved[Path.GetFileName(file)] = File.ReadAllBytes(file);
                }
            }
            using (driver d = new driver())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(progress(d)));
                foreach (KeyValuePair<string, byte[]> file in saved)
                {
                    File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(progress(d)), file.Key), file.Value);
                }
                Assert.Equal(1, d.get<levelcontroller>("levelcontrol").wave);
                d.tomainmenu();
                Assert.Equal(2, d.get<levelcontroller>("levelcontrol").wave);
                Assert.Equal(2, d.get<levelcontroller>("levelcontrol").wavecount);
            }
        }

        [Fact]
        public void every_saved_value_loads_back_the_same_and_delete_save_clears_files_and_progress()
        {
            using (driver d = new driver())
            {
                string[] lines = { "Anonymous Blocker", "5", "5", "20", "400", "250", "16", "4", "33", "2", "1", "3", "4", "5", "6", "7", "8", "9", "27", "1", "2", "3", "5", "0", "3", "2", "2" };
                Directory.CreateDirectory(Path.GetDirectoryName(progress(d)));
                File.WriteAllLines(progress(d), lines);
                d.tomainmenu();
                // Play > Continue reaches the level screen of the loaded run; Menu saves it again.
                d.press(Keys.Enter);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                d.press(Keys.Left);
                d.press(Keys.Enter);
                d.until(() => d.place == gamemode.GameMode.menu, 5, "menu after saving");
                Assert.Equal(lines, File.ReadAllLines(progress(d)));
                // Options > Delete Save: No keeps everything, Yes removes both files and resets
                // the progress to a new player's.
                d.press(Keys.Up);
                d.press(Keys.Up);
                d.press(Keys.Enter);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.delete, d.menu.substate);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.options, d.menu.substate);
                Assert.True(File.Exists(progress(d)));
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.frames(1);
                Assert.Equal(menu.submenu.pregame, d.menu.substate);
                Assert.False(File.Exists(progress(d)));
                Assert.False(File.Exists(shared(d)));
                stats shop = d.get<stats>("statshop");
                levelcontroller levels = d.get<levelcontroller>("levelcontrol");
                Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1 }, new[] { shop.blockylevel, shop.moneky, shop.blocks, shop.sheilditem, shop.speedlev, levels.maxworld, levels.wave });
                // PRESS START again finds nothing to load.
                d.press(2, Keys.Enter);
                d.until(() => d.menu.substate == menu.submenu.main, 10, "main menu");
                Assert.Equal(0, shop.moneky);
                Assert.Equal(1, levels.wave);
            }
        }
    }
}
