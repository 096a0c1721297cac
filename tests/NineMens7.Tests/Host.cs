using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using NineMens7.Game;
using PhoneHost;
using Xunit;

// Settings.settings and Statistics.statistics are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NineMens7.Tests
{
    /// <summary>
    /// Drives the app as the host does: start, then "click NAME", "tap X Y" and "back".
    /// </summary>
    internal static class Host
    {
        private static readonly double[][] Rings = { new double[] { 22, 240, 458 }, new double[] { 94, 240, 386 }, new double[] { 167, 240, 312 } };

        /// <summary>
        /// The app's isolated store for this test run starts empty.
        /// </summary>
        [ModuleInitializer]
        internal static void NewStore()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        }

        internal static Phone Start(params string[] commands)
        {
            var phone = new Phone();
            phone.Start();
            foreach (string command in commands)
                phone.Run(command);
            return phone;
        }

        /// <summary>
        /// Starts the app with these settings and presses Play.
        /// </summary>
        internal static Phone Game(Settings.boards board, int pieces, bool redBegins = true, bool canJump = true)
        {
            Settings settings = Settings.settings;
            settings.board = board;
            settings.allowedPiece = pieces;
            settings.redBegins = redBegins;
            settings.canJump = canJump;
            return Start("click single");
        }

        /// <summary>
        /// The host's "tap X Y" at each cell's point of the board on the page.
        /// </summary>
        internal static string[] Taps(Settings.boards board, params int[] cells)
        {
            return cells.Select(c => "tap " + X(board, c) + " " + (Y(board, c) + 160)).ToArray();
        }

        internal static void Tap(Phone phone, params int[] cells)
        {
            foreach (string tap in Taps(Settings.settings.board, cells))
                phone.Run(tap);
        }

        /// <summary>
        /// The image of the piece on cell as the host prints it (red, yellowH, ...), or null.
        /// </summary>
        internal static string Piece(Phone phone, int cell)
        {
            Settings.boards board = Settings.settings.board;
            string line = phone.Print().Split('\n').FirstOrDefault(l => l.EndsWith(" at " + (X(board, cell) - 25) + "," + (Y(board, cell) + 135) + " size 50x50"));
            return line == null ? null : line.Substring(line.LastIndexOf('/') + 1).Split('.')[0];
        }

        internal static string Text(Phone phone, string name)
        {
            return ((TextBlock)phone.Page.FindName(name)).Text;
        }

        /// <summary>
        /// Runs the host as a person does, one command a line, with the given isolated store;
        /// returns its exit code and what it printed.
        /// </summary>
        internal static (int, string) Run(string store, params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "PhoneHost.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.Environment["XDG_DATA_HOME"] = store;
            using (Process host = Process.Start(info))
            {
                host.StandardInput.Write(string.Join("\n", commands) + "\n");
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd() + host.StandardError.ReadToEnd();
                host.WaitForExit();
                return (host.ExitCode, output);
            }
        }

        private static double X(Settings.boards board, int cell)
        {
            return Ring(board, cell)[cell % 3];
        }

        private static double Y(Settings.boards board, int cell)
        {
            return Ring(board, cell)[cell % 9 / 3];
        }

        /// <summary>
        /// The six board's second square is the inner one.
        /// </summary>
        private static double[] Ring(Settings.boards board, int cell)
        {
            return Rings[board == Settings.boards.six && cell >= 9 ? 2 : cell / 9];
        }
    }
}
