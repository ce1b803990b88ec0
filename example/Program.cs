// Starts the game: dotnet run --project example [--screen WIDTHxHEIGHT] [--prefs FILE], then one
// command a line (tap, wait N, click NAME, type NAME TEXT, show); the screen is printed after each.
using System;
using UnityEngine;

string screen = "1080x1920", prefs = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--screen") screen = args[i + 1];
    if (args[i] == "--prefs") prefs = args[i + 1];
}
var size = screen.Split('x');
Host.Start(int.Parse(size[0]), int.Parse(size[1]), prefs);
Console.Write(Host.Screen());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    Host.Command(line);
    Console.Write(Host.Screen());
}
