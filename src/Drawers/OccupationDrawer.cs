/*
 * Renders a locality map to a bitmap: a black frame, each study room's outline, every workstation
 * as a square colored by status, labels, a four-row legend below the map and a timestamp in the
 * bottom-right corner. DrawOccupation opens one Graphics and one Pen, and DrawChildren walks the
 * room tree recursively, adding parent offsets to child positions. The pen field is shared state:
 * DrawChildren, DrawPc and the legend use it, so they work only while DrawOccupation's using block
 * holds it open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OccupationMonitorLib.MiniLanmelio;

namespace OccupationMonitorLib.Drawers
{
    class OccupationDrawer
    {
        /// <summary>
        /// Assigned and disposed by DrawOccupation's using statement; between calls it holds a
        /// disposed Pen.
        /// </summary>
        private Pen pen;
        private int borderLength;
        private int pcLength;
        private int penSize;
        private int legendHeight;
        public OccupationDrawer(int border, int pc, int pen, int legend)
        {
            this.borderLength = border;
            this.pcLength = pc;
            this.penSize = pen;
            this.legendHeight = legend;

        }
        /// <summary>
        /// ws is keyed by a workstation's Data value as long. The bitmap adds legendHeight below
        /// the map, e.g. an 800×600 locality with legend 120 yields 800×720; the caller owns the
        /// returned image.
        /// </summary>
        internal Image DrawOccupation(MapLocality ml, Dictionary<long, WorkstationStatus> ws)
        {
            //Pro kazdej lokalitu si vytvorit obrazek
            Bitmap image = new Bitmap((int)ml.Width, (int)ml.Height + legendHeight);

            using (Graphics g = Graphics.FromImage(image))
            {

                using (pen = new Pen(Color.Black, penSize))
                {
                    g.Clear(Color.White);
                    //Ram okolo lokality
                    g.DrawRectangle(pen, 0, 0, image.Width - pen.Width, image.Height - pen.Width);
                    //Pokoje (/mistnosti)
                    for (int i = 0; i < ml.Studyrooms.Length; i++)
                    {
                        // A study room's X/Y are used as given; its children's positions are
                        // relative to it and get the room offset added in DrawChildren.
                        MapObject room = ml.Studyrooms[i].RootMapObject;
                        g.DrawRectangle(pen, (int)(room.X), (int)(room.Y), (int)(room.Width) - pen.Width, (int)(room.Height) - pen.Width);
                        // Offsets start at 0 because DrawChildren itself adds this room's X and Y.
                        DrawChildren(ws, room, g, 0, 0);
                    }
                    // The legend starts at ml.Height, inside the extra strip the bitmap reserved
                    // below the map.
                    DrawLegend(g, (int)ml.Height);
                    DrawTime(g, image.Width, image.Height);
                    // Returning here disposes the pen and Graphics but not the bitmap.
                    return image;
                }
            }
        }

        private void DrawTime(Graphics g, int width, int height)
        {
            string time = "Obsazenost v čase: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

            using (Font font = new Font("Times New Roman", 9))
            {
                // MeasureString with width as the layout limit lets long text wrap; X set to width
                // minus text width right-aligns it, and Y sits 20 pixels above the bottom edge.
                SizeF textSize = g.MeasureString(time, font, width);
                PointF point = new PointF();
                point.X = width - textSize.Width;
                point.Y = height - 20;

                g.DrawString(
                   time,
                   font,
                   Brushes.LightSlateGray,
                   point);
            }
        }

        /// <summary>
        /// Rows are borderLength apart starting 10 pixels below the map. Each caption's Y centers
        /// on the inner square, lifted 2 pixels: with borderLength 20 and pcLength 10, row one's
        /// caption sits at mlHeight + 10 + 5 − 2 = mlHeight + 13.
        /// </summary>
        private void DrawLegend(Graphics g, int mlHeight)
        {
            using (Font font = new Font("Times New Roman", 9))
            {
                PointF point = new PointF();

                DrawPc(g, Color.Green, 10, mlHeight + 10);
                point.X = 10 + borderLength;
                point.Y = mlHeight + 10 + (borderLength - pcLength) / 2 - 2;
                g.DrawString("PC Volný", font, Brushes.Black, point);

                DrawPc(g, Color.Red, 10, mlHeight + 10 + borderLength);
                point.X = 10 + borderLength;
                point.Y = mlHeight + 10 + borderLength + (borderLength - pcLength) / 2 - 2;
                g.DrawString("PC Obsazený", font, Brushes.Black, point);

                DrawPc(g, Color.Blue, 10, mlHeight + 10 + 2 * borderLength);
                point.X = 10 + borderLength;
                point.Y = mlHeight + 10 + 2 * borderLength + (borderLength - pcLength) / 2 - 2;
                g.DrawString("PC Vypnutý", font, Brushes.Black, point);

                // Black matches a workstation whose Data id is not a key in ws, which DrawChildren
                // leaves black.
                DrawPc(g, Color.Black, 10, mlHeight + 10 + 3 * borderLength);
                point.X = 10 + borderLength;
                point.Y = mlHeight + 10 + 3 * borderLength + (borderLength - pcLength) / 2 - 2;
                g.DrawString("Stav PC nedostupný", font, Brushes.Black, point);

            }

        }

        /// <summary>
        /// Rekurze pro vykresleni vsech objektu v prostoru
        /// </summary>
        /// <param name="ws">Data managera (PC a jejich obsazenost)</param>
        /// <param name="room"> Objekt ze kteryho vykreslujeme</param>
        /// <param name="g">Grafika kam vykreslujeme</param>
        /// <param name="moveX">O jak daleko je místnost dál od Lokality X</param>
        /// <param name="moveY">O jak daleko je místnost dál od Lokality Y</param>
        private void DrawChildren(
            Dictionary<long, WorkstationStatus> ws,
            MapObject room,
            Graphics g,
            int moveX,
            int moveY)
        {
            for (int i = 0; i < room.Children.Length; i++)
            {
                // Null children and children whose Data is null are skipped entirely, whatever
                // their type.
                if (room.Children[i] != null && room.Children[i].Data != null)
                {
                    //Pokud jsou to PC
                    if (room.Children[i].ObjectType == MapObjectType.Workstation)
                    {
                        Color color = Color.Black;
                        // Data is unboxed to long, so it must hold a boxed long; any other boxed
                        // type throws InvalidCastException here.
                        if (ws.ContainsKey((long)room.Children[i].Data))
                        {
                            color = GetColor(ws[(long)room.Children[i].Data].StatusValue);
                        }

                        // Absolute position is child X + room X + offset; e.g. a room at X 100
                        // passed moveX 50 with a child at X 20 gives 170.
                        DrawPc(g, color, (int)(room.Children[i].X) + (int)(room.X) + moveX, (int)(room.Children[i].Y) + (int)(room.Y) + moveY);
                    }

                    //Pokud jsou to mistnosti
                    else if (room.Children[i].ObjectType == MapObjectType.Studyroom)
                    {
                        // A nested room is placed like PCs and labels: its own X/Y plus the
                        // room position plus the caller's offset.
                        g.DrawRectangle(pen, (int)(room.Children[i].X) + (int)(room.X) + moveX, (int)(room.Children[i].Y) + (int)(room.Y) + moveY, (int)(room.Children[i].Width) - pen.Width, (int)(room.Children[i].Height) - pen.Width);
                        // The offset passed down adds up every ancestor's X/Y.
                        DrawChildren(ws, room.Children[i], g, (int)(room.X) + moveX, (int)(room.Y) + moveY);
                    }
                    //Pokud jsou to texty
                    else if (room.Children[i].ObjectType == MapObjectType.Label)
                    {
                        using (Font font = new Font("Times New Roman", 12))
                        {
                            PointF point = new PointF();
                            // Label text is placed with the same offset sum as PCs and written
                            // from Data's ToString.
                            point.X = Convert.ToSingle(room.Children[i].X) + Convert.ToSingle(room.X) + moveX;
                            point.Y = Convert.ToSingle(room.Children[i].Y) + Convert.ToSingle(room.Y) + moveY;
                            string text = room.Children[i].Data.ToString();

                            g.DrawString(
                               text,
                               font,
                               Brushes.Black,
                               point);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Jednotlivé PC
        /// </summary>
        /// <param name="g">Grafika kam vykreslujeme</param>
        /// <param name="color">Barva podle stavu</param>
        /// <param name="x">Pozice PC X</param>
        /// <param name="y">Pozice PC Y</param>
        private void DrawPc(Graphics g, Color color, int x, int y)
        {
            // White fill first hides whatever lies under the whole cell; then a pcLength square is
            // centered with margin (borderLength − pcLength)/2, e.g. 20 and 10 give 5 pixels, and
            // is outlined with the shared pen.
            g.FillRectangle(Brushes.White, x, y, borderLength, borderLength);
            int border = (borderLength - pcLength) / 2;

            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, x + border, y + border, pcLength, pcLength);
            }
            g.DrawRectangle(pen, x + border, y + border, pcLength, pcLength);
        }

        private Color GetColor(WorkstationStatusEnum status)
        {
            if (status == WorkstationStatusEnum.Free)
            {
                return Color.Green;
            }
            else if (status == WorkstationStatusEnum.Occupied)
            {
                return Color.Red;
            }
            else if (status == WorkstationStatusEnum.Off)
            {
                return Color.Blue;
            }

            // Any status value other than Free, Occupied or Off is drawn light gray.
            return Color.LightGray;
        }
    }
}
