using System;

// Starts the game at its first scene, then passes on one command a line until the end of input.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Host.Command(line);
}
