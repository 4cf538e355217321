using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class ShopTests
    {
        // Level screen > Shop, then Enter on the hub entry reached with the given keys.
        static stats open(driver d, stats.shopselect page, params Keys[] moves)
        {
            stats shop = d.get<stats>("statshop");
            if (d.place == gamemode.GameMode.levelscreen)
            {
                d.press(Keys.Right);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.shop, d.place);
            }
            foreach (Keys key in moves)
            {
                d.press(key);
            }
            d.press(Keys.Enter);
            d.until(() => shop.currentshop == page, 60, page + " page");
            return shop;
        }

        // Backspace closes the page; the hub takes keys again once its panels are still.
        static void close(driver d, stats shop)
        {
            d.press(Keys.Back);
            d.until(() => shop.currentshop == stats.shopselect.normal && shop.menucontrols.stretchstop(), 60, "shop hub");
        }

        [Fact]
        public void a_stat_block_an_item_and_a_hat_are_bought_and_backspace_saves_back_to_the_level_screen()
        {
            using (driver d = new driver())
            {
                d.writesave(driver.level, 3, driver.moneky, 4, driver.blocks, 1);
                d.tomainmenu();
                d.newgame();
                stats shop = open(d, stats.shopselect.stats);
                d.press(Keys.Enter);
                Assert.Equal(1, shop.speedlev);
                Assert.Equal(0, shop.blocks);
                close(d, shop);
                // The panel has shrunk back to its own size by the time the hub takes keys.
                Rectangle size = driver.get<Sprite>(shop.menucontrols, "substat").Size;
                Assert.Equal(new[] { size.Width, size.Height }, new[] { shop.menucontrols.stretchstats.get().Width, shop.menucontrols.stretchstats.get().Height });
                open(d, stats.shopselect.market, Keys.Right);
                d.press(Keys.Enter);
                Assert.Equal(1, shop.sheilditem);
                Assert.Equal(1, shop.moneky);
                close(d, shop);
                open(d, stats.shopselect.misc, Keys.Down);
                d.press(Keys.Right);
                d.press(Keys.Enter);
                Assert.Equal(1, shop.hatchoice);
                Assert.Equal(hatsmisc.hattype.builder, d.get<hatsmisc>("boughthats").currenthat);
                close(d, shop);
                d.press(Keys.Back);
                d.until(() => d.place == gamemode.GameMode.levelscreen, 5, "level screen after saving");
                string[] lines = File.ReadAllLines(d.progress);
                Assert.Equal(new[] { "1", "0", "1", "1" }, new[] { lines[driver.speedlev], lines[driver.blocks], lines[driver.sheild], lines[driver.hat] });
            }
        }

        [Fact]
        public void a_panel_stretch_smaller_than_its_steps_still_reaches_its_target_and_ends()
        {
            stretch grow = new stretch();
            Rectangle target = new Rectangle(0, 0, 13, 50);
            for (int i = 0; i < 20 && !grow.endtrue; i++)
            {
                grow.set(new Rectangle(0, 0, 10, 40), target, 10);
            }
            Assert.True(grow.endtrue);
            Assert.Equal(target, grow.get());
        }

        [Fact]
        public void purchases_are_refused_at_the_stat_cap_without_blocks_or_money_and_for_locked_hats_and_raise_the_price()
        {
            using (driver d = new driver())
            {
                d.writesave(driver.level, 2, driver.moneky, 13, driver.blocks, 1, driver.speedlev, 10);
                d.tomainmenu();
                d.newgame();
                // STATS: speed is at its cap of 10, so the block goes to the hammer row, and
                // with no blocks left the next press spends nothing.
                stats shop = open(d, stats.shopselect.stats);
                d.press(Keys.Enter);
                Assert.Equal(10, shop.speedlev);
                Assert.Equal(1, shop.blocks);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.press(Keys.Enter);
                Assert.Equal(1, shop.hamlev);
                Assert.Equal(0, shop.blocks);
                close(d, shop);
                // ITEMS: the cursor is still on row 1, speed down at 10 moneky. A buy takes the
                // price and raises it by one; 3 moneky left does not buy another.
                open(d, stats.shopselect.market, Keys.Right);
                d.press(Keys.Enter);
                d.press(Keys.Enter);
                Assert.Equal(new[] { 1, 11, 3 }, new[] { shop.speedred, shop.speedredcost, shop.moneky });
                d.press(Keys.Up);
                Assert.Equal(3, shop.currentcost);
                d.press(Keys.Enter);
                Assert.Equal(new[] { 1, 4, 0 }, new[] { shop.sheilditem, shop.hatcost, shop.moneky });
                close(d, shop);
                // MISC: the first hat needs level 3, so at level 2 it cannot be chosen.
                open(d, stats.shopselect.misc, Keys.Down);
                d.press(Keys.Right);
                d.press(Keys.Enter);
                Assert.Equal(0, shop.hatchoice);
                Assert.Equal(hatsmisc.hattype.none, d.get<hatsmisc>("boughthats").currenthat);
                close(d, shop);
                // The BACK entry returns to the level screen.
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
            }
        }

        [Fact]
        public void exp_buys_levels_that_grant_blocks_up_to_level_40_and_unlock_hats()
        {
            stats shop = new stats();
            shop.resetall();
            // 720 points at expup 12 give 60 exp: level 1 costs 50, 10 carry over, and the next
            // level costs 39 more. A wave's result counts once.
            shop.statsupdatetrue = true;
            shop.statsupdate(720, 7);
            shop.statsupdate(720, 7);
            Assert.Equal(new[] { 1, 10, 1, 13, 89, 7 }, new[] { shop.blockylevel, shop.exp, shop.blocks, shop.expup, shop.explevelup, shop.moneky });
            Assert.False(shop.newhat);
            // Enough for two levels at once: level 3 brings the first hat.
            shop.statsupdatetrue = true;
            shop.statsupdate(13 * (89 + 128 - 10), 0);
            Assert.Equal(3, shop.blockylevel);
            Assert.Equal(3, shop.blocks);
            Assert.True(shop.newhat);
            Assert.Equal(1, driver.get<int>(shop, "unlockedhat"));
            // Past level 40 a level gives no block.
            shop.blockylevel = 40;
            shop.exp = shop.explevelup;
            shop.statsupdate(0, 0);
            Assert.Equal(41, shop.blockylevel);
            Assert.Equal(3, shop.blocks);
        }
    }
}
