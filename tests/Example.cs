using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the example with typed input, as a person would, and reads what it prints.</summary>
static class Example
{
    /// <summary>The sample tag list, loaded and every marker placed.</summary>
    public const string Loaded = "BuidXin AllRun\nBuidXin RestUrl http://api.example/tags.json\nframes 60\n";

    public static string Run(string input)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var example = Process.Start(start);
        example.StandardInput.Write(input + "\nquit\n");
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return output;
    }

    /// <summary>What each `show` printed of the object NAME, in order.</summary>
    public static string[] Shown(string output, string name) =>
        output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(name + " active=")).ToArray();

    public static int Count(string output, string text) => output.Split(text).Length - 1;
}
