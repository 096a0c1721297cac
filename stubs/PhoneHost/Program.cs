// The phone's part for NineMens7: starts the app, then reads one command a line from standard
// input and prints the current page after the start and after each command.
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main()
        {
            var phone = new Phone();
            try
            {
                phone.Start();
                Console.Write(phone.Print());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!phone.Run(line))
                    {
                        Console.WriteLine("closed");
                        return 0;
                    }
                    Console.Write(phone.Print());
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }
    }
}
