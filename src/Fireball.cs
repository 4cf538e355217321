/*
 * A fireball is a sprite that, once fired, moves by its speed and direction each frame, is carried
 * along by the camera shift, and bounces off the edges of the world rectangle by reversing the
 * matching speed component. Fire places it and makes it visible, after which Update moves it and
 * Draw shows it only while it is visible. A separate path, updatemaggame, winds it inward on a
 * shrinking spiral until its scale reaches zero, then hides it and restores the spiral fields and
 * a scale of 0.5 for the next use. LoadContent also loads the tail and chain objects it carries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System;

namespace blocky
{
    class Fireball : Sprite
    {
        Vector2 mStartPosition;
        public Vector2 mSpeed;
        public Vector2 mDirection;
        public int power = 0;
        public int spawntime = 0;
        public int framemax;
        public Vector2 magspeed = Vector2.Zero;
        public bool magreset = false;

        public string soundef = "swallow";
        public int framesize = 50;
        float speed = 0.1f;
        float radius = 10.0f;
        private int spiraltime = 0;
        public bool spiraltrue = false;
        Vector2 spiralpos = Vector2.Zero;
        public sincurve sincurves = new sincurve();
        public tail snaketail = new tail();
        public chainball chain = new chainball();
        public bool chaintrue = false;

        public bool Lastspiral = false;
        /// <summary>
        /// Loads the strip texture, then narrows Source to one frame of width aframesize at the
        /// left edge. Scale is set before Source, so the Size that the Source setter computes
        /// already uses the new scale.
        /// </summary>
        public void LoadContent(ContentManager theContentManager, string asset, float scale, int aframemax, int aframesize)
        {
            LoadContent(theContentManager, asset);
            Scale = scale;
            framemax = aframemax;
            framesize = aframesize;
            Source = new Rectangle(0, 0, framesize, Source.Height);
            snaketail.load(theContentManager);
            chain.load(theContentManager);
        }
        public void Update(GameTime theGameTime, int elapsed, SoundBank sounds, Vector2 offset, Vector2 camspeed, Vector2 worldsize)
        {
            if (visible)
            {
                Position += camspeed;
                // Each edge check clamps the sprite back inside the world, shifted by offset, and
                // reverses that axis of mSpeed so the next move heads back in. Right and bottom
                // subtract Size so the whole sprite stays inside: with world width 800, offset 0
                // and a 50-pixel-wide sprite, X is held at 750 or less.
                if (Position.X > worldsize.X - Size.Width + offset.X)
                {
                    mSpeed.X = -mSpeed.X;
                    Position.X = worldsize.X - Size.Width + offset.X;
                }
                if (Position.X < 0 + offset.X)
                {
                    mSpeed.X = -mSpeed.X;
                    Position.X = 0 + offset.X;
                }
                if (Position.Y > worldsize.Y - Size.Height + offset.Y)
                {
                    mSpeed.Y = -mSpeed.Y;
                    Position.Y = worldsize.Y - Size.Height + offset.Y;
                }
                if (Position.Y < 0 + offset.Y)
                {
                    mSpeed.Y = -mSpeed.Y;
                    Position.Y = 0 + offset.Y;
                }
                // Movement runs after the clamp, so the new position can lie outside the bounds
                // until the next call pulls it back.
                base.Update(theGameTime, mSpeed, mDirection);
            }

        }
        public void updatemaggame(int elapsed, Vector2 camspeed)
        {
            // The spiral advances only on elapsed values divisible by 4, but the camera shift is
            // applied on every call while the scale is above zero.
            if (spiraltrue)
            {
                if (Scale > 0)
                {
                    if (elapsed % 4 == 0)
                    {

                        // Each step adds a point on a circle of the current radius to Position, so
                        // the offsets trace a turning path; with radius 10, speed 0.1 and
                        // spiraltime 0 the first step adds (10, 0). Raising speed and lowering
                        // radius tighten the turn, and losing 0.01 of scale per step ends the
                        // spiral after about 50 steps from a scale of 0.5.
                        spiralpos = new Vector2(radius * (float)Math.Cos(spiraltime * speed), radius * (float)Math.Sin(spiraltime * speed));
                        Position += spiralpos;
                        spiraltime++;
                        if (radius > 1)
                        {
                            radius -= 0.01f;
                        }
                        speed += 0.01f;
                        Scale -= 0.01f;
                    }
                    Position += camspeed;
                }
                else
                {
                    // Restoring the starting radius, speed and count, plus a scale of 0.5, lets
                    // the same fireball spiral again from the same state once it is shown again.
                    radius = 10.0f;
                    visible = false;
                    spiraltrue = false;
                    Lastspiral = false;
                    spiraltime = 0;
                    Scale = 0.5f;
                    speed = 0.1f;
                }
            }
        }
        public override void Draw(SpriteBatch theSpriteBatch)
        {
            if (visible)
            {
                base.Draw(theSpriteBatch);

            }
        }
        /// <summary>
        /// Records the start point, speed and direction and shows the sprite; Update and Draw skip
        /// a hidden fireball, so this is what brings one back into play.
        /// </summary>
        public void Fire(Vector2 theStartPosition, Vector2 theSpeed, Vector2 theDirection)
        {
            Position = theStartPosition;
            mStartPosition = theStartPosition;
            mSpeed = theSpeed;
            mDirection = theDirection;

            visible = true;
        }
    }
}
