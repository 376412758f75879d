/*
 * Draws a bar chart of percentage values into a new bitmap: a white image with a light-blue plot
 * area inset by the padding, an X axis drawn by the injected strategy, a Y axis with ten gridlines
 * labeled 100% down to 10%, one green bar per value and a note naming the date range. The pen
 * field is created in DrawStatistics and shared by every helper while that using block runs.
 */
using System;
using System.Linq;
using System.Drawing;
using OccupationMonitorLib.DrawingStrategies;

namespace OccupationMonitorLib.Drawers
{
    class StatsDrawer
    {
        private Pen pen;
        private int statsPadding;
        private DrawXAxisStrategy xStrat;
        private float partLength;
        private float coef;
        private int penSize;

        public StatsDrawer(DrawXAxisStrategy strategy, int padding, int part, float cf, int penS)
        {
            this.statsPadding = padding;
            this.xStrat = strategy;
            this.partLength = part;
            this.coef = cf;
            this.penSize = penS;
        }

        /// <summary>
        /// Each value is a percentage of the plot height; intervals.Length sets both the bar count
        /// and the strategy's part count. The caller owns the returned bitmap.
        /// </summary>
        internal Image DrawStatistics(float[] intervals, int width, int height, DateTime from, DateTime to)
        {
            Bitmap image = new Bitmap(width, height);
            using (pen = new Pen(Color.Black, penSize))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.FillRectangle(Brushes.White, 0, 0, width, height);
                    g.FillRectangle(
                        Brushes.LightBlue,
                        statsPadding,
                        statsPadding,
                        width - statsPadding - statsPadding,
                        height - statsPadding - statsPadding);

                    xStrat.DrawXAxis(g, pen, image.Width - statsPadding, image.Height - statsPadding + pen.Width, intervals.Length, statsPadding, partLength);
                    DrawYAxis(g, image.Width - statsPadding + pen.Width, image.Height - statsPadding + pen.Width, intervals.Length);
                    DrawStats(g, image.Width - 2 * statsPadding, image.Height - 2 * statsPadding, intervals);
                    DrawInterval(g, width, from, to);
                }
            }

            return image;
        }
        private void DrawInterval(Graphics g, int width, DateTime dateFrom, DateTime dateTo)
        {
            string text = "Statistika vychází z dat získaných v intervalu " + dateFrom.ToString("dd.MM.yyyy")
                + " - " + dateTo.ToString("dd.MM.yyyy") + ". Statistika může obsahovat zkreslení.";
            int widthText = width;

            using (Font font = new Font("Times New Roman", 9))
            {
                SizeF textSize = g.MeasureString(text, font, widthText);
                PointF point = new PointF();
                // Right-aligned against the padding, 10 pixels from the top.
                point.X = width - textSize.Width - statsPadding;
                point.Y = 10;

                g.DrawString(
                   text,
                   font,
                   Brushes.LightSlateGray,
                   point);
            }
        }

        private void DrawYAxis(Graphics g, float width, float height, int xCount)
        {
            g.DrawLine(pen, statsPadding, height - pen.Width, statsPadding, statsPadding);
            // Gridline spacing is a tenth of height minus padding, e.g. height 420 with padding 20
            // gives 40.
            float partLength = (height - statsPadding) / 10;

            for (int i = 0; i < 10; i++)
            {
                // The shared pen is turned gray for a gridline and back to black, because the axes
                // and bar outlines drawn afterwards use the same pen.
                pen.Color = Color.LightSlateGray;
                g.DrawLine(pen, statsPadding, i * partLength + statsPadding, width - pen.Width, i * partLength + statsPadding );
                pen.Color = Color.Black;

                // Labels run from 100% at the top to 10% at i = 9; they start 30 pixels left of
                // the axis, so a padding under 30 pushes them partly off the image.
                Draw(g, (100 - i * 10).ToString() + "%", statsPadding - 30, i * partLength + statsPadding);
            }
        }

        private void DrawStats(Graphics g, float widht, float height, float[] intervs)
        {
            // With no values the loop is skipped and no bar is drawn.
            float partWidth = widht / intervs.Length;
            for (int i = 0; i < intervs.Length; i++)
            {
                DrawStatsPart(g, i, partWidth, height, intervs[i]);
            }

        }

        private void DrawStatsPart(Graphics g, float xPos, float partWidht, float maxHeight, float value)
        {

            // A bar spans from (i + coef) to (i + 1 − coef) part widths, rounded: partWidth 40,
            // coef 0.1 and i = 2 give 84 to 116, 32 wide; a coef of 0.5 or more leaves no positive
            // width.
            float x = Convert.ToInt32(xPos * partWidht + coef * partWidht);
            float width = Convert.ToInt32(xPos * partWidht + (1 - coef) * partWidht);
            // Bar top: maxHeight 300, value 50 and padding 20 give 300 − 150 + 20 = 170, so the
            // bar height is 300 − 170 + 20 = 150.
            float height = Convert.ToInt32(maxHeight - maxHeight * (value * 0.01) + statsPadding);

            float statWidth = width - x;
            float statHeight = maxHeight - height + statsPadding;

            g.FillRectangle(Brushes.Green, x + statsPadding, height, statWidth, statHeight);
            g.DrawRectangle(pen, x + statsPadding, height, statWidth, statHeight);
        }

        private void Draw(Graphics g, string text, float x, float y)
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
