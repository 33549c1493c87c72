// The start: registers the scenes, loads Menu and runs the commands typed on standard input, one a
// line, until the input ends (see Commands).
using System;
using UnityEngine;

Scenes.Register();
Engine.Load("Menu");
string line;
while ((line = Console.ReadLine()) != null)
{
    Commands.Run(line);
}
