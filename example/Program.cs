// The start: the stand-in Unity player takes one command a line from standard input (see README).
using System;

Player.Boot(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Player.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
