/*
 * Keeps a pool of floating score and message texts. add relaunches a hidden entry or loads a new
 * one at a given spot, update scrolls visible entries with camspeed and hides each after 50
 * updates, and draw renders those still visible. LoadContent must run first, because new entries
 * load through the manager and world size it stores.
 */
#region Using Statements
using System;
using System.Collections.Generic;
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
    class pointtxt
    {
        /// <summary>
        /// Hidden entries stay in the list for reuse, so it grows only to the most messages shown
        /// at once.
        /// </summary>
        List<text> points = new List<text>();
        ContentManager mContentManager;
        Vector2 worldMax;

        public void LoadContent(ContentManager theContentManager, Vector2 worldmax)
        {
            worldMax = worldmax;
            mContentManager = theContentManager;
            foreach (text point in points)
            {
                point.LoadContent(theContentManager, worldmax);
            }
        }

        public void update(Vector2 camspeed)
        {
            move(camspeed);
            foreach (text point in points)
            {
                if (point.visible == true)
                {
                    // count moves by inc only while strictly between 0 and 5; otherwise inc
                    // changes sign.
                    if (point.count < 5 && point.count > 0)
                    {
                        point.count += point.inc;
                    }
                    else
                    {
                        point.inc = -point.inc;
                    }
                    point.spawntime++;
                    // Each message lasts 50 updates from the time it was added or reused.
                    if (point.spawntime >= 50)
                    {
                        point.visible = false;
                        point.spawntime = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The first hidden entry is reused in place; only when every entry is showing is a new one
        /// loaded and appended.
        /// </summary>
        public void add(bPlayer player, Vector2 pos, string tex)
        {
            Boolean working = true;
            foreach (text point in points)
            {
                if (working && point.visible == false)
                {
                    working = false;
                    point.FontPos = pos;
                    point.output = tex;
                    point.visible = true;
                    break;
                }
            }
            if (working == true)
            {
                text point = new text();
                point.LoadContent(mContentManager, worldMax);
                point.FontPos = pos;
                point.output = tex;
                point.visible = true;
                points.Add(point);
            }
        }

        /// <summary>
        /// Hides every message but keeps them all for reuse.
        /// </summary>
        public void reset()
        {
            foreach (text point in points)
            {
                point.visible = false;
            }
        }

        /// <summary>
        /// Only visible entries move; hidden ones get a fresh position when add reuses them.
        /// </summary>
        public void move(Vector2 mov)
        {
            foreach (text point in points)
            {
                if (point.visible == true)
                {
                    point.FontPos = point.FontPos + mov;
                }
            }
        }

        public void draw(SpriteBatch theSpriteBatch)
        {
            foreach (text point in points)
            {
                if (point.visible == true)
                {
                    point.Draw(theSpriteBatch, point.FontPos, point.output, point.currentcolor);
                }
            }
        }
    }
}
