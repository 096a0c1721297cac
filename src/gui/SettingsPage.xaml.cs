/*
 * Mirrors the shared Settings onto the page's controls when the page is built, and copies them
 * back and saves them when the user navigates away. Choosing a board relabels the min and max
 * buttons with that board's two piece counts and checks one of them. Leaving the page turns the
 * checked pair into a number: 5 or 6 for six, 8 or 9 for nine, 11 or 12 for twelve.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using NineMens7.Game;

namespace NineMens7.gui
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        /// <summary>
        /// True only while the constructor checks the stored board button. A board's Checked
        /// handler that runs then keeps the stored piece count instead of resetting it to that
        /// board's maximum.
        /// </summary>
        bool first;
        // Constructor
        public SettingsPage()
        {
            first = true;
            InitializeComponent();
            Settings settings = Settings.settings;
            switch (settings.board)
            {
                case Settings.boards.six:
                    this.six.IsChecked = true;
                    break;
                case Settings.boards.nine:
                    this.nine.IsChecked = true;
                    break;
                case Settings.boards.twelve:
                    this.twelve.IsChecked = true;
                    break;
            }
            this.jumps.IsChecked = settings.canJump;
            if (settings.redBegins)
            {
                this.red.IsChecked = true;
            }
            else
            {
                this.yellow.IsChecked = true;
            }
            first = false;
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            Settings settings = Settings.settings;
            settings.canJump = this.jumps.IsChecked.Value;
            settings.redBegins = this.red.IsChecked.Value;
            // If no board button is checked, board and allowedPiece keep their stored values, but
            // the jump and first-player choices are still saved.
            if (this.six.IsChecked.Value)
            {
                settings.board = Settings.boards.six;
                if (this.min.IsChecked.Value)
                {
                    settings.allowedPiece = 5;
                }
                else
                {
                    settings.allowedPiece = 6;
                }
            }
            else if (this.nine.IsChecked.Value)
            {
                settings.board = Settings.boards.nine;
                if (this.min.IsChecked.Value)
                {
                    settings.allowedPiece = 8;
                }
                else
                {
                    settings.allowedPiece = 9;
                }
            }
            else if (this.twelve.IsChecked.Value)
            {
                settings.board = Settings.boards.twelve;
                if (this.min.IsChecked.Value)
                {
                    settings.allowedPiece = 11;
                }
                else
                {
                    settings.allowedPiece = 12;
                }
            }
            settings.save();
        }

        private void six_Checked(object sender, RoutedEventArgs e)
        {
            // When the user picks this board, the count resets to the full six, so max is checked
            // below. During construction the stored count decides instead: a stored 5 checks min.
            if (!first)
            {
                Settings.settings.allowedPiece = 6;
            }
            this.min.Content = "Five";
            this.max.Content = "Six";
            if (Settings.settings.allowedPiece == 5)
            {
                this.min.IsChecked = true;
            }
            else
            {
                this.max.IsChecked = true;
            }
        }

        private void nine_Checked(object sender, RoutedEventArgs e)
        {
            if (!first)
            {
                Settings.settings.allowedPiece = 9;
            }
            this.min.Content = "Eight";
            this.max.Content = "Nine";
            // Only the exact value 8 selects min; any other stored count, including one left over
            // from another board, checks max.
            if (Settings.settings.allowedPiece == 8)
            {
                this.min.IsChecked = true;
            }
            else
            {
                this.max.IsChecked = true;
            }
        }

        private void twelve_Checked(object sender, RoutedEventArgs e)
        {
            if (!first)
            {
                Settings.settings.allowedPiece = 12;
            }
            this.min.Content = "Eleven";
            this.max.Content = "Twelve";
            if (Settings.settings.allowedPiece == 11)
            {
                this.min.IsChecked = true;
            }
            else
            {
                this.max.IsChecked = true;
            }
        }
    }
}
