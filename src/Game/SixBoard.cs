/*
 * Describes a board of 18 cells laid out as two nested squares, each a 3 by 3 grid numbered row by
 * row, with the outer ring at 0 to 8 and the inner ring at 9 to 17. The static constructor builds
 * the neighbor table and the pixel coordinates once; each instance then sizes its piece array and
 * reinstalls that table. getPosition turns a cell number into a screen point and getCell does the
 * reverse, so both depend on the same numbering.
 */
using System.Windows.Controls;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Windows.Input;
using System;

namespace NineMens7.Game
{
    public class SixBoard : Board
    {
        public SixBoard(TextBlock status, TextBlock rS, TextBlock yS, UIElementCollection l, Image img, double offsetX, double offsetY, EventHandler<GestureEventArgs> handler, int allowedPieces, bool canJump, bool redBegins)
            : base(status, rS, yS, l, img, offsetX, offsetY, handler, allowedPieces, canJump, redBegins)
        {
            // One slot per cell number, including the grid centers 4 and 13, whose neighbor rows
            // in the table are all -1.
            pieces = new Piece[18];
            neighbors = ownNeighbors;
        }
        protected override string imageName
        {
            get
            {
                return "sixBoard.png";
            }
        }
        /// <summary>
        /// Fills the shared static Board.neighbors table once and keeps it as ownNeighbors, which
        /// each new six board puts back in use whichever board was created before it.
        /// </summary>
        static SixBoard()
        {
            // Each ring is a square, so one array serves for both x and y: column or row 0, 1 and
            // 2 of the outer ring sit at 22, 240 and 458, and those of the inner ring at 167, 240
            // and 312.
            circle0 = new double[3] { 22, 240, 458 };
            circle1 = new double[3] { 167, 240, 312 };

            Board.neighbors = new int[18][];
            Board.neighbors[0] = new int[4] { -1, 3, 1, -1 };
            Board.neighbors[1] = new int[4] { 0, 10, 2, -1 };
            Board.neighbors[2] = new int[4] { 1, 5, -1, -1 };
            Board.neighbors[3] = new int[4] { -1, 6, 12, 0 };
            Board.neighbors[4] = new int[4] { -1, -1, -1, -1 };
            Board.neighbors[5] = new int[4] { 14, 8, -1, 2 };
            Board.neighbors[6] = new int[4] { -1, -1, 7, 3 };
            Board.neighbors[7] = new int[4] { 6, -1, 8, 16 };
            Board.neighbors[8] = new int[4] { 7, -1, -1, 5 };
            Board.neighbors[9] = new int[4] { -1, 12, 10, -1 };
            Board.neighbors[10] = new int[4] { 9, -1, 11, 1 };
            Board.neighbors[11] = new int[4] { 10, 14, -1, -1 };
            Board.neighbors[12] = new int[4] { 3, 15, -1, 9 };
            Board.neighbors[13] = new int[4] { -1, -1, -1, -1 };
            Board.neighbors[14] = new int[4] { -1, 17, 5, 11 };
            Board.neighbors[15] = new int[4] { -1, -1, 16, 12 };
            Board.neighbors[16] = new int[4] { 15, 7, 17, -1 };
            Board.neighbors[17] = new int[4] { 16, -1, -1, 14 };
            ownNeighbors = Board.neighbors;
        }
        private static readonly int[][] ownNeighbors;
        private static readonly double[] circle0;
        private static readonly double[] circle1;
        protected override Point getPosition(int cell)
        {
            // For example, cell 14 gives c = 5, so i = 2 and j = 1, and circle = 1, which yields
            // (312, 240) before the offsets are added.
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
                default:
                    x = circle1[i];
                    y = circle1[j];
                    break;
            }

            return new Point(x + offsetX, y + offsetY);

        }

        protected override int getCell(Point p)
        {
            int toret;
            // A miss on the outer ring (-1) falls through to the inner ring, whose call passes a
            // base of 9.
            toret = getCellInCircle(p, circle0, 0);
            if (toret != -1)
            {
                return toret;
            }
            else
            {
                return getCellInCircle(p, circle1, 9);
            }
        }
   }
}
