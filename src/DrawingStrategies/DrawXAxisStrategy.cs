/*
 * Base for X-axis drawers: StatsDrawer calls DrawXAxis with its pen, plot edges, part count,
 * padding and tick length, and subclasses label the parts through the shared Draw helper.
 */
using System.Drawing;

namespace OccupationMonitorLib.DrawingStrategies
{
    abstract class DrawXAxisStrategy
    {
        internal abstract void DrawXAxis(Graphics g, Pen pen, float width, float height, int parts, int statsPadding, float partLength);

        protected void Draw(Graphics g, string text, float x, float y)
        {
            using (Font font = new Font("Times New Roman", 9))
            {
                PointF point = new PointF();
                point.X = x;
                point.Y = y;
                g.DrawString(
                   text,
                   font,
                   Brushes.Black,
                   point);
            }
        }
    }
}
