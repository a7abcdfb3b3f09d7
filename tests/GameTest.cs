using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in and the game hold static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts clean: a fresh scene, time at zero, its own PlayerPrefs file, the log captured.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected GameTest()
    {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        Host.Reset(prefs);
        Console.SetOut(TextWriter.Synchronized(log));
    }

    public virtual void Dispose()
    {
        Host.Reset();
        Console.SetOut(stdout);
        File.Delete(prefs);
    }

    protected string Log { get { return log.ToString(); } }

    protected static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    /// <summary>The tap NGUI delivers, then one frame.</summary>
    protected static void Click(string path)
    {
        GameObject.Find(path).SendMessage("OnClick");
        Host.Frame();
    }

    protected static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(50);
        Assert.True(done());
    }
}
