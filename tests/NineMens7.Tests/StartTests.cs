/*
 * Starts the app in-process through Host.Start and checks, from the printed page text, that the
 * menu and each page it leads to open with their named elements. Each printout begins with the
 * page's path, which the StartsWith checks use to tell which page is showing.
 */
using PhoneHost;
using Xunit;

namespace NineMens7.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMenu()
        {
            string page = Host.Start().Print();

            Assert.StartsWith("/MainPage.xaml\n", page);
            Assert.Contains("TextBlock appName: NINE MEN'S MORRIS", page);
            Assert.Contains("Button single: [Play]", page);
            Assert.Contains("Button instruction: [Instructions]", page);
            Assert.Contains("Button settings: [Settings]", page);
            Assert.Contains("Button stats: [Statistics]", page);
            Assert.Contains("Image icon: ApplicationIcon.png", page);
        }

        [Fact]
        public void InstructionsShowTheRulesAndBackReturnsToTheMenu()
        {
            Phone phone = Host.Start("click instruction");

            Assert.StartsWith("/gui/Instructions.xaml\n", phone.Print());
            Assert.Contains("TextBox explanations: Each player has nine pieces", phone.Print());
            // Back on a page reports true and leads to the menu.
            Assert.True(phone.Run("back"));
            Assert.StartsWith("/MainPage.xaml\n", phone.Print());
        }

        [Fact]
        public void EveryPageOfTheMenuOpensWithItsElements()
        {
            // One phone visits all three pages and returns with back each time, so each click is
            // made from the menu.
            Phone phone = Host.Start("click single");
            string game = phone.Print();
            phone.Run("back");
            phone.Run("click settings");
            string settings = phone.Print();
            phone.Run("back");
            phone.Run("click stats");
            string stats = phone.Print();

            Assert.StartsWith("/gui/GamePage.xaml\n", game);
            Assert.Contains("TextBlock status: Red\n", game);
            // Both scores start at 0 on a new game.
            Assert.Contains("TextBlock redScore: Red: 0\n", game);
            Assert.Contains("TextBlock yellowScore: Yellow: 0\n", game);
            // Only the start of the board image path is checked, because the board shown follows
            // Settings.settings, which other tests in this process change.
            Assert.Contains("Image board: ../Images/", game);
            Assert.StartsWith("/gui/SettingsPage.xaml\n", settings);
            Assert.Contains("CheckBox jumps: [", settings);
            Assert.Contains("RadioButton yellow: ", settings);
            Assert.StartsWith("/gui/StatisticsPage.xaml\n", stats);
            Assert.Contains("TextBlock tYe: ", stats);
        }
    }
}
