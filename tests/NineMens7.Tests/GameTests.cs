/*
 * Plays whole games through the host's Phone on the six, nine and twelve boards, tapping board
 * points by number and reading back the status line, the score lines and what lies on a point.
 * While placing, the taps alternate between the sides, and the tap right after a mill picks the
 * piece to take. For example, in 0, 9, 1, 10, 2 Red takes 0, 1 and 2 and Yellow takes 9 and 10.
 * Statistics.statistics is static and so outlives each test, so the tests read its counts first
 * and check only the rise. The last test instead passes typed commands and a new directory to
 * Host.Run and checks the exit code and the printed pages.
 */
using NineMens7.Game;
using PhoneHost;
using Xunit;

namespace NineMens7.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Red mills 0-1-2 and 0-3-6 while placing, then moves 2 to 5 and back for a third mill.
        /// </summary>
        [Fact]
        public void WholeGameOnTheSixBoardEndsOnTheWinPageAndIsRecorded()
        {
            Phone phone = Host.Game(Settings.boards.six, 5);
            int played = Statistics.statistics.fPlN, redWins = Statistics.statistics.fRedN;

            Host.Tap(phone, 0, 9, 1, 10, 2);
            Assert.Equal("Red mades a mill", Host.Text(phone, "status"));
            // Tap 9 takes Yellow's piece there. Then Yellow 15, Red 6, Yellow 16 and Red 3 close
            // 0-3-6, and 10 takes a second piece. Yellow's last goes to 12, so Red holds 0, 1, 2,
            // 3 and 6 (five pieces) and Yellow keeps three of its five.
            Host.Tap(phone, 9, 15, 6, 16, 3, 10, 12);
            Assert.Equal("Red", Host.Text(phone, "status"));
            Assert.Equal("Red: 5", Host.Text(phone, "redScore"));
            Assert.Equal("Yellow: 3", Host.Text(phone, "yellowScore"));
            Assert.Equal("yellow", Host.Piece(phone, 12));
            Assert.Null(Host.Piece(phone, 9));
            // Red moves 2 to 5, which opens its mill, and Yellow moves 12 to 9, the point that was
            // freed earlier.
            Host.Tap(phone, 2, 5, 12, 9);
            Assert.Equal("red", Host.Piece(phone, 5));
            // Red moves back to 2, which closes 0-1-2 again, and takes 15, leaving Yellow two
            // pieces; the win page follows.
            Host.Tap(phone, 5, 2, 15);

            Assert.StartsWith("/gui/WinPage.xaml?red=True\n", phone.Print());
            Assert.Equal("Red", Host.Text(phone, "winner"));
            Assert.Equal("wins!", Host.Text(phone, "msg"));
            Assert.Equal(played + 1, Statistics.statistics.fPlN);
            Assert.Equal(redWins + 1, Statistics.statistics.fRedN);
            // A newly made Statistics shows the same count, so the win is not only held in the
            // static instance.
            Assert.Equal(played + 1, new Statistics().fPlN);
            phone.Run("click mainMenu");
            Assert.StartsWith("/MainPage.xaml\n", phone.Print());
            // False means the back stack is empty below the main page, so the host closes the app.
            Assert.False(phone.Run("back"));
        }

        [Fact]
        public void AMillRemovesAPieceOutsideMillsUnlessAllAreInMills()
        {
            Phone phone = Host.Game(Settings.boards.nine, 9);
            // Red places 0, 1, 6 and 7 and Yellow places 18, 19, 9 and 20; Yellow's last piece
            // closes 18-19-20.
            Host.Tap(phone, 0, 18, 1, 19, 6, 9, 7, 20);
            Assert.Equal("Yellow mades a mill", Host.Text(phone, "status"));
            // 19 is Yellow's own piece and 3 is empty, so neither is taken and the removal still
            // waits for a red piece.
            Host.Tap(phone, 19, 3);
            Assert.Equal("yellow", Host.Piece(phone, 19));
            Assert.Null(Host.Piece(phone, 3));
            Host.Tap(phone, 7);
            Assert.Null(Host.Piece(phone, 7));
            Assert.Equal("Red", Host.Text(phone, "status"));
            Host.Tap(phone, 2);
            Assert.Equal("Red mades a mill", Host.Text(phone, "status"));
            // 19 stays because it lies in Yellow's mill while Yellow still has 9 outside any mill.
            Host.Tap(phone, 19);
            Assert.Equal("yellow", Host.Piece(phone, 19));
            Host.Tap(phone, 9);
            Assert.Null(Host.Piece(phone, 9));
            Assert.Equal("Yellow", Host.Text(phone, "status"));
            // Red placed five pieces and lost 7; Yellow placed four and lost 9.
            Assert.Equal("Red: 4", Host.Text(phone, "redScore"));
            Assert.Equal("Yellow: 3", Host.Text(phone, "yellowScore"));

            phone = Host.Game(Settings.boards.nine, 9);
            // Yellow's mill takes Red's 6, then Red closes 0-1-2. Yellow's only pieces, 18, 19 and
            // 20, all form its mill, so 19 may go.
            Host.Tap(phone, 0, 18, 1, 19, 6, 20, 6, 2, 19);
            Assert.Null(Host.Piece(phone, 19));
            Assert.Equal("Yellow: 2", Host.Text(phone, "yellowScore"));
        }

        /// <summary>
        /// After placing, Yellow has three pieces (12, 15, 16) and Red five.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PiecesMoveToNeighboursAndJumpWithThreePiecesWhenAllowed(bool canJump)
        {
            Phone phone = Host.Game(Settings.boards.six, 5, canJump: canJump);
            Host.Tap(phone, 0, 9, 1, 10, 2, 9, 15, 6, 16, 3, 10, 12);

            // Tapping Red's 6 marks it as redH; 8 is not a legal target from 6, so the piece stays
            // put, and 7 then takes it.
            Host.Tap(phone, 6);
            Assert.Equal("redH", Host.Piece(phone, 6));
            Host.Tap(phone, 8);
            Assert.Equal("redH", Host.Piece(phone, 6));
            Host.Tap(phone, 7);
            Assert.Null(Host.Piece(phone, 6));
            Assert.Equal("red", Host.Piece(phone, 7));
            Assert.Equal("Yellow", Host.Text(phone, "status"));
            // Yellow, with three pieces, picks 12 and tries 5; the piece lands there and the turn
            // passes only when jumping is allowed.
            Host.Tap(phone, 12, 5);
            Assert.Equal(canJump ? "yellow" : null, Host.Piece(phone, 5));
            Assert.Equal(canJump ? "Red" : "Yellow", Host.Text(phone, "status"));
        }

        /// <summary>
        /// Yellow begins; after the last piece Yellow is on turn and none of its pieces can move.
        /// </summary>
        [Fact]
        public void ASideWithNoMoveOnItsTurnLoses()
        {
            Phone phone = Host.Game(Settings.boards.six, 5, redBegins: false);
            int redWins = Statistics.statistics.fRedN;

            // Yellow places 0, 1, 3, 9 and 11 and Red places 2, 10, 6, 12 and 14, with no mill;
            // after Red's last piece Yellow is on turn with nothing to move.
            Host.Tap(phone, 0, 2, 1, 10, 3, 6, 9, 12, 11, 14);

            Assert.StartsWith("/gui/WinPage.xaml?red=True\n", phone.Print());
            Assert.Equal(redWins + 1, Statistics.statistics.fRedN);
            // One back from the win page reaches MainPage, and the second finds nothing left to go
            // back to.
            phone.Run("back");
            Assert.StartsWith("/MainPage.xaml\n", phone.Print());
            Assert.False(phone.Run("back"));
        }

        /// <summary>
        /// Red moves to 7, 9 and 17 while Yellow jumps about; then Yellow's three pieces on 12, 15
        /// and 16 have no free neighbour, but may still jump.
        /// </summary>
        [Fact]
        public void ASideThatMayJumpIsNotBlocked()
        {
            Phone phone = Host.Game(Settings.boards.six, 5);
            Host.Tap(phone, 0, 9, 1, 10, 2, 9, 15, 6, 16, 3, 10, 12);
            // Eleven moves, Red first: 6-7, 12-8, 1-10, 8-12, 10-9, 12-8, 2-5, 8-11, 5-14, 11-12
            // and 14-17.
            Host.Tap(phone, 6, 7, 12, 8, 1, 10, 8, 12, 10, 9, 12, 8, 2, 5, 8, 11, 5, 14, 11, 12, 14, 17);

            Assert.StartsWith("/gui/GamePage.xaml\n", phone.Print());
            Assert.Equal("Yellow", Host.Text(phone, "status"));
            // 6 is not next to 12 here, so the piece can reach it only by a jump.
            Host.Tap(phone, 12, 6);
            Assert.Equal("yellow", Host.Piece(phone, 6));
        }

        [Fact]
        public void TheTwelveBoardsDiagonalsMakeMillsAndMoves()
        {
            Phone phone = Host.Game(Settings.boards.twelve, 11);
            // Red places 0, 9 and 18 and Yellow places 1 and 2; Red's third piece completes
            // 0-9-18, a line of this board.
            Host.Tap(phone, 0, 1, 9, 2, 18);
            Assert.Equal("Red mades a mill", Host.Text(phone, "status"));

            phone = Host.Game(Settings.boards.twelve, 11);
            // Eleven pieces each with no mill; point 9 stays empty, so Red's 0 can move there.
            Host.Tap(phone, 0, 1, 3, 2, 5, 6, 7, 8, 10, 11, 14, 12, 16, 15, 17, 19, 18, 21, 20, 23, 26, 25);
            Assert.Equal("Red", Host.Text(phone, "status"));
            Host.Tap(phone, 0, 9);
            Assert.Equal("red", Host.Piece(phone, 9));
            Assert.Equal("Yellow", Host.Text(phone, "status"));
        }

        /// <summary>
        /// Red's last mill leaves Yellow two pieces, on 0 and 1, which Red also blocks and which
        /// may not jump: both ways to lose at once.
        /// </summary>
        [Fact]
        public void AGameIsRecordedOnceWhenTheLoserIsAlsoBlocked()
        {
            Phone phone = Host.Game(Settings.boards.six, 5, canJump: false);
            int played = Statistics.statistics.fPlN;

            // Red's fifth piece, on 8, makes a mill and takes Yellow's 15, and Yellow's last piece
            // goes to 17.
            Host.Tap(phone, 3, 0, 2, 1, 10, 15, 5, 16, 8, 15, 17);
            Host.Tap(phone, 8, 7, 17, 14, 7, 8, 14, 16, 15, 8, 7, 15, 16, 7, 8, 16);

            Assert.StartsWith("/gui/WinPage.xaml?red=True\n", phone.Print());
            Assert.Equal(played + 1, Statistics.statistics.fPlN);
        }

        [Fact]
        public void YellowBeginningIsShownBeforeTheFirstPiece()
        {
            Phone phone = Host.Game(Settings.boards.nine, 9, redBegins: false);

            Assert.Equal("Yellow", Host.Text(phone, "status"));
        }

        /// <summary>
        /// A fresh host plays a six board, a nine board, then a six board again, where Red places
        /// 12 beside its piece on 3.
        /// </summary>
        [Fact]
        public void EachBoardPlaysWithItsOwnNeighbours()
        {
            string store = System.IO.Directory.CreateTempSubdirectory().FullName;
            string[] commands = { "click settings", "click six", "back", "click single", "back",
                "click settings", "click nine", "back", "click single", "back",
                "click settings", "click six", "back", "click single" };

            (int exit, string output) = Host.Run(store, [.. commands, .. Host.Taps(Settings.boards.six, 3, 0, 12)]);

            Assert.Equal(0, exit);
            // The host prints the page after every command, so the last GamePage print shows the
            // board after the final tap.
            string page = output.Substring(output.LastIndexOf("/gui/GamePage.xaml"));
            Assert.Contains("TextBlock status: Yellow\n", page);
            Assert.Contains("TextBlock redScore: Red: 2\n", page);
        }
    }
}
