/*
 * Describes a board of 27 cells on three nested squares, each a 3 by 3 grid numbered row by row,
 * with the rings starting at 0, 9 and 18 from the outside in. Its static constructor fills a
 * six-slot neighbor table and the ring coordinates once; each instance sizes its piece array and
 * reinstalls that table. getPosition and getCell convert between cell numbers and screen points.
 * checkMill reports a mill along any of three pairs of opposite slots in that table and changes
 * game state only when asked to.
 */
using System.Windows.Controls;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Windows.Input;
using System;

namespace NineMens7.Game
{
    public class TwelveBoard : Board
    {
        public TwelveBoard(TextBlock status, TextBlock rS, TextBlock yS, UIElementCollection l, Image img, double offsetX, double offsetY, EventHandler<GestureEventArgs> handler, int allowedPieces, bool canJump, bool redBegins)
            : base(status, rS, yS, l, img, offsetX, offsetY, handler, allowedPieces, canJump, redBegins)
        {
            // One slot for each of the 27 cell numbers, including the ring centers 4, 13 and 22,
            // whose neighbor rows are all -1.
            pieces = new Piece[27];
            neighbors = ownNeighbors;
        }
        protected override string imageName
        {
            get
            {
                return "twelveBoard.png";
            }
        }
        /// <summary>
        /// Fills the shared static Board.neighbors table once with six entries per cell and keeps it
        /// as ownNeighbors, which each new twelve board puts back in use; the last two entries hold
        /// the diagonal links between rings, for example 0 to 9 and 9 to 18.
        /// </summary>
        static TwelveBoard()
        {
            // Shared x and y pixel positions for the outer, middle and inner ring; each ring's
            // middle row and middle column sit at 240.
            circle0 = new double[3] { 22, 240, 458 };
            circle1 = new double[3] { 94, 240, 386 };
            circle2 = new double[3] { 167, 240, 312 };

            Board.neighbors = new int[27][];
            Board.neighbors[0] = new int[6] { -1, 3, 1, -1, 9, -1 };
            Board.neighbors[1] = new int[6] { 0, 10, 2, -1, -1, -1 };
            Board.neighbors[2] = new int[6] { 1, 5, -1, -1, 11, -1 };
            Board.neighbors[3] = new int[6] { -1, 6, 12, 0, -1, -1 };
            Board.neighbors[4] = new int[6] { -1, -1, -1, -1, -1, -1 };
            Board.neighbors[5] = new int[6] { 14, 8, -1, 2, -1, -1 };
            Board.neighbors[6] = new int[6] { -1, -1, 7, 3, 15, -1 };
            Board.neighbors[7] = new int[6] { 6, -1, 8, 16, -1, -1 };
            Board.neighbors[8] = new int[6] { 7, -1, -1, 5, 17, -1 };
            Board.neighbors[9] = new int[6] { -1, 12, 10, -1, 18, 0 };
            Board.neighbors[10] = new int[6] { 9, 19, 11, 1, -1, -1 };
            Board.neighbors[11] = new int[6] { 10, 14, -1, -1, 20, 2 };
            Board.neighbors[12] = new int[6] { 3, 15, 21, 9, -1, -1 };
            Board.neighbors[13] = new int[6] { -1, -1, -1, -1, -1, -1 };
            Board.neighbors[14] = new int[6] { 23, 17, 5, 11, -1, -1 };
            Board.neighbors[15] = new int[6] { -1, -1, 16, 12, 24, 6 };
            Board.neighbors[16] = new int[6] { 15, 7, 17, 25, -1, -1 };
            Board.neighbors[17] = new int[6] { 16, -1, -1, 14, 26, 8 };
            Board.neighbors[18] = new int[6] { -1, 21, 19, -1, -1, 9 };
            Board.neighbors[19] = new int[6] { 18, -1, 20, 10, -1, -1 };
            Board.neighbors[20] = new int[6] { 19, 23, -1, -1, -1, 11 };
            Board.neighbors[21] = new int[6] { 12, 24, -1, 18, -1, -1 };
            Board.neighbors[22] = new int[6] { -1, -1, -1, -1, -1, -1 };
            Board.neighbors[23] = new int[6] { -1, 26, 14, 20, -1, -1 };
            Board.neighbors[24] = new int[6] { -1, -1, 25, 21, -1, 15 };
            Board.neighbors[25] = new int[6] { 24, 16, 26, -1, -1, -1 };
            Board.neighbors[26] = new int[6] { 25, -1, -1, 23, -1, 17 };
            ownNeighbors = Board.neighbors;
        }
        private static readonly int[][] ownNeighbors;
        private static readonly double[] circle0;
        private static readonly double[] circle1;
        private static readonly double[] circle2;
        protected override Point getPosition(int cell)
        {
            // For example, cell 19 gives c = 1, so i = 1 and j = 0, and circle = 2, which yields
            // (240, 167) on the inner ring before the offsets are added.
            int c = cell % 9;
            int i = c % 3;
            int j = c / 3;
            int circle = cell / 9;
            double x;
            double y;

            switch (circle)
            {
                case 0:
                    x = circle0[i];
                    y = circle0[j];
                    break;
                case 1:
                    x = circle1[i];
                    y = circle1[j];
                    break;
                default:
                    x = circle2[i];
                    y = circle2[j];
                    break;
            }

            return new Point(x + offsetX, y + offsetY);

        }

        protected override int getCell(Point p)
        {
            int toret;
            toret = getCellInCircle(p, circle0, 0);
            if (toret != -1)
            {
                return toret;
            }
            // Rings are tried from the outside in, with each call passing its base of 0, 9 or 18;
            // a -1 from the inner ring is returned unchanged.
            toret = getCellInCircle(p, circle1, 9);
            if (toret != -1)
            {
                return toret;
            }
            else
            {
                return getCellInCircle(p, circle2, 18);
            }
        }
        /// <summary>
        /// The slot pairs name opposite directions in the neighbor table. Slots 0 and 2 are left
        /// and right (cell 1 lists 0 and 2), slots 1 and 3 are down and up (cell 3 lists 6 and 0),
        /// and slots 4 and 5 are the two diagonal links (cell 9 lists 18 and 0). With
        /// hasSideEffects false the method only tests the cell: it neither sets hasToRemove nor
        /// touches the status text.
        /// </summary>
        protected override bool checkMill(int cell, bool rred, bool hasSideEffects)
        {
            //first check rows
            if (check(cell, 0, 2, rred) || check(cell, 1, 3, rred) || check(cell, 4, 5, rred))
            {
                if (hasSideEffects)
                {
                    hasToRemove = true;
                    status.Text += " mades a mill";
                }
                return true;
            }
            return false;
        }

    }
}
