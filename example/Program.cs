/*
 * Starts Linking in the example scene and reads one command a line from standard input:
 * begin, pause, drag X Y [X Y]..., wait S. After each it prints what the screen shows.
 */
using System;
using System.Globalization;
using System.Linq;
namespace Linking.Example
{
    public static class Program
    {
        public static void Main()
        {
            Console.Write(Scene.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                int[] xy = w.Skip(1).Select(n => int.TryParse(n, out int v) && v >= 0 && v < 8 ? v : -1).ToArray();
                if (w[0] == "begin")
                    GUI_Load.btn_Begin(Scene.Label);
                else if (w[0] == "pause")
                    GUI_Load.btn_Pause(Scene.Label);
                else if (w[0] == "drag" && xy.Length >= 2 && xy.Length % 2 == 0 && !xy.Contains(-1))
                    Scene.Drag(xy);
                else if (w[0] == "wait" && w.Length == 2 && double.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    Scene.Wait(seconds);
                else
                {
                    Console.WriteLine("commands: begin | pause | drag X Y [X Y]... (squares 0 to 7) | wait S");
                    continue;
                }
                Console.Write(Scene.Screen());
            }
        }
    }
}
