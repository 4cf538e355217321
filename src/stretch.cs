/*
 * Animates a rectangle between two sizes over a number of steps, one step per call, with count as
 * the step counter they all share. The set overloads grow from size toward target and the
 * setreduce overloads shrink from size toward target. The overloads that take postarget also slide
 * the corner toward postarget, starting from target's corner when growing and from size's when
 * shrinking. get returns the current rectangle. endtrue is raised only by the set overloads and
 * lowered only by setreduce, and count restarts only in clear or reset, so one of those must run
 * before a new animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace blocky
{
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
            // The per-step change keeps its fraction: growing width 10 to 25 over 4 steps gives
            // 3.75. A time of zero gives an infinite step.
            rectchange = new Vector2((target.Width - size.Width) / (float)time, (target.Height - size.Height) / (float)time);
            count++;
            // Width grows until it reaches target, and only the other branch raises endtrue, so
            // the end is seen on the call after the width arrives. Growing 10 to 25 over 4 steps
            // gives 13, 17, 21 and 25, then raises endtrue on the fifth call; height does not
            // affect it.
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
            rectchange = new Vector2((target.Width - size.Width) / (float)time, (target.Height - size.Height) / (float)time);
            poschange = new Vector2((target.X - postarget.X) / time, (target.Y - postarget.Y) / time);
            count++;
            // Here the end comes from count reaching time rather than from the size, so with time
            // 4 the first three calls interpolate and the fourth snaps to target's size at
            // postarget's corner and raises endtrue.
            if (count < time)
            {
                newrect.Width = (int)(size.Width + rectchange.X * count);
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
            // Same per-step change as the grow case; the rectangle stays anchored at size's
            // top-left corner.
            rectchange = new Vector2((size.Width - target.Width) / (float)time, (size.Height - target.Height) / (float)time);
            count++;
            // Steps 1 to time - 1 shrink by the per-step change and keep endtrue false; from step
            // time on, the size snaps to target. Shrinking width 40 to 10 over 3 steps gives 30,
            // 20, then 10.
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
            rectchange = new Vector2((size.Width - target.Width) / (float)time, (size.Height - target.Height) / (float)time);
            // The corner moves from size's corner toward postarget, while the grow overload moves
            // from target's corner toward it.
            poschange = new Vector2((postarget.X - size.X) / time, (postarget.Y - size.Y) / time);
            count++;
            if (count < time)
            {
                newrect.Width = (int)(size.Width - rectchange.X * count);
                newrect.X = (int)(size.X + poschange.X * count);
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
        /// <summary>
        /// Unlike clear, this keeps rectchange; neither one changes endtrue or poschange.
        /// </summary>
        public void reset()
        {
            count = 0;
            newrect = new Rectangle(0, 0, 0, 0);
        }
    }
}
