using System;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The game's static fields live on between tests, as in one launch, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh launch of the program: a new host, and no room size chosen yet (a static that outlives scenes).
public class Session
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    public Session()
    {
        Connection.NumberofPlayers = 0;
        host = new Host(output);
    }

    // Runs the commands, one a line, and gives what the program printed meanwhile.
    public string Do(string commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n'))
            if (!host.Run(line))
                break;
        return output.ToString().Substring(start);
    }

    public T Get<T>(string name)
    {
        return (GameObject.Find(name) ?? GameObject.FindWithTag(name)).GetComponent<T>();
    }

    public string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    public bool Rise(string name)
    {
        object rise;
        return Get<Animator>(name).parameters.TryGetValue("Rise", out rise) && (bool)rise;
    }

    public Vector3 Position(string name)
    {
        return (GameObject.Find(name) ?? GameObject.FindWithTag(name)).transform.position;
    }

    // Where the halos under the picked marble are, Halo1 first.
    public static Vector3[] Halos()
    {
        return Enumerable.Range(1, 12).Select(i => GameObject.Find("Halo" + i)).Where(h => h != null).Select(h => h.transform.position).ToArray();
    }

    public static Vector3 Camera()
    {
        return UnityEngine.Camera.main.transform.position;
    }

    // From the start to the main menu with the question answered and the menu open.
    public const string ToMenu = "wait 8\ntap No\ntap Start\nwait 1";

    // Alice hosts the 2-player room Nest and Bob fills it: the game starts.
    public const string ToGame = "signin Alice\n" + ToMenu + "\ntap Host\ntap 2P\ntype Connection.RoomName Nest\ntap Create\nwait 0.2\njoin Bob\nwait 0.5";
}
