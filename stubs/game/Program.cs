// Stand-in for the game's own programs (game client, game launcher, FastPing tool, file checker),
// which are not to be had here. The scripts copy it under each name the launcher uses; it appends
// the name it was started as and its arguments to stand-in.log in its folder, then exits.
using System;
using System.IO;
using System.Reflection;

internal static class Program
{
    private static void Main(string[] args)
    {
        string self = Assembly.GetEntryAssembly().Location;
        string line = Path.GetFileName(self) + " " + string.Join(" ", args) + Environment.NewLine;
        File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "stand-in.log"), line);
    }
}
