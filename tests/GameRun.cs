using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// One run of the built example in a process of its own, on its own data folder, fed commands as
/// a player types them.
/// </summary>
sealed class GameRun : IDisposable
{
    public readonly string Data;
    public readonly List<string> Output = new List<string>();
    private readonly Process process;
    private readonly bool ownsData;

    public GameRun(string data = null)
    {
        ownsData = data == null;
        Data = data ?? Path.Combine(Path.GetTempPath(), "tower-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(Data, "tmp"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8
        };
        start.Environment["XDG_DATA_HOME"] = Data;
        start.Environment["TMPDIR"] = Path.Combine(Data, "tmp");
        process = Process.Start(start);
    }

    public string SaveFile(string name)
    {
        return Path.Combine(Data, "RainbowTower", name);
    }

    public bool Exited
    {
        get { return process.WaitForExit(5000); }
    }

    /// <summary>
    /// What the command printed: the lines after its echo, up to the echo of a blank line sent
    /// after it.
    /// </summary>
    public List<string> Send(string command)
    {
        process.StandardInput.Write(command + "\n\n");
        process.StandardInput.Flush();
        List<string> lines = new List<string>();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && line != "> ")
        {
            Output.Add(line);
            lines.Add(line);
        }
        return lines.SkipWhile(l => l != "> " + command).Skip(1).ToList();
    }

    public List<string> Show()
    {
        return Send("show");
    }

    public static float Number(List<string> show, string start, int word)
    {
        return float.Parse(show.First(l => l.TrimStart().StartsWith(start)).Trim().Split(' ')[word], CultureInfo.InvariantCulture);
    }

    public static List<string[]> Bricks(List<string> show, string state)
    {
        return show.Where(l => l.StartsWith("brick") && l.Contains(state)).Select(l => l.Split(' ')).ToList();
    }

    public void StartRound()
    {
        Send("wait 2");
        Send("click MenuUI/MenuStartUI");
    }

    /// <summary>
    /// Waits up to 10 s for a falling brick and returns the screen then, or null.
    /// </summary>
    private List<string> Falling()
    {
        for (int i = 0; i < 50; i++)
        {
            List<string> show = Show();
            if (Bricks(show, "falling").Count > 0)
            {
                return show;
            }
            Send("wait 0.2");
        }
        return null;
    }

    /// <summary>
    /// Waits until the brick falling at x has landed or gone; a new brick at the same x starts
    /// higher up.
    /// </summary>
    private List<string> UntilGone(string x)
    {
        List<string> show = Show();
        float y = float.MaxValue;
        for (int i = 0; i < 50; i++)
        {
            string[] brick = Bricks(show, "falling").FirstOrDefault(b => b[3] == x && float.Parse(b[5], CultureInfo.InvariantCulture) <= y);
            if (brick == null)
            {
                break;
            }
            y = float.Parse(brick[5], CultureInfo.InvariantCulture);
            Send("wait 0.1");
            show = Show();
        }
        return show;
    }

    /// <summary>
    /// Moves the tower's top (or the paddle) under the next brick and waits until it has landed.
    /// </summary>
    public List<string> Catch()
    {
        Falling();
        Send("wait 0.6");
        List<string> show = Show();
        string falling = Bricks(show, "falling")[0][3];
        List<string[]> settled = Bricks(show, "settled");
        float top = settled.Count == 0 ? Number(show, "paddle x", 2)
            : float.Parse(settled.OrderBy(b => float.Parse(b[5], CultureInfo.InvariantCulture)).Last()[3], CultureInfo.InvariantCulture);
        float pixels = (float.Parse(falling, CultureInfo.InvariantCulture) - top) * 1080 / (2 * Number(show, "camera size", 2) * 0.5625f);
        Send(FormattableString.Invariant($"drag 540 {540 + pixels}"));
        return UntilGone(falling);
    }

    /// <summary>
    /// Moves the paddle to the far side from the next brick and waits until the brick is gone;
    /// false when no brick came.
    /// </summary>
    public bool Dodge()
    {
        List<string> show = Falling();
        if (show == null)
        {
            return false;
        }
        string falling = Bricks(show, "falling")[0][3];
        Send(falling.StartsWith("-") ? "drag 540 4000" : "drag 540 -3000");
        UntilGone(falling);
        return true;
    }

    public void Dispose()
    {
        process.StandardInput.Close();
        if (!process.WaitForExit(10000))
        {
            process.Kill();
        }
        if (ownsData)
        {
            Directory.Delete(Data, true);
        }
    }
}
