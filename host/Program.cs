// The host: builds the scene, then runs one frame per line of standard input and prints the HUD's visible text.
using System;

var player = Scene.Build();
for (string line; (line = Console.ReadLine()) != null;)
{
    Scene.Step(player, line);
    Console.WriteLine(Scene.HudText(player));
}
