/*
 * Wraps one SpriteFont for drawing and centring strings. Every draw call and every measurement
 * multiplies the caller's scale by balancescale, so positions computed with stringsize or the
 * centring helpers match what is drawn. LoadContent must run first, since it loads the font and
 * records worldMax, the area that centrestringX and centrestringY centre within. The Draw
 * overloads also store the last position and string in FontPos and output.
 */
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
    class text
    {
        public Vector2 FontPos = new Vector2(50, 10);
        public string output = "Hello World";

        public Color currentcolor = new Color(new Vector3(255, 255, 255));
        public Vector3 newcolor = new Vector3(255, 255, 255);
        public int inc = 1;

        private SpriteFont Font1;

        /// <summary>
        /// Global shrink factor on the font: a caller scale of 2 draws at 2 * 0.25 = 0.5 of the
        /// font's native size.
        /// </summary>
        public float balancescale = 0.25f;



        public bool visible = false;

        public int spawntime = 0;
        public int count = 0;

        private Vector2 worldMax = Vector2.Zero;

        public void LoadContent(ContentManager theContentManager, Vector2 worldmax)
        {
            worldMax = worldmax;
            // Load a font
            Font1 = theContentManager.Load<SpriteFont>("Courier New");
        }

        public virtual void Update(GameTime theGameTime, Vector2 theSpeed, Vector2 theDirection)
        {

        }

        /// <summary>
        /// Returns the drawn size; for example a string the font measures as 200 wide comes out 200
        /// * 2 * 0.25 = 100 wide at scale 2.
        /// </summary>
        public Vector2 stringsize(string texx, float scale)
        {
            return (Font1.MeasureString(texx) * scale * balancescale);
        }

        /// <summary>
        /// Left x that centres the string across worldMax; with worldMax.X at 960, the 100-wide
        /// string above starts at 480 - 50 = 430.
        /// </summary>
        public float centrestringX(string texx, float scale)
        {
            return (worldMax.X / 2) - (stringsize(texx, scale).X / 2);
        }
        public float centrestringY(string texx, float scale)
        {
            return (worldMax.Y / 2) - (stringsize(texx, scale).Y / 2);
        }

        public Vector2 centrestring(string texx , float scale)
        {
            return new Vector2(centrestringX(texx, scale), centrestringY(texx, scale));
        }

        /// <summary>
        /// Centres the string inside objectspec instead of the world; Width / 2 and Height / 2 are
        /// integer divisions, so odd sizes shift the centre half a pixel left or up.
        /// </summary>
        public Vector2 centrestring(string texx, float scale, Rectangle objectspec)
        {
            return new Vector2((objectspec.X + (objectspec.Width / 2)) - (stringsize(texx, scale).X) / 2 , (objectspec.Y + (objectspec.Height / 2)) - (stringsize(texx, scale).Y) / 2);

        }
        
        /// <summary>
        /// Plain draw in AntiqueWhite at the font's base size times balancescale.
        /// </summary>
        public virtual void Draw(SpriteBatch theSpriteBatch, Vector2 pos,string tex)
        {
            FontPos = pos;
            output = tex;
            theSpriteBatch.DrawString(Font1, output, FontPos, Color.AntiqueWhite, 0.0f,
                new Vector2(0, 0), 1.0f * balancescale, SpriteEffects.None, 0.0f);
        }

        public virtual void Draw(SpriteBatch theSpriteBatch, Vector2 pos, string tex, Color colour)
        {
            FontPos = pos;
            output = tex;
            theSpriteBatch.DrawString(Font1, output, FontPos, colour, 0.0f,
                new Vector2(0, 0), 1.0f * balancescale, SpriteEffects.None, 0.0f);
        }

        public virtual void Draw(SpriteBatch theSpriteBatch, Vector2 pos, string tex, Color colour,float scale)
        {
            FontPos = pos;
            output = tex;
            theSpriteBatch.DrawString(Font1, output, FontPos, colour, 0.0f,
                new Vector2(0, 0), scale * balancescale, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Places the text centred in sourcey through centrestring, taking no position from the
        /// caller.
        /// </summary>
        public virtual void Draw(SpriteBatch theSpriteBatch, Rectangle sourcey, string tex, Color colour, float scale)
        {
            FontPos = centrestring(tex, scale,sourcey) ;
            output = tex;
            theSpriteBatch.DrawString(Font1, output, FontPos, colour, 0.0f,
                new Vector2(0, 0), scale * balancescale, SpriteEffects.None, 0.0f);
        }

        public virtual void Draw(SpriteBatch theSpriteBatch, Vector2 pos, string tex, Color colour, float scale, Vector2 origin)
        {
            FontPos = pos;
            output = tex;
            theSpriteBatch.DrawString(Font1, output, FontPos, colour, 0.0f,
                origin, scale * balancescale, SpriteEffects.None, 0.0f);
        }
    }
}
