// The phone's console: one command a line, from the files named on the command line or else from standard
// input; each command's answer is printed. `quit` (or the end of the input) closes the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var phone = Phone.Start();
            Console.WriteLine("phone ready: show, tap <text|id>, type <id|placeholder> <text>, toggle <id>, scroll <list id>, pick <id> <item>, open <url>, back, wait <s>, net off|on|cellular, clip ..., bt off|on, notifications, picture <path> (what camera and gallery hand over), quit");
            var lines = args.Length > 0 ? args.SelectMany(File.ReadLines) : ReadInput();
            foreach (var line in lines)
            {
                if (line.Trim() == "quit")
                    break;
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                Console.WriteLine("> " + line);
                try
                {
                    Console.Write(phone.Run(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }

        private static IEnumerable<string> ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                yield return line;
        }
    }
}
