// The start of the game outside Unity: registers the scenes and prefabs, loads Splash, runs frames in
// simulated time and reads commands from standard input (click, drag, key, wait, show).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// Every frame advances simulated time by one thirtieth of a second, whatever the command.
        /// </summary>
        private const float FrameSeconds = 1f / 30f;

        public static int Main(string[] args)
        {
            Run(Console.In, Console.Out);
            return 0;
        }

        public static void Run(TextReader input, TextWriter output)
        {
            // Output is set before the scenes register and Splash starts, so anything World prints
            // while starting goes to the same writer.
            World.Out = output;
            Scenes.Register();
            World.Start("Splash");
            Continue(input, output);
        }

        /// <summary>Reads and runs commands until the input ends.</summary>
        public static void Continue(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without echo. Every other line
                // is echoed with "> " before its result.
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                output.WriteLine("> " + line);
                // Splitting on spaces with empty entries removed makes runs of spaces act as one.
                // words[0] always exists because the trimmed line is not empty.
                Execute(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), output);
            }
            // Unity writes PlayerPrefs to disk when the player quits.
            PlayerPrefs.Save();
        }

        private static void Execute(string[] words, TextWriter output)
        {
            switch (words[0])
            {
                case "click" when words.Length == 2:
                    Commands.Click(words[1]);
                    Frame();
                    break;
                case "drag" when words.Length == 4:
                    // Drag runs its own frames, so no extra frame follows it.
                    Commands.Drag(words[1], Number(words[2]), Number(words[3]));
                    break;
                case "key" when words.Length == 2:
                    KeyCode key;
                    // A name that does not parse as a KeyCode is reported, but the frame still
                    // runs.
                    if (Enum.TryParse(words[1], out key))
                        Input.PressKey(key);
                    else
                        output.WriteLine("unknown key " + words[1]);
                    Frame();
                    break;
                case "wait" when words.Length == 2:
                    // Number is parsed again on each pass. "wait 1" runs about 30 frames, and 0 or
                    // a negative number runs none.
                    for (var t = 0f; t < Number(words[1]); t += FrameSeconds)
                        Frame();
                    break;
                case "show":
                    // show runs no frame, so it does not move time forward.
                    Display.Show(output);
                    break;
                // A known command with the wrong number of words also lands here.
                default:
                    output.WriteLine("commands: click NAME | drag NAME DX DY | key NAME | wait SECONDS | show");
                    break;
            }
        }

        internal static void Frame()
        {
            World.Frame(FrameSeconds);
        }

        private static float Number(string text)
        {
            // Invariant culture makes "0.5" parse the same on every machine. Text that is not a
            // number throws FormatException out of Execute.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
