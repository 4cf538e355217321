/*
 * Writes a 27-line progress file, loads it with Continue, saves it again from the level screen,
 * and checks the file comes back line for line. It then walks Options > Delete Save, first
 * refusing and then accepting. Finally it checks that both save files are gone and that the
 * progress has reset, also after the start screen loads again.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class SaveTests
    {
        [Fact]
        public void every_saved_value_loads_back_the_same_and_delete_save_clears_files_and_progress()
        {
            using (driver d = new driver())
            {
                string[] lines = { "Anonymous Blocker", "5", "5", "20", "400", "250", "16", "4", "33", "2", "1", "3", "4", "5", "6", "7", "8", "9", "27", "1", "2", "3", "5", "0", "3", "2", "2" };
                Directory.CreateDirectory(Path.GetDirectoryName(d.progress));
                // The folder is created first because File.WriteAllLines needs it to exist.
                File.WriteAllLines(d.progress, lines);
                d.tomainmenu();
                // Play > Continue reaches the level screen of the loaded run; Menu saves it again.
                d.playcontinue();
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                d.press(Keys.Left);
                d.press(Keys.Enter);
                d.until(() => d.place == gamemode.GameMode.menu, 5, "menu after saving");
                // Line-for-line equality means each value read in is written out unchanged and in
                // the same order.
                Assert.Equal(lines, File.ReadAllLines(d.progress));
                // Options > Delete Save: No keeps everything, Yes removes both files and resets
                // the progress to a new player's.
                d.press(Keys.Up);
                d.press(Keys.Up);
                d.press(Keys.Enter);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.delete, d.menu.substate);
                // The first row of the delete prompt keeps the files and goes back to options.
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.options, d.menu.substate);
                Assert.True(File.Exists(d.progress));
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.frames(1);
                Assert.Equal(menu.submenu.pregame, d.menu.substate);
                Assert.False(File.Exists(d.progress));
                Assert.False(File.Exists(d.shared));
                stats shop = d.get<stats>("statshop");
                levelcontroller levels = d.get<levelcontroller>("levelcontrol");
                // This is a new player's progress: every shop value is 0, and the highest world
                // and the wave are back at 1.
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
