// The host's part: loads the scenes, runs the engine on simulated time and turns each line of input into
// what the player or the device does. End of input quits the application.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The data folder comes from GAME_DATA_PATH when that is set, otherwise a
        // motorbike-traffic-game folder under the local application data folder.
        string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "motorbike-traffic-game");
        Host.Reset(dataPath);
        // Scenes are registered before the first LoadLevel, so the name "Loader" already has a
        // builder when it is asked for.
        Scenes.Register();
        Host.LoadLevel("Loader");

        string line;
        // QuitRequested is tested before reading, so no further line is consumed once the game has
        // asked to quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words: "wait  0.5" splits into "wait" and "0.5", and a
            // blank line has no words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "wait":
                    // Invariant culture makes "0.5" mean half a second whatever the machine's
                    // locale.
                    Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "send":
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null) Console.WriteLine("No active object " + words[1]);
                    else if (words.Length > 3 && Contact(target, words[2]) is Type contact)
                    {
                        // Reached only when a script on the target has a one-argument method of
                        // that name taking Collider or Collision; the fourth word then names the
                        // other object, whose collider goes bare or wrapped in a new Collision.
                        // Otherwise the fourth word, or null when there is none, goes as a plain
                        // string argument.
                        Collider other = GameObject.Find(words[3])?.GetComponent<Collider>();
                        if (other == null) Console.WriteLine("No active object with a collider " + words[3]);
                        else Host.SendMessage(target, words[2], contact == typeof(Collision) ? new Collision(other) : (object)other);
                    }
                    else Host.SendMessage(target, words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "key":
                    // The key name must match a KeyCode member exactly; any last word other than
                    // "down" releases the key.
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2] == "down");
                    break;
                case "tilt":
                    Input.SetAcceleration(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0f, 0f));
                    break;
                case "screen":
                    Console.WriteLine("-- " + Application.loadedLevelName);
                    // Labels with empty text are left out of the listing.
                    foreach (UILabel label in Host.Objects.Select(g => g.GetComponent<UILabel>()).Where(l => l != null && l.text != ""))
                        Console.WriteLine(label.name + ": " + label.text);
                    break;
                default:
                    Console.WriteLine("Commands: wait SECONDS, send OBJECT MESSAGE [ARG], key NAME down|up, tilt X, screen");
                    break;
            }
        }
        // End of input quits here, unless the game has already quit.
        if (!Host.QuitRequested) Host.Quit();
    }

    /// <summary>Collider or Collision when a script on the object takes that contact as the message's argument.</summary>
    private static Type Contact(GameObject target, string message)
    {
        // Searches the methods of every component on the object, of any visibility, for one named
        // as the message with a single parameter, and returns the first such parameter type that
        // is Collider or Collision; null when none is.
        return target.GetComponents<Component>()
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == message && m.GetParameters().Length == 1)
            .Select(m => m.GetParameters()[0].ParameterType)
            .FirstOrDefault(t => t == typeof(Collider) || t == typeof(Collision));
    }
}
