using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the host in example/ as its command line would, then reads what it printed and left.
public class JobTests
{
    static string Run(params string[] args)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Assert.Equal(0, Host.Main(args));
        return output.ToString();
    }

    static bool Shown(string name)
    {
        return GameObject.all.Find(g => g.name == name).active;
    }

    static string Texture(string name)
    {
        return ((GUITexture)GameObject.Find(name).GetComponent(typeof(GUITexture))).texture.name;
    }

    [Fact]
    public void MenuLoadSeedsTheFirstRunAndKeepsWhatIsSaved()
    {
        Run();
        Assert.Equal(4, PlayerPrefs.GetInt("playerteam"));
        Assert.Equal(1, PlayerPrefs.GetInt("oppentsteam"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Run("playerteam=7", "sound=0");
        Assert.Equal(7, PlayerPrefs.GetInt("playerteam"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
    }
}
