/*
 * Main menu page whose four click handlers each open one page under /gui by an app-relative URI:
 * the game, the instructions, the settings and the statistics.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using NineMens7.Game;
using System.IO.IsolatedStorage;

namespace NineMens7
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Costruttore
        public MainPage()
        {
            InitializeComponent();
        }

        private void single_Click(object sender, RoutedEventArgs e)
        {
            // GamePage reads Settings in its constructor, so the options saved on the settings
            // page shape the board built here.
            NavigationService.Navigate(new Uri("/gui/GamePage.xaml", UriKind.Relative));
        }

        private void instruction_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/gui/Instructions.xaml", UriKind.Relative));
        }

        private void settings_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/gui/SettingsPage.xaml", UriKind.Relative));
        }

        private void stats_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/gui/StatisticsPage.xaml", UriKind.Relative));
        }
    }
}
