/*
 * Wraps one game piece: its colour, its current cell and an Image whose source switches between a
 * normal and a highlighted bitmap. The board adds the icon to its layout and moves it with
 * setPosition.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Input;

namespace NineMens7.Game
{
    public class Piece
    {
        /// <summary>
        /// Used for both width and height; margins subtract size/2 = 25 so the icon, aligned left
        /// and top, is centred on the given point.
        /// </summary>
        private static int size = 50;
        private static string redImg = "../Images/red.png";
        private static string yellowImg = "../Images/yellow.png";
        private static string redImgH = "../Images/redH.png";
        private static string yellowImgH = "../Images/yellowH.png";

        private BitmapImage img;
        private BitmapImage imgH;

        public bool red { get; private set; }
        public int position { get; private set; }

        public Image icon { get; private set; }

        public Piece(bool red, Point pos, int position, EventHandler<GestureEventArgs> handler)
        {
            this.red = red;
            this.position = position;
            img = new BitmapImage(new Uri(red?redImg:yellowImg, UriKind.Relative));
            imgH = new BitmapImage(new Uri(red?redImgH:yellowImgH, UriKind.Relative));
            icon = new Image();
            icon.Width = size;
            icon.Height = size;
            icon.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            icon.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            icon.Source=img;
            icon.Margin = new Thickness(pos.X - size/2, pos.Y - size/2, 0, 0);
            icon.Tap+=handler;
            
        }

        public void highlight()
        {
            icon.Source = imgH;
        }

        public void deHighlight()
        {
            icon.Source = img;
        }

        /// <summary>
        /// Updates only the cell number and the margin; the caller keeps the board's pieces array
        /// in step.
        /// </summary>
        internal void setPosition(int position, Point pos)
        {
            this.position = position;
            icon.Margin = new Thickness(pos.X - size / 2, pos.Y - size / 2,0,0);
        }

        
    }
}
