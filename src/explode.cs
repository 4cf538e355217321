/*
 * Keeps a reusable pool of explosion sprites that all load the explosion asset. add shows the
 * first hidden sprite at a position or, if none is free, creates a new one, so load must have run
 * first to store the content manager. update shifts visible explosions by the camera speed,
 * animates them, and hides each one when its animation ends, making it free again; draw and amount
 * look only at visible ones.
 */
using System.Collections.Generic;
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
    class explode
    {
        private const string assetname = "explosion";
        private ContentManager mcontent;

        private List<Sprite> xplode = new List<Sprite>();

        public void load(ContentManager content)
        {
            mcontent = content;
            // Applies only to sprites already in the pool; sprites made later by add use scale 0.5
            // and keep it when reused.
            foreach (Sprite kill in xplode)
            {
                kill.LoadContent(content, assetname);
                kill.Scale = 0.6f;
                
               
            }
        }

        public void update(GameTime time, int elapsed, Vector2 camspeed)
        {
            move(camspeed);
            foreach (Sprite kill in xplode)
            {
                if (kill.visible)
                {
                   kill.anim(elapsed, 100, 0, 5, 5);
                   // An explosion ends when anim has it on frame 3 with aniinc at -1; resetting
                   // aniinc and frame here lets the next add start cleanly.
                   if (kill.frame == 3 && kill.aniinc == -1)
                   {
                       kill.aniinc = 1;
                       kill.frame = 0;
                       kill.visible = false;
                   }
                }
            }
        }

        public int amount()
        {
            int count = 0;
            foreach (Sprite kill in xplode)
            {
                if (kill.visible)
                {
                    count++;
                }

            }

            return count;
        }

        public void add(Vector2 pos)
        {
            bool toadd = true;
            foreach (Sprite splod in xplode)
            {
               
                if (toadd)
                {
                    if (!splod.visible)
                    {
                        toadd = false;
                        // A reused sprite keeps its scale and source; only its position and
                        // animation state are reset.
                        splod.Position = pos;
                        splod.aniinc = 1;
                        splod.frame = 0;
                        splod.visible = true;
                        break;
                    }
                }
            }
            if (toadd)
            {
                //add
                Sprite newspr = new Sprite();
                newspr.LoadContent(mcontent, assetname);
                // One 100-pixel-wide frame, the same frame size that update passes to anim.
                newspr.Source = new Rectangle(0, 0, 100, newspr.Source.Height);
                newspr.Scale = 0.5f;
                
                newspr.visible = true;
                newspr.Position = pos;
                xplode.Add(newspr);
            }
        }

        /// <summary>
        /// Hides every explosion but keeps them all in the pool for add to reuse.
        /// </summary>
        public void reset()
        {
            foreach (Sprite kill in xplode)
            {
                kill.visible = false;
            }
        }

        public void move(Vector2 mov)
        {
            foreach (Sprite kill in xplode)
            {
                if (kill.visible)
                {
                    kill.Position += mov;
                    
                }
            }
        }
        public void draw(SpriteBatch batch)
        {
            foreach (Sprite kill in xplode)
            {
                if (kill.visible)
                {
                    kill.Draw(batch);

                }
            }
        }
    }
}
