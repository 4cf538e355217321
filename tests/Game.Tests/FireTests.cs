/*
 * Drives the fire enemy's Update directly, with the arguments the level controller would pass,
 * then reads the player's score and the bonus labels. One test scores two hammer kills in a row.
 * The other shifts the arena and lets a portal swallow a ball.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace blocky.tests
{
    public class FireTests
    {
        // One enemy update as levelcontroller.updatelevels makes it for the normal balls of wave 1.
        static void update(driver d, int elapsed, Vector2 offset)
        {
            // Every collaborator is taken from the game's own fields by name, so the call sees the
            // same player, labels and random source the running game uses; only elapsed and offset
            // change between calls.
            d.get<fire>("ball").Update(new GameTime(), elapsed, d.get<bPlayer>("player"), d.get<SoundBank>("soundbank"), 0, d.get<gamemode>("place"), d.get<pointtxt>("bonus"), d.get<powerbar>("powerbar"), d.get<explode>("splode"), 1, d.get<System.Random>("randgen"), d.get<gamemode>("nextplace"), PlayerIndex.One, d.get<vibrationcontroller>("vibrates"), offset, Vector2.Zero, new Vector2(800, 600), d.get<levelcontroller>("levelcontrol").wavename);
        }

        [Fact]
        public void hammer_kills_in_a_row_score_twelve_more_each_and_the_labels_show_the_points()
        {
            using (driver d = new driver())
            {
                fire ball = d.get<fire>("ball");
                bPlayer player = d.get<bPlayer>("player");
                // The first tick spawns two balls past wave 0.
                update(d, 1, Vector2.Zero);
                List<Fireball> balls = ball.mFireballs.Where(f => f.visible).ToList();
                Assert.Equal(2, balls.Count);
                // A hammer swing with both balls on the player kills them one after the other.
                player.mCurrentState = bPlayer.State.hammer;
                player.hamhit = true;
                balls.ForEach(f => f.Position = player.Position);
                int before = player.totalscore;
                // The swing is flagged as landing, so both balls touching the player are killed in
                // this one update.
                update(d, 2, Vector2.Zero);
                Assert.All(balls, f => Assert.False(f.visible));
                // The first kill scores 12 and the next 24, 12 more each, giving 36 in all.
                Assert.Equal(12 + 24, player.totalscore - before);
                // The bonus object's private points list is read by name; its visible entries are
                // the labels on screen, and they must appear in kill order.
                IEnumerable<string> labels = driver.get<List<text>>(d.get<pointtxt>("bonus"), "points").Where(t => t.visible).Select(t => t.output);
                Assert.Equal(new[] { "12", "24" }, labels);
            }
        }

        [Fact]
        public void with_the_arena_shifted_balls_spawn_at_its_far_corner_and_a_player_portal_swallows_one_for_50()
        {
            using (driver d = new driver())
            {
                fire ball = d.get<fire>("ball");
                bPlayer player = d.get<bPlayer>("player");
                Vector2 offset = new Vector2(80, -30);
                player.Position = offset + new Vector2(100, 100);
                update(d, 1, offset);
                // Balls spawn at the arena's far corner moved by the offset: (800, 600) + (80,
                // -30) = (880, 570).
                Assert.Equal(new Vector2(800, 600) + offset, ball.Position);
                List<Fireball> balls = ball.mFireballs.Where(f => f.visible).ToList();
                // Hiding the second ball leaves only the first for the portal, so the 50 below
                // comes from a single ball.
                balls[1].visible = false;
                portal spiral = d.levels.spiral;
                spiral.add(balls[0].Position);
                int before = player.totalscore;
                // The score is passed by ref, so the portal adds its 50 straight into the player's
                // total.
                spiral.updateother(1, ball, ref player.totalscore, Vector2.Zero, d.get<SoundBank>("soundbank"));
                Assert.True(balls[0].spiraltrue);
                Assert.Equal(50, player.totalscore - before);
            }
        }
    }
}
