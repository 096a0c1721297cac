using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace NineMens7.gui
{
    public partial class WinPage : PhoneApplicationPage
    {
        public WinPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // A missing "red" key leaves the winner text empty; a value that is not True or False
            // makes bool.Parse throw.
            String red = "";
            if(this.NavigationContext.QueryString.TryGetValue("red", out red)){
                if (bool.Parse(red))
                {
                    winner.Text = "Red";
                }
                else
                {
                    winner.Text = "Yellow";
                }
            }

        }

        /// <summary>
        /// Back is cancelled and the finished game is taken off the back stack, so going back
        /// returns to the main page below it and Back there closes the app.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            NavigationService.RemoveBackEntry();
            NavigationService.GoBack();
        }

        private void mainMenu_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.RemoveBackEntry();
            NavigationService.GoBack();
        }
    }
}
