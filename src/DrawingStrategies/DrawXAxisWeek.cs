/*
 * Draws a horizontal axis with one tick per part, labeling parts with Czech weekday names starting
 * from Monday.
 */
using System.Drawing;
using System.Globalization;

namespace OccupationMonitorLib.DrawingStrategies
{
    class DrawXAxisWeek : DrawXAxisStrategy
    {
        internal override void DrawXAxis(Graphics g, Pen pen, float width, float height, int parts, int statsPadding, float partLength)
        {
            g.DrawLine(pen, statsPadding, height - pen.Width, width, height - pen.Width);
            float length = (width - statsPadding) / parts;

            for (int i = 0; i < parts + 1; i++)
            {
                g.DrawLine(pen, i * length + statsPadding, height - pen.Width, i * length + statsPadding, height - partLength - pen.Width);

                CultureInfo cultureInfo = new CultureInfo("cs-CZ");
                DateTimeFormatInfo dateTimeFormatInfo = cultureInfo.DateTimeFormat;
                //Den v týdnu (od Pondělí)
                if (i < parts)
                {
                    // DayNames begins with Sunday, so (i + 1) % 7 puts Monday at part 0 and Sunday
                    // at part 6; the culture is rebuilt on every pass of the loop.
                    Draw(g, dateTimeFormatInfo.DayNames[(i + 1) % 7], i * length + statsPadding, height - pen.Width);
                }
            }
        }
    }
}
