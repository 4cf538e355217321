/*
 * Tests overlap between two sprites treated as circles: xyset takes their top-left positions and
 * source rectangles, finds both centres, the centre gap dif and its length, and a reach max from
 * their half widths, then xycheck compares the two. direction and diff report which way the second
 * centre lies from the first. outerset scales max and must follow xyset, which overwrites it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input.Touch;

namespace blocky
{
    class collision
    {
        private Vector2 dif = new Vector2(0f, 0f);
        private Vector2 p1a = new Vector2(0, 0);
        private Vector2 p2a = new Vector2(0, 0);

        public Vector2 dir = new Vector2(0, 0);

        public float max = 75;
        public float dist;


        public void xyset(Vector2 p1, Vector2 p2, Rectangle p1source, Rectangle p2source)
        {

            //center, with correct rectangle sizes
            p1a = p1 + new Vector2(p1source.Width / 2, p1source.Height / 2);
            p2a = p2 + new Vector2(p2source.Width / 2, p2source.Height / 2);
            // Only widths count, so a tall, narrow rectangle tests as if it were round; the second
            // radius and the distance are both shrunk by 0.98. Example: two 100-wide sprites give
            // max 50 + 49 = 99, and centres 100 apart give dist 98, which counts as a hit. Width /
            // 2 is integer division, so a width of 45 gives 22.
            max = (p1source.Width / 2) + ((p2source.Width / 2) * 0.98f);
          
           
            dif.X = p2a.X - p1a.X;
            dif.Y = p2a.Y - p1a.Y;
            dist = (float) Math.Sqrt((dif.X * dif.X) + (dif.Y * dif.Y));
            dist = dist * 0.98f;

        }

        public void outerset(float am)
        {
            max = max * am;
        }
        public Vector2 diff ()
        {
            return dif;
        }

        /// <summary>
        /// Returns the sign of each axis of dif, -1, 0 or 1, pointing from the first centre toward
        /// the second.
        /// </summary>
        public Vector2 direction()
        {

            if (dif.X < 0)
            {
                dir.X = -1;
            }
            else if (dif.X == 0)
            {
                dir.X = 0;
            }
            else if (dif.X > 0)
            {
                dir.X = 1;
            }

            if (dif.Y < 0)
            {
                dir.Y = -1;
            }
            else if (dif.Y == 0)
            {
                dir.Y = 0;
            }
            else if (dif.Y > 0)
            {
                dir.Y = 1;
            }

            return dir;
        }

        public bool xycheck()
        {
            if (dist <= max)
            {

                return true;
            }
            return false;
        }

       
    }
}
