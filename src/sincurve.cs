/*
 * Produces a sine wave one step at a time for a caller to follow. nextpos advances a phase counter
 * and sets the Y of the current point to scale times its sine, keeping the previous point so the
 * two can be compared; X stays zero. reset returns the phase to 0, and upordown reports the sign
 * of the current Y.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;


namespace blocky
{
    class sincurve
    {
        Vector2 pos = Vector2.Zero;
        Vector2 prepos = Vector2.Zero;
        public float animcount = 1;
        public void nextpos(float speed, float scale)
        {
            // Wraps the counter at 2π, one period of Math.Sin, so the wave runs on smoothly.
            if (animcount > (2 * Math.PI))
            {
                animcount -=(float)(2* Math.PI);
            }
            if (animcount < 0)
            {
                animcount +=(float)(2 * Math.PI);
            }
            prepos = pos;
            pos.Y = (float)(scale * Math.Sin(animcount));
            // The phase step is 1 / speed radians, so a larger speed gives a slower wave: speed 10
            // takes about 63 calls per cycle. A speed of zero makes the step infinite.
            animcount += 1.0f / speed;
        }
        public Vector2 currentvect()
        {
            return pos;
        }
        public Vector2 lastvect()
        {
            return prepos;
        }
        public void reset()
        {
            animcount = 0;
            pos = Vector2.Zero;
            prepos = Vector2.Zero;
        }
        /// <summary>
        /// Zero counts as up, so the wave at phase 0 reads as up.
        /// </summary>
        public string upordown()
        {
            if (pos.Y < 0)
            {
                return "down";
            }
            else
                return "up";
        }
    }
}
