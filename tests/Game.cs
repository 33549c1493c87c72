using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as play/ builds it and drives it with the start's commands.</summary>
public abstract class Game
{
    /// <summary>From the start of Level1: the girl walks to the container, opens it and takes the EMP.</summary>
    protected static readonly string[] TakeEmp = { "RightArrow 80", "Space", "wait 31", "RightArrow 10" };

    /// <summary>With the EMP: the lights go off and the creature goes through the vent to the bedroom.</summary>
    protected static readonly string[] ToBedroom = { "E", "LeftArrow 30", "Space", "wait 100" };

    /// <summary>In the bedroom: the scientist throws the keycard and the creature goes back up.</summary>
    protected static readonly string[] ThrowCard = { "RightArrow 200", "Space", "wait 300", "LeftArrow 200", "Space", "wait 100" };

    readonly StringWriter output = new StringWriter();
    int read;

    protected string Play(string scene, params string[][] routes)
    {
        Engine.Out = output;
        Scenes.Register();
        Engine.Load(scene);
        foreach (var route in routes) Run(route);
        return output.ToString();
    }

    /// <summary>What was printed since the last run, the commands' output last; no exception may show in it.</summary>
    protected string Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
        var printed = output.ToString().Substring(read);
        read += printed.Length;
        Assert.DoesNotContain("Exception", printed);
        return printed;
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
