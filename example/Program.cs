using System;
using UnityEngine;

// Plays the scene from typed input: a line a step, its words what is held during it (see README.md).
Game.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    Input.keys.Clear();
    Input.mouseButtons.Clear();
    int frames = 1;
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    for (int n = 0; n < words.Length; n++)
    {
        if (int.TryParse(words[n], out int count))
        {
            frames = count;
        }
        else if (Enum.TryParse(words[n], true, out KeyCode key))
        {
            Input.keys.Add(key);
        }
        else if (words[n].ToLowerInvariant() == "click")
        {
            Input.mouseButtons.Add(0);
        }
        else if (words[n].ToLowerInvariant() == "mouse" && n + 2 < words.Length
            && float.TryParse(words[n + 1], out float x) && float.TryParse(words[n + 2], out float y))
        {
            Input.mousePosition = new Vector3(x, y);
            n += 2;
        }
    }
    for (int n = 0; n < frames; n++)
    {
        Engine.Frame();
    }
    Console.WriteLine(Game.Screen());
}
