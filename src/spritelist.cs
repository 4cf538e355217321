/*
 * Holds a growing pool of sprites that share one asset, reusing hidden sprites instead of
 * discarding them. load records the content manager and asset name and applies them to sprites
 * already present, so it has to run before add, which builds new sprites from them. update, anim,
 * animlr and draw act only on visible sprites, and clear hides all of them for reuse.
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
    class spritelist
    {
        private ContentManager mcontent;
        public List<Sprite> sprites = new List<Sprite>();

        private string assetname = "";


        public void load(ContentManager content, string asset, Rectangle source, float scale )
        {
            mcontent = content;
            assetname = asset;
            foreach (Sprite ani in sprites)
            {
                ani.LoadContent(content, assetname);
                ani.Source = source;
                ani.Scale = scale;
                
            }
        }

        public void load(ContentManager content, string asset, float ascale )
        {
            mcontent = content;
            assetname = asset;
            foreach (Sprite ani in sprites)
            {
                ani.LoadContent(content, assetname);
                ani.Scale = ascale;
            }
        }

        /// <summary>
        /// Moves the visible sprites with one shared speed and direction through Sprite.Update.
        /// </summary>
        public void update(GameTime time, Vector2 speed, Vector2 direction)
        {
           
            foreach (Sprite ani in sprites)
            {
                if (ani.visible)
                {
                    ani.Update(time, speed, direction);
                }
            }
        }

        /// <summary>
        /// Reuses the first hidden sprite if there is one, resetting its position, frame, source
        /// and animspeed but not its scale, which stays as it was when the sprite was first made;
        /// only when every sprite is visible does it append a new sprite with the given scale.
        /// </summary>
        public void add(Vector2 pos, float scale, Rectangle source, int frame, int speed)
        {
            bool toadd = true;
            foreach (Sprite ani in sprites)
            {
                if (toadd)
                {
                    if (!ani.visible)
                    {
                        toadd = false;
                        ani.Position = pos;
                        ani.frame = frame;
                        ani.visible = true;
                        ani.Source = source;
                        ani.animspeed = speed;
                        break;
                    }
                }
            }
            if (toadd)
            {
                Sprite newspr = new Sprite();
                newspr.LoadContent(mcontent, assetname);
                newspr.Source = source;
                newspr.Scale = scale;
                newspr.frame = frame;
                newspr.visible = true;
                newspr.Position = pos;
                newspr.animspeed = speed;

                sprites.Add(newspr);
            }
        }

        /// <summary>
        /// Always appends a new sprite, even when hidden ones are free, and sets no scale, frame or
        /// animspeed on it.
        /// </summary>
        public void add(Vector2 pos, Rectangle source)
        {
            
            Sprite newspr = new Sprite();
            newspr.LoadContent(mcontent, assetname);
            newspr.visible = true;
            newspr.Source = source;
            newspr.Position = pos;
            sprites.Add(newspr);
        }

        public void draw(SpriteBatch batch)
        {
            foreach (Sprite ani in sprites)
            {
                if (ani.visible)
                {
                    ani.Draw(batch);
                }
            }
        }

        /// <summary>
        /// The sprites stay in the list, so later add calls reuse them.
        /// </summary>
        public void clear()
        {
            foreach (Sprite ani in sprites)
            {
                ani.visible = false;
            }
        }


        /// <summary>
        /// Every visible sprite gets the same frame range and speed.
        /// </summary>
        public void anim(int elapsed, int framesize, int framemin, int framemax, int speed)
        {
            foreach (Sprite ani in sprites)
            {
                if (ani.visible)
                {
                    ani.anim(elapsed, framesize, framemin, framemax, speed);
                }
            }
        }

        /// <summary>
        /// Unlike anim, each sprite uses its own animspeed, as set by add.
        /// </summary>
        public void animlr(int elapsed, int framesize, int framemin, int framemax)
        {
            foreach (Sprite ani in sprites)
            {
                if (ani.visible)
                {
                    ani.animlr(elapsed, framesize, framemin, framemax, ani.animspeed);
                }
            }
        }
    }
}
