/*
 * Runs two fixed portals and any number of player-made ones in a single spritelist, telling them
 * apart by scale: 0.5 for the fixed pair, 0.4 for portals made by add. Each kind has its own
 * update and draw method, which skip the other kind. A visible portal drifts in a small circle,
 * and any visible fireball that touches it is snapped to it and flagged spiraltrue, after which
 * fire.Update moves that ball only through updatemaggame.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace blocky
{
    class portal
    {
        /// <summary>
        /// Holds both portal kinds; the scale each was added with decides which methods handle it.
        /// </summary>
        public spritelist spiral = new spritelist();
        /// <summary>
        /// Fixed spots for the two scale-0.5 portals, used by load and again by reset.
        /// </summary>
        Vector2 pos1 = new Vector2(730, 020);
        Vector2 pos2 = new Vector2(130, 420);

        /// <summary>
        /// Phase counter for the circular drift, shared by both update methods.
        /// </summary>
        int spiraltime;
        Vector2 speed = Vector2.Zero;
        /// <summary>
        /// Counts captures by either kind of portal; reset clears it.
        /// </summary>
        public int spiralkills;

        public void load(ContentManager content)
        {
            spiral.load(content, "spiral", new Rectangle(0, 0, 200, 200), 0.5f);
            spiral.add(pos1, 0.5f, new Rectangle(0, 0, 200, 200), 0, 5);
            spiral.add(pos2, 0.5f, new Rectangle(0, 0, 200, 200), 0, 5);
        }

        public void moveall(Vector2 move)
        {
            foreach (Sprite sprite in spiral.sprites)
            {
                sprite.Position += move;
            }
        }

        /// <summary>
        /// Player-made portals last 500 updates. Each ball one swallows adds 50 to the caller's
        /// score.
        /// </summary>
        public void updateother(int elapsed, fire ball, ref int score, Vector2 camspeed, SoundBank sounds)
        {
            foreach (Sprite sprite in spiral.sprites)
            {
                // Scale 0.4 marks a portal made by add.
                if (sprite.visible == true && sprite.Scale == 0.4f)
                {
                    sprite.Position += camspeed;
                    sprite.spawn++;
                    if (sprite.spawn > 500)
                    {
                        sprite.visible = false;
                        sprite.spawn = 0;
                    }
                    foreach (Fireball fire in ball.mFireballs)
                    {
                        if (fire.visible == true)
                        {
                            ball.coll.xyset(sprite.Position, fire.Position, sprite.Size, fire.Size);
                            ball.coll.outerset(0.7f);
                            // The spiraltrue test means each ball is caught and scored only once,
                            // even while it stays inside the portal.
                            if (ball.coll.xycheck() == true && fire.spiraltrue == false)
                            {
                                sounds.PlayCue("potal suck");
                                fire.spiraltrue = true;
                                score += 50;
                                spiralkills++;
                                ball.enemycount++;
                                fire.Position = sprite.Position + new Vector2(10, 10);
                            }
                        }
                    }
                    sprite.animlr(elapsed, 200, 0, 8, 5);
                    // Steps of length 3 turning by 0.1 radians trace a circle of radius about 3 /
                    // 0.1 = 30, closing after about 63 steps.
                    speed = new Vector2(3 * (float)Math.Cos((float)spiraltime * 0.1f), 3 * (float)Math.Sin((float)spiraltime * 0.1f));
                    sprite.Position -= speed;
                }
            }
            // Here the phase advances once per call, while update advances it once per visible
            // fixed portal.
            spiraltime++;
        }

        /// <summary>
        /// Catches balls the same way as updateother, but adds no score and does not count enemies
        /// on the fire object.
        /// </summary>
        public void update(int elapsed, fire ball, int score, Vector2 camspeed, SoundBank sounds)
        {
            foreach (Sprite sprite in spiral.sprites)
            {
                if (sprite.visible == true && sprite.Scale == 0.5f)
                {
                    sprite.Position += camspeed;
                    foreach (Fireball fire in ball.mFireballs)
                    {
                        if (fire.visible == true)
                        {
                            ball.coll.xyset(sprite.Position, fire.Position, sprite.Size, fire.Size);
                            ball.coll.outerset(0.7f);
                            // The spiraltrue test keeps a ball from being caught twice.
                            if (ball.coll.xycheck() == true && fire.spiraltrue == false)
                            {
                                sounds.PlayCue("potal suck");
                                fire.spiraltrue = true;
                                spiralkills++;
                                fire.Position = sprite.Position + new Vector2(10, 10);
                            }
                        }
                    }
                    sprite.animlr(elapsed, 200, 0, 8, 5);
                    speed = new Vector2(3 * (float)Math.Cos((float)spiraltime * 0.1f), 3 * (float)Math.Sin((float)spiraltime * 0.1f));
                    sprite.Position -= speed;
                    spiraltime++;
                }
            }
        }


        /// <summary>
        /// Draws only the fixed scale-0.5 portals; drawtel draws the player-made ones.
        /// </summary>
        public void draw(SpriteBatch batch)
        {
            foreach (Sprite sprite in spiral.sprites)
            {
                if (sprite.visible == true && sprite.Scale == 0.5f)
                {
                    sprite.Draw(batch);
                }
            }
        }

        public void drawtel(SpriteBatch batch)
        {
            foreach (Sprite sprite in spiral.sprites)
            {
                if (sprite.visible == true && sprite.Scale == 0.4f)
                {
                    sprite.Draw(batch);
                }
            }
        }

        /// <summary>
        /// Hides every portal, player-made ones included, then adds the fixed pair again at their
        /// starting spots.
        /// </summary>
        public void reset()
        {
            spiralkills = 0;
            foreach (Sprite sprite in spiral.sprites)
            {
                sprite.visible = false;
                sprite.spawn = 0;
            }
            spiral.add(pos1, 0.5f, new Rectangle(0, 0, 200, 200), 0, 5);
            spiral.add(pos2, 0.5f, new Rectangle(0, 0, 200, 200), 0, 5);
        }

        /// <summary>
        /// The new portal uses scale 0.4, so only updateother and drawtel handle it.
        /// </summary>
        public void add(Vector2 playerpos)
        {
            spiral.add(playerpos, 0.4f, new Rectangle(0, 0, 200, 200), 0, 5);
        }
    }
}
