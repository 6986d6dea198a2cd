/*
 * Wraps Shell for the tests. Each Play loads one scene, runs commands against it and collects
 * everything printed in a StringWriter. Tests chain Do calls and check results by counting whole
 * output lines. Parallel test runs are switched off for the assembly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene through the host and plays commands on it, keeping what was printed.</summary>
public class Play
{
    readonly StringWriter output = new StringWriter();
    readonly Shell shell;

    public Play(string scene)
    {
        shell = new Shell(output);
        Assert.True(shell.Load(scene));
    }

    public string Output { get { return output.ToString(); } }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            shell.Execute(command);
        }
        return this;
    }

    public static T Get<T>(string path)
    {
        return Shell.Find(path).GetComponent<T>();
    }

    public int Count(string line)
    {
        // Lines are compared whole after trimming, so counting "GOOD CLICK" does not also count
        // "ALI GOOD CLICK".
        return Output.Split('\n').Count(l => l.Trim() == line);
    }
}
