using System;
using System.Globalization;
using UnityEngine;

// Each line of standard input is "SECONDS [KEY...]": the keys (KeyCode names) are held for that
// many seconds of frames, then the scene is printed. The first argument is the passenger count.
Scene scene = Scene.Build(args.Length > 0 ? int.Parse(args[0]) : 4);
scene.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    scene.Run(float.Parse(words[0], CultureInfo.InvariantCulture), Array.ConvertAll(words[1..], Enum.Parse<KeyCode>));
    scene.Print();
}
