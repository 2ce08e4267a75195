// The host's part of the engine: loads Game_start, then reads one command a line until input ends.
using System;

public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && host.Execute(line))
        {
        }
    }
}
