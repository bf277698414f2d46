using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Drawing;

namespace Engineer.Tools
{
    /// <summary>
    /// Third time is a charm.. repeated many useful tools in one class
    /// They are basically the infamous applications of the 
    /// Global-variables-and-functions-everywhere approach, but cool.
    /// </summary>
    public static class ToolBox
    {
        /// <summary>
        /// Create an instance of T, if the given value is null.
        /// Otherwise, it returns the given value.
        /// </summary>
        /// <typeparam name="T">Generic type T</typeparam>
        /// <param name="value">Reference to the variable which might get instantiated</param>
        /// <returns>Reference to [the created instance of T], or [the given]</returns>
        public static T GetOrCreate<T>(ref T value) where T : new()
        {
            // Any exception from T's constructor is swallowed. The result can then still be null,
            // so callers must allow for that.
            try
            {
                if (object.ReferenceEquals(null, value))
                {
                    value = new T();
                }
            }
            catch (Exception) { } //It tends to trap somewhere in the constructor of T.
            return value;
        }

        /// <summary>
        /// Determine the center for displaying a child form at the center of it's parent
        /// (or any other rectangle)
        /// </summary>
        /// <param name="parent_bounds">The bounds of the parent into which the child should be centered</param>
        /// <param name="child_size">The size of the element which is to be centered</param>
        /// <returns>The location where the top left of the child is to be placed in order to properly center.</returns>
        public static Point DetermineCenter(Rectangle parent_bounds, Size child_size)
        {
            // Halves are taken in double and the sum is truncated toward zero. Example: parent
            // (100, 50, 400, 300) and child 200x100 give (200, 150). A parent width of 401 gives
            // 200.5, which truncates to 200.
            int x = (int)(parent_bounds.Left + (parent_bounds.Width / 2.0d) - (child_size.Width / 2.0d));
            int y = (int)(parent_bounds.Top + (parent_bounds.Height / 2.0d) - (child_size.Height / 2.0d));
            return new Point(x, y);
        }

        /// <summary>
        /// Checks whether the given point is within the given bounds.
        /// Bounds are specified as position + size
        /// </summary>
        /// <param name="bounds">The bounds rectangle to check</param>
        /// <param name="location">The location to check</param>
        /// <returns>True if the given location is within the bounds, false otherwise</returns>
        public static bool PositionWithinBounds(Rectangle bounds, Point location)
        {
            // All four edges count as inside, Right and Bottom included. Example: bounds (0, 0,
            // 10, 10) and point (10, 10) give true, where Rectangle.Contains gives false.
            if (location.X < bounds.X) { return false; }
            if (location.X > bounds.Right) { return false; }
            if (location.Y < bounds.Y) { return false; }
            if (location.Y > bounds.Bottom) { return false; }
            return true;
        }

        /// <summary>
        /// Return all the data members of the given instance
        /// of type constraint T.
        /// </summary>
        /// <typeparam name="T">Return type: specific type instances in the given object</typeparam>
        /// <param name="target">The object to examine</param>
        /// <returns>A collection of type T containing the instances found</returns>
        public static Collection<T> GetBaseDataMembers<T>(object target) where T : class
        {
            Collection<T> buffer = new Collection<T>();
            // Static and private fields of the runtime type are included. Private fields declared
            // in base classes are not returned by GetFields. Null fields and fields whose read
            // throws are skipped.
            FieldInfo[] members = target.GetType().
                GetFields(
                BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                );
            foreach (FieldInfo fi in members)
            {
                try
                {
                    object value = fi.GetValue(target);
                    T value_t = value as T;

                    if (null != value_t)
                    {
                        buffer.Add(value_t);
                    }
                }
                catch (Exception) { } //Oh well.. if it did not work it's shame.
            }
            return buffer;
        }

        /// <summary>
        /// Renders the given string from the given point to the right of it, so the whole text
        /// is aligned right.
        /// </summary>
        /// <param name="text">The string of text to paint. It should not contain linebreaks.</param>
        /// <param name="g">The graphics context to paint it in</param>
        /// <param name="p">Point on which to align it to the right</param>
        /// <param name="f">The font to paint in</param>
        /// <param name="textcolor">The color of the font</param>
        public static void RenderTextFromRight(string text, Graphics g, Point p, Font f, Color textcolor)
        {
            // The text's right edge lands on p.X. A text wider than p.X starts at a negative X and
            // is clipped.
            SizeF textSize = g.MeasureString(text, f);
            using (SolidBrush brush = new SolidBrush(textcolor))
            {
                g.DrawString(text,
                             f,
                             brush,
                             new PointF(p.X - textSize.Width, p.Y));
            }
        }
    }
}
