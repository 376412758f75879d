/*
 * Draws a horizontal axis with one tick per part and hour labels.
 */
using System.Drawing;

namespace OccupationMonitorLib.DrawingStrategies
{
    class DrawXAxisHours : DrawXAxisStrategy
    {
        internal override void DrawXAxis(Graphics g, Pen pen, float width, float height, int parts, int statsPadding, float partLength)
        {
            g.DrawLine(pen, statsPadding, height - pen.Width, width, height - pen.Width);
            float length = (width - statsPadding) / parts;

            for (int i = 0; i < parts + 1; i++)
            {
                g.DrawLine(pen, i * length + statsPadding, height - pen.Width, i * length + statsPadding, height - partLength - pen.Width);

                if (i < parts && i % 2 == 0)
                {
                    // Every second part gets a label "00:00", "02:00" and so on from its index,
                    // starting half a part left of its tick; 24 parts give twelve labels.
                    Draw(g, i.ToString("00") + ":00", i * length + statsPadding - length / 2, height - pen.Width);
                }
            }
        }
    }
}
