using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace blocky
{
    /// <summary>
    /// Drives a rectangle from one size to another over a fixed number of calls; each set/setreduce
    /// call advances one step and get returns the current rectangle.
    /// </summary>
    class stretch
    {
        int count = 0;
        Rectangle newrect = new Rectangle(0, 0, 0, 0);
        Vector2 rectchange = Vector2.Zero;
        Vector2 poschange = Vector2.Zero;
        public bool endtrue = false;
        public Rectangle get()
        {
            return newrect;
        }
        /// <summary>
        /// Unlike reset, this also zeroes the per-step change, but neither clears endtrue.
        /// </summary>
        public void clear()
        {
            count = 0;
            newrect = new Rectangle(0, 0, 0, 0);
            rectchange = Vector2.Zero;
        }
        public void set(Rectangle size, Rectangle target, int time)
        {
            newrect.X = target.X;
            newrect.Y = target.Y;
            // Integer division of ints before the Vector2 is built, so the per-step change is
            // truncated: growing width 10 to 25 over 4 steps gives 3, not 3.75. A time of zero
            // throws.
            rectchange = new Vector2((target.Width - size.Width) / time, (target.Height - size.Height) / time);
            count++;
            // Compares against the width from the previous call, so the final step can overshoot
            // target before clamping on the next call; endtrue is raised only by the width branch
            // here.
            if (newrect.Width < target.Width)
            {
                newrect.Width = (int)(size.Width + rectchange.X * count);
            }
            else
            {
                endtrue = true;
                newrect.Width = target.Width;
            }
            if (newrect.Height < target.Height)
            {
                newrect.Height = (int)(size.Height + rectchange.Y * count);
            }
            else
            {
                newrect.Height = target.Height;
            }
        }
        public void set(Rectangle size, Rectangle target, int time, Vector2 postarget)
        {
            rectchange = new Vector2((target.Width - size.Width) / time, (target.Height - size.Height) / time);
            poschange = new Vector2((target.X - postarget.X) / time, (target.Y - postarget.Y) / time);
            count++;
            // Width uses count + 1 while height uses count, so width runs one step ahead of
            // height.
            if (count < time)
            {
                newrect.Width = (int)(size.Width + rectchange.X * (count + 1));
                newrect.X = (int)(target.X - poschange.X * count);
            }
            else
            {
                endtrue = true;
                newrect.Width = target.Width;
                newrect.X = (int)postarget.X;
            }
            if (count < time)
            {
                newrect.Height = (int)(size.Height + rectchange.Y * count);
                newrect.Y = (int)(target.Y - poschange.Y * count);
            }
            else
            {
                endtrue = true;
                newrect.Height = target.Height;
                newrect.Y = (int)postarget.Y;
            }

        }
        public void setreduce(Rectangle size, Rectangle target, int time)
        {
            newrect.X = size.X;
            newrect.Y = size.Y;
            // Same truncating integer division as the grow case; the rectangle stays anchored at
            // size's top-left corner.
            rectchange = new Vector2((size.Width - target.Width) / time, (size.Height - target.Height) / time);
            count++;
            // Once count reaches time both sides snap to target; endtrue is only cleared here,
            // never set.
            if (count < time)
            {
                endtrue = false;
                newrect.Width = (int)(size.Width - rectchange.X * count);
            }
            else
            {
                newrect.Width = target.Width;
            }
            if (count < time)
            {
                endtrue = false;
                newrect.Height = (int)(size.Height - rectchange.Y * count);
            }
            else
            {
                newrect.Height = target.Height;
            }
        }
        public void setreduce(Rectangle size, Rectangle target, int time, Vector2 postarget)
        {
            rectchange = new Vector2((size.Width - target.Width) / time, (size.Height - target.Height) / time);
            // X divides by time + 1 while Y divides by time, so the two axes move at different
            // rates.
            poschange = new Vector2((postarget.X - size.X) / (time + 1), (postarget.Y - size.Y) / time);
            count++;
            if (count < time)
            {
                newrect.Width = (int)(size.Width - rectchange.X * count);
                newrect.X = (int)(size.X + poschange.X * (count + 1));
                endtrue = false;
            }
            else
            {
                newrect.Width = target.Width;
                newrect.X = (int)postarget.X;
            }
            if (count < time)
            {
                newrect.Y = (int)(size.Y + poschange.Y * count);
                newrect.Height = (int)(size.Height - rectchange.Y * count);
            }
            else
            {
                newrect.Height = target.Height;
                newrect.Y = (int)postarget.Y;
            }
        }
        public void reset()
        {
            count = 0;
            newrect = new Rectangle(0, 0, 0, 0);
        }
    }
}
