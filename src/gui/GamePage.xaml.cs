/*
 * Hosts one game. The constructor reads the Settings instance and builds the board class matching
 * the chosen board, handing it the text blocks, layout children, board image, image margin and
 * board_Tap. Every tap on the image or on a piece goes through board_Tap to the board. The board
 * reports the winner through onWin, which updates Statistics, saves it and opens WinPage with the
 * winner in the query.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using NineMens7.Game;
using System.Windows;
using System.Windows.Input;

namespace NineMens7.gui
{
    public partial class GamePage : PhoneApplicationPage
    {
        private Board gameBoard;
        // Set by the first onWin, so that a game is recorded once.
        private bool over;

        public GamePage()
        {
            InitializeComponent();
            
            Settings settings = Settings.settings;

            // The image's left and top margin become the board's offsets, so pieces placed in
            // LayoutRoot line up with points measured inside the image.
            switch (settings.board)
            {
                case Settings.boards.six: 
                    gameBoard = new SixBoard(status, redScore, yellowScore, LayoutRoot.Children, board, board.Margin.Left, board.Margin.Top, board_Tap, settings.allowedPiece, settings.canJump, settings.redBegins);
                    break;
                case Settings.boards.nine:
                    gameBoard = new NineBoard(status, redScore, yellowScore, LayoutRoot.Children, board, board.Margin.Left, board.Margin.Top, board_Tap, settings.allowedPiece, settings.canJump, settings.redBegins);
                    break;
                case Settings.boards.twelve:
                    gameBoard= new TwelveBoard(status, redScore, yellowScore, LayoutRoot.Children, board, board.Margin.Left, board.Margin.Top, board_Tap, settings.allowedPiece, settings.canJump, settings.redBegins);
                    break;
            }
            // onWin can fire twice in one tap; only the first call records the game and navigates.
            gameBoard.onWin+=new Board.onWinDelegate(onWin);
        }

        private void onWin(bool red)
        {
            if (over)
                return;
            over = true;
            Settings settings = Settings.settings;
            Statistics stats = Statistics.statistics;
            // The counter pair is chosen by piece count; counts other than 5, 6, 8, 9, 11 and 12
            // record nothing, but the page still saves and navigates.
            switch (settings.allowedPiece)
            {
                case 5:
                    stats.fPlN += 1;
                    if (red)
                    {
                        stats.fRedN += 1;
                    }
                    break;
                case 6:
                    stats.sPlN += 1;
                    if (red)
                    {
                        stats.sRedN += 1;
                    }
                    break;
                case 8:
                    stats.hPlN += 1;
                    if (red)
                    {
                        stats.hRedN += 1;
                    }
                    break;
                case 9:
                    stats.nPlN += 1;
                    if (red)
                    {
                        stats.nRedN += 1;
                    }
                    break;
                case 11:
                    stats.ePlN += 1;
                    if (red)
                    {
                        stats.eRedN += 1;
                    }
                    break;
                case 12:
                    stats.tPlN += 1;
                    if (red)
                    {
                        stats.tRedN += 1;
                    }
                    break;
            }
            stats.save();
            // The bool formats as True or False, which WinPage reads back with bool.Parse.
            NavigationService.Navigate(new Uri("/gui/WinPage.xaml?red=" + red, UriKind.Relative));    
        }

        public void board_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // The position is taken relative to the board image even when the tap lands on a
            // piece's icon, matching the coordinates getCell expects.
            Point p = e.GetPosition(board);
            gameBoard.onTap(p);
        }
    }
}
