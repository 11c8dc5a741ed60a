/*
 * Builds a scene with the first argument's passenger count, or four, then runs and prints it once
 * per input line of seconds and held keys.
 */
using System;
using System.Globalization;
using UnityEngine;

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
