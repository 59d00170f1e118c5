/*
 * Checks the save store: values stay in memory until an engine step writes them, supported types
 * come back after a restart, and a load that fails keeps the data already loaded.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
    private string File => Path.Combine(DataPath, "data.sav");

    [Fact]
    public void ValuesSurviveARestart()
    {
        SaveManager.SetInt("i", 7);
        SaveManager.Set("f", 1.5f);
        SaveManager.Set("b", true);
        SaveManager.Set("s", "x");
        SaveManager.Set("d", 2.5);
        SaveManager.Set("l", 1L << 40);
        var other = new object();
        SaveManager.Set("o", other);
        // Setting values does not write the file yet.
        Assert.Equal(0, new FileInfo(File).Length);
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { Engine.Step(); }
        finally { Console.SetOut(console); }
        // The step logs once that 'o' can't be saved, yet keeps it in memory for this run.
        Assert.Single(Regex.Matches(log.ToString(), "'o' can't be saved"));
        Assert.Same(other, SaveManager.Get<object>("o"));

        Engine.Reset();
        Engine.Start(DataPath);

        Assert.Equal(7, SaveManager.GetInt("i"));
        Assert.Equal(1.5f, SaveManager.Get<float>("f"));
        Assert.True(SaveManager.Get<bool>("b"));
        Assert.Equal("x", SaveManager.Get<string>("s"));
        Assert.Equal(2.5, SaveManager.Get<double>("d"));
        Assert.Equal(1L << 40, SaveManager.Get<long>("l"));
        Assert.False(SaveManager.Exist("o"));
    }

    [Fact]
    public void CorruptFileKeepsLoadedData()
    {
        SaveManager.SetInt("a", 1);
        Engine.Step();
        // Writes a count of 2 and a first key, tag and value, then a second entry whose tag byte
        // the loader rejects.
        using (var w = new BinaryWriter(System.IO.File.Create(File)))
        {
            w.Write(2);
            w.Write("b");
            w.Write((byte)0);
            w.Write(5);
            w.Write("c");
            w.Write((byte)9);
        }

        SaveManager._load();

        // The failed load changes nothing: a keeps its value and b never appears.
        Assert.Equal(1, SaveManager.GetInt("a"));
        Assert.False(SaveManager.Exist("b"));
    }
}
