// The start: plays the engine's part in a console. It loads SelectRace (or the scene named as the
// argument), runs one frame, then reads commands from standard input until it ends or the game quits.
using System;
using UnityEngine;

var runner = new Runner(args.Length > 0 ? args[0] : "SelectRace");
string line;
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
    Console.Write(runner.Run(line));
