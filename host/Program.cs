using System;
using System.Globalization;

// The start: builds the scene, then runs each typed line and prints the state after it.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine(scene.Run(line));
}
