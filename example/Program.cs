// Starts the game: plays each line typed on standard input and prints what the screen shows.
using System;

Game game = new Game ();
string line;
while (!game.ended && (line = Console.ReadLine ()) != null)
	Console.Write ("> " + line + "\n" + game.Line (line));
if (game.ended)
	Console.WriteLine ("  (the game has quit)");
