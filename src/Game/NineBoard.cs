/*
 * Supplies the three-square board with 27 cell indices, nine per square, each square a 3×3 grid
 * whose centre (4, 13, 22) has no neighbours and cannot be tapped. The static constructor builds
 * the neighbour table once and keeps it in ownNeighbors, and each instance reinstalls it in the
 * shared Board field. getCell and getPosition convert between points and cells through the circle
 * arrays, with square t covering cells 9t to 9t + 8.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace NineMens7.Game
{
    public class NineBoard : Board
    {
        static NineBoard()
        {
 	        // Pixel coordinates of the three columns of each square, reused as its three rows
 	        // because each square is centred.
 	        circle0 =new double[3]{22, 240, 458};
            circle1 = new double[3]{94, 240, 386};
            circle2 = new double[3]{167, 240, 312};

            neighbors = new int[27][];

            //primo livello, primo quadrato
            neighbors[0] = new int[4] { -1, 3, 1, -1 };
            neighbors[1] = new int[4] { 0, 10, 2, -1 };
            neighbors[2] = new int[4] { 1, 5, -1, -1 };
            neighbors[3] = new int[4] { -1, 6, 12, 0 };
            neighbors[4] = new int[4] { -1, -1, -1, -1 };
            neighbors[5] = new int[4] { 14, 8, -1, 2 };
            neighbors[6] = new int[4] { -1, -1, 7, 3 };
            neighbors[7] = new int[4] { 6, -1, 8, 16 };
            neighbors[8] = new int[4] { 7, -1, -1, 5 };
            //livello intermedio, secondo quadrato
            neighbors[9] = new int[4] { -1, 12, 10, -1 };
            neighbors[10] = new int[4] { 9, 19, 11, 1 };
            neighbors[11] = new int[4] { 10, 14, -1, -1 };
            neighbors[12] = new int[4] { 3, 15, 21, 9 };
            neighbors[13] = new int[4] { -1, -1, -1, -1 };
            neighbors[14] = new int[4] { 23, 17, 5, 11 };
            neighbors[15] = new int[4] { -1, -1, 16, 12 };
            neighbors[16] = new int[4] { 15, 7, 17, 25 };
            neighbors[17] = new int[4] { 16, -1, -1, 14 };
            //terzo livello, terzo quadrato
            neighbors[18] = new int[4] { -1, 21, 19, -1 };
            neighbors[19] = new int[4] { 18, -1, 20, 10 };
            neighbors[20] = new int[4] { 19, 23, -1, -1 };
            neighbors[21] = new int[4] { 12, 24, -1, 18 };
            neighbors[22] = new int[4] { -1, -1, -1, -1 };
            neighbors[23] = new int[4] { -1, 26, 14, 20 };
            neighbors[24] = new int[4] { -1, -1, 25, 21 };
            neighbors[25] = new int[4] { 24, 16, 26, -1 };
            neighbors[26] = new int[4] { 25, -1, -1, 23 };
            ownNeighbors = neighbors;
        }
        private static readonly int[][] ownNeighbors;

        protected override String imageName { get { return "nineBoard.png"; } }

        public NineBoard(TextBlock status, TextBlock rS, TextBlock yS, UIElementCollection l, Image img, double offsetX, double offsetY, EventHandler<GestureEventArgs> handler, int allowedPieces, bool canJump, bool redBegins)
            : base(status, rS, yS, l, img, offsetX, offsetY, handler, allowedPieces, canJump, redBegins)
        {
            // Set after the base constructor, which reads neither pieces nor neighbors because its
            // first turn set returns on empty lists.
            pieces = new Piece[27];
            // Each new nine board puts its own table back in use, whichever board came before it.
            neighbors = ownNeighbors;
        }

       
        /// <summary>
        /// Example: cell 14 gives p = 5, dx = 2, dy = 1 and t = 1, so the point is (386, 240) plus
        /// the offsets.
        /// </summary>
        protected override Point getPosition(int cell)
        {
            //ritorna le posizioni di dove stanno i pezzi
            int p = cell % 9;
            int dx = p % 3;
            int dy = p / 3;
            int t = cell / 9;
            double x, y;
            switch (t)
            {
                case 0:
                    x = circle0[dx];
                    y = circle0[dy];
                    break;
                case 1:
                    x = circle1[dx];
                    y = circle1[dy];
                    break;
                default:
                    x = circle2[dx];
                    y = circle2[dy];
                    break;
            }
            return new Point(x + offsetX, y + offsetY);
        }

        private static readonly double[] circle0;
        private static readonly double[] circle1;
        private static readonly double[] circle2;


        /// <summary>
        /// Squares are tried from the outer one inward; -1 means no cell centre is within radius.
        /// </summary>
        protected override int getCell(Point p)
        {
            int t= getCellInCircle(p,circle0, 0 );
            if(t!=-1){
                return t;
            }
             t= getCellInCircle(p, circle1 ,9);
            if(t!=-1){
                return t;
            }
            return getCellInCircle(p, circle2, 18);
        }

       
    }
}
