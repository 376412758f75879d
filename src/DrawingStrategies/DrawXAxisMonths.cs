/*
 * Draws a horizontal axis with one tick per part, each part labeled with a Czech month name from
 * the cs-CZ culture.
 */
using System.Drawing;
using System.Globalization;

namespace OccupationMonitorLib.DrawingStrategies
{
    class DrawXAxisMonths : DrawXAxisStrategy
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
                if (i < parts)
                {
                    // MonthNames starts at January; i % 12 wraps past twelve parts, so part 12 is
                    // labeled January again, left-aligned at its tick.
                    Draw(g, dateTimeFormatInfo.MonthNames[i % 12], i * length + statsPadding, height - pen.Width);
                }
            }
        }
    }
}
