// The start: does Unity's part for this game. `dotnet run --project player [scene]` builds the scene
// (openingscene by default), runs frames at 60 per second of real time, reads terminal keys and prints
// the settled texts (see screen.cs and keys.cs). Escape quits; with piped input the player quits 2 s
// after the input ends.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Stubs;

public static class program
{
    static readonly ConcurrentQueue<string> queue = new ConcurrentQueue<string>();
    static volatile bool ended;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string first = args.Length > 0 ? args[0] : "openingscene";
        var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".keyboardbattle");
        Directory.CreateDirectory(dir);
        Engine.reset();
        Engine.prefsfile = Path.Combine(dir, "prefs.txt");
        scenes.register();
        if (!scenes.names.Contains(first)) { Console.Error.WriteLine("unknown scene " + first + "; scenes: " + string.Join(", ", scenes.names)); return 2; }
        // Debug.Log and script errors go to a log file, as a built Unity player writes its Player.log
        Console.SetError(new StreamWriter(Path.Combine(dir, "player.log")) { AutoFlush = true });
        var scr = new screen(Console.WriteLine);
        var k = new keys(scr);
        if (Console.IsInputRedirected) new Thread(readpiped) { IsBackground = true }.Start();
        Engine.loadscene(first);
        scr.tick();
        var clock = Stopwatch.StartNew();
        double next = 0, endat = -1;
        while (true)
        {
            if (!Console.IsInputRedirected)
                while (Console.KeyAvailable) queue.Enqueue(name(Console.ReadKey(true)));
            // one key a frame, so a burst of keys acts as quick presses
            if (queue.TryDequeue(out var key))
            {
                if (key == "Escape") return 0;
                k.send(key);
            }
            else if (ended && endat < 0) endat = clock.Elapsed.TotalSeconds + 2;
            if (endat >= 0 && clock.Elapsed.TotalSeconds > endat) return 0;
            Engine.runframe();
            scr.tick();
            next += Engine.step;
            double wait = next - clock.Elapsed.TotalSeconds;
            if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            else if (wait < -0.25) next = clock.Elapsed.TotalSeconds;
        }
    }

    static string name(ConsoleKeyInfo k)
    {
        switch (k.Key)
        {
            case ConsoleKey.UpArrow: return "Up";
            case ConsoleKey.DownArrow: return "Down";
            case ConsoleKey.LeftArrow: return "Left";
            case ConsoleKey.RightArrow: return "Right";
            case ConsoleKey.Spacebar: return "Space";
            case ConsoleKey.Enter: return "Enter";
            case ConsoleKey.Backspace: return "Backspace";
            case ConsoleKey.Tab: return "Tab";
            case ConsoleKey.Escape: return "Escape";
        }
        return k.KeyChar == '\0' ? "" : k.KeyChar.ToString();
    }

    // Piped input: characters, with ESC [ A/B/C/D for the arrows; newline is Enter, tab is Tab.
    static void readpiped()
    {
        var input = Console.In;
        int c;
        while ((c = input.Read()) >= 0)
        {
            string key;
            if (c == 27)
            {
                if (input.Peek() != '[') key = "Escape";
                else
                {
                    input.Read();
                    int d = input.Read();
                    key = d == 'A' ? "Up" : d == 'B' ? "Down" : d == 'C' ? "Right" : d == 'D' ? "Left" : "";
                }
            }
            else if (c == '\r') continue;
            else if (c == '\n') key = "Enter";
            else if (c == '\t') key = "Tab";
            else if (c == ' ') key = "Space";
            else if (c == 8 || c == 127) key = "Backspace";
            else key = ((char)c).ToString();
            queue.Enqueue(key);
        }
        ended = true;
    }
}
