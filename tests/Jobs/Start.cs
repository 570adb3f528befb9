using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the start (example/) as its own process: the commands go to its standard input and
/// what it prints comes back. A command that fails prints "error:", and a script that throws logs
/// "Exception"; either fails the test. A ";" ends a command, except inside quotes.</summary>
static class Start
{
    public static string Run(string commands, string data = null, params string[] options)
    {
        var output = Output(commands, data, options);
        Xunit.Assert.DoesNotContain("\nerror:", output);
        Xunit.Assert.DoesNotContain("Exception", output);
        return output;
    }

    /// <summary>What the start printed, failed commands included.</summary>
    public static string Output(string commands, string data = null, params string[] options)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(data ?? NewFolder());
        foreach (var option in options) info.ArgumentList.Add(option);
        using var process = Process.Start(info);
        process.StandardInput.Write(System.Text.RegularExpressions.Regex.Replace(commands, ";(?=([^\"]*\"[^\"]*\")*[^\"]*$)", "\n") + "\nquit\n");
        process.StandardInput.Close();
        var errors = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEnd();
        if (!process.WaitForExit(120_000)) process.Kill();
        return output + errors.Result;
    }

    public static string NewFolder()
    {
        var path = Path.Combine(Path.GetTempPath(), "gallery-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>The part of the output after the last time a command was echoed.</summary>
    public static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command, StringComparison.Ordinal));
}
