/*
 * A textured sprite drawn at a position with a source rectangle, tint, rotation, origin and scale.
 * Size holds the scaled width and height of Source and is kept in step by the Source and Scale
 * setters, so code that reads Size for bounds or centring sees the frame currently drawn.
 * LoadContent must run before Draw, since it supplies the texture and a Source covering the whole
 * texture. The anim methods step Source along a horizontal strip of frames, and the animflash pair
 * toggle the tint between a colour and transparent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace blocky
{
    // this class is the most basic drawable object
    class Sprite
    {
        public const int MAX_DISTANCE = 500;

        public Vector2 Position = new Vector2(0,0);
        private Rectangle mSource;
        public Texture2D mSpriteTexture;
        public string AssetName;
        public Color change = Color.White;
        public Rectangle Size;
        public int spawn = 0;
        public int aniinc = 1;
        public Vector2 origin = Vector2.Zero;
        public float rot = 0.0f;
        public int frame = 0;
        public bool visible = true;
        private float mScale = 1.0f;
        public int animspeed = 0;
        public Rectangle Source
        {
            get { return mSource; }
            set 
            { 
                mSource = value;
                // The cast truncates, so a 50-pixel source at scale 0.25 gives a Size of 12, not
                // 12.5.
                Size = new Rectangle(0, 0, (int)(mSource.Width * Scale), (int)(mSource.Height * Scale));
            }
        }
        public float Scale
        {
            get { return mScale; }
            set 
            { 
                mScale = value; 
                Size = new Rectangle(0, 0, (int)(Source.Width * Scale), (int)(Source.Height * Scale)); 
            }
        }
        
        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {	
		    mSpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
		    AssetName = theAssetName;
		    Source = new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height);
            Size = new Rectangle(0, 0, (int)(mSpriteTexture.Width * Scale), (int)(mSpriteTexture.Height * Scale));
	    }
	    public virtual void Update(GameTime theGameTime, Vector2 theSpeed, Vector2 theDirection)
	    {
		    // Displacement is direction times speed, component by component, times the seconds
		    // since the last frame, so movement does not depend on frame rate; direction (1, 0)
		    // with speed (200, 0) moves 200 pixels per second.
		    Position += theDirection * theSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
	    }
        public virtual void Draw(SpriteBatch theSpriteBatch)
        {
                theSpriteBatch.Draw(mSpriteTexture, Position, Source, change, rot, origin, Scale, SpriteEffects.None, 0.0f);
        }
        /// <summary>
        /// Ping-pong animation: frame climbs to framemax - 1 and then walks back to 0, with aniinc
        /// flipping at each end. Source is taken from frame before the step, so with framemax 4 the
        /// frames shown run 0, 1, 2, 3, 2, 1, 0, 1 and so on. framemin is a pixel offset added to
        /// the strip's x, not a frame index, and a speed of zero throws because elapsed % 0 divides
        /// by zero.
        /// </summary>
        public void anim(int elapsed, int framesize, int framemin, int framemax, int speed)
        {
            if (elapsed % speed == 0)
            {
                Source = new Rectangle(frame * framesize + framemin, 0, framesize, Source.Height);
                frame += aniinc;
                if (frame >= framemax - 1)
                {
                    aniinc = -aniinc;
                    frame = framemax - 1;
                }
                if (frame <= 0)
                {
                    aniinc = -aniinc;
                    frame = 0;
                }
            }
        }
        /// <summary>
        /// Looping animation with the same timing: frame runs from 0 to framemax - 1 and wraps to
        /// 0, so framemax 3 shows 0, 1, 2, 0 and so on.
        /// </summary>
        public void animlr(int elapsed, int framesize, int framemin, int framemax, int speed)
        {
            if (elapsed % speed == 0)
            {
                Source = new Rectangle(frame * framesize + framemin, 0, framesize, Source.Height);
                frame++;
                if (frame > framemax - 1)
                {
                    frame = 0;
                }
            }
        }
        /// <summary>
        /// Reads the frame counter rather than an argument: even frames give red and odd frames
        /// transparent.
        /// </summary>
        public void animflash()
        {
            if (frame % 2 == 0 || frame == 0)
                change = Color.Red;
            else
                change = Color.Transparent;

        }
        /// <summary>
        /// The same blink driven by the passed count, with white in place of red.
        /// </summary>
        public void animflash(int spawned)
        {
            if (spawned % 2 == 0 || spawned == 0)
                change = Color.White;
            else
                change = Color.Transparent;

        }
        public Vector2 centresprite(Vector2 centreon)
        {
            // Returns the top-left corner that puts the sprite's centre on the given point, using
            // integer halves of Size, so a width of 25 moves the corner left by 12. centrescreen
            // centres on the point (800, 600).
            return new Vector2(centreon.X - Size.Width / 2, centreon.Y - Size.Height / 2);
        }
        public Vector2 centrescreen()
        {
            return centresprite(new Vector2(800, 600));
        }

    }
}
