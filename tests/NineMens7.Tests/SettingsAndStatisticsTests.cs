/*
 * Checks that settings and game results are kept in the app's isolated store and shown on the
 * pages. Two tests run the host as separate processes that share one fresh temporary store, so the
 * second run can only see what the first one saved. The other two tests change the in-process
 * Settings.settings and Statistics.statistics directly, which is why test parallelization is
 * turned off.
 */
using System.IO;
using NineMens7.Game;
using PhoneHost;
using Xunit;

namespace NineMens7.Tests
{
    public class SettingsAndStatisticsTests
    {
        [Fact]
        public void SettingsAreKeptAcrossStartsAndBackOnTheMenuCloses()
        {
            // A fresh directory for each test, passed as XDG_DATA_HOME to both runs, so nothing
            // saved by other tests is read back.
            string store = Directory.CreateTempSubdirectory().FullName;

            (int exit, string first) = Host.Run(store, "click settings", "click twelve", "click min", "click jumps", "click yellow", "back", "back");
            (_, string second) = Host.Run(store, "click settings", "back", "click single");

            Assert.Equal(0, exit);
            // Back on the settings page returns to the menu, whose last printed element is the
            // stats button; the second back on the menu ends the host, which prints closed and
            // exits with 0.
            Assert.EndsWith("Button stats: [Statistics]\nclosed\n", first);
            // The second process starts with empty memory, so each kept choice checked here can
            // only come from the store the first run wrote.
            Assert.Contains("RadioButton twelve: (o) Twelve\n", second);
            Assert.Contains("RadioButton min: (o) Eleven\n", second);
            Assert.Contains("CheckBox jumps: [ ] Jump with three pieces\n", second);
            Assert.Contains("RadioButton yellow: (o) Yellow\n", second);
            // Starting a game checks that the settings are applied, not just displayed: the twelve
            // board's image is drawn at the page offset 0,160 and the status names Yellow.
            Assert.Contains("Image board: ../Images/twelveBoard.png at 0,160 size 480x480\n", second);
            Assert.Contains("TextBlock status: Yellow\n", second);
        }

        /// <summary>
        /// The first start plays a game on the six board with five pieces that Red wins.
        /// </summary>
        [Fact]
        public void FinishedGamesShowOnTheStatisticsPageAcrossStarts()
        {
            string store = Directory.CreateTempSubdirectory().FullName;
            // These clicks pick the six board, its smaller piece count and yellow, then start a
            // game; the taps that follow are the moves, turned into screen points by Host.Taps.
            string[] game = { "click settings", "click six", "click min", "click yellow", "back", "click single" };

            (_, string first) = Host.Run(store, [.. game, .. Host.Taps(Settings.boards.six, 0, 2, 1, 10, 3, 6, 9, 12, 11, 14)]);
            (_, string second) = Host.Run(store, "click stats");

            // The move to the win page with red=True shows the game ended inside the first run, so
            // the second run can read the saved result.
            Assert.Contains("/gui/WinPage.xaml?red=True\n", first);
            // The six-board game counts 1 under fPl while sPl stays 0, so the two counters are
            // kept apart.
            Assert.Contains("TextBlock fPl: 1\n", second);
            Assert.Contains("TextBlock fRed: 100%\n", second);
            Assert.Contains("TextBlock fYe: 0%\n", second);
            Assert.Contains("TextBlock sPl: 0\n", second);
        }

        [Fact]
        public void ARestoredPieceCountIsKeptWhileAPickedBoardResetsIt()
        {
            // The shared settings are set before the page opens, so the page must show the
            // restored count 8 and not a default.
            Settings.settings.board = Settings.boards.nine;
            Settings.settings.allowedPiece = 8;
            Phone phone = Host.Start("click settings");

            Assert.Contains("RadioButton min: (o) Eight\n", phone.Print());
            // Picking a board selects its larger count (Twelve for twelve, Nine for nine), even
            // though the smaller option was selected before.
            phone.Run("click twelve");
            Assert.Contains("RadioButton min: ( ) Eleven\n  RadioButton max: (o) Twelve\n", phone.Print());
            phone.Run("click nine");
            Assert.Contains("RadioButton min: ( ) Eight\n  RadioButton max: (o) Nine\n", phone.Print());
            phone.Run("back");
            // Back keeps the page's choices: board nine and the count 9 from the last pick, not
            // the restored 8.
            Assert.Equal(Settings.boards.nine, Settings.settings.board);
            Assert.Equal(9, Settings.settings.allowedPiece);
        }

        [Fact]
        public void SharesAreWholePercentagesTruncated()
        {
            // The counts are written straight into the shared statistics and saved before the page
            // reads them.
            Statistics stats = Statistics.statistics;
            stats.hPlN = 3;
            stats.hRedN = 2;
            stats.ePlN = 0;
            stats.eRedN = 0;
            stats.save();

            Phone phone = Host.Start("click stats");

            // A new instance reading 2 shows that save wrote to the store and that the constructor
            // loads it.
            Assert.Equal(2, new Statistics().hRedN);
            Assert.Equal("3", Host.Text(phone, "hPl"));
            // 2 of 3 is 66.67, shown as 66% because the fraction is dropped; Yellow's 1 of 3 gives
            // 33%, so the two shares need not add up to 100.
            Assert.Equal("66%", Host.Text(phone, "hRed"));
            Assert.Equal("33%", Host.Text(phone, "hYe"));
            // With zero games played, both shares read 0%.
            Assert.Equal("0%", Host.Text(phone, "eRed"));
            Assert.Equal("0%", Host.Text(phone, "eYe"));
        }
    }
}
