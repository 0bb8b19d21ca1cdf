using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tests share the engine stand-in's one world, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the Player joins it, from a wiped PlayerPrefs and a fixed seed
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
    }

    protected static void Start(int buildIndex) => Player.Load(buildIndex);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Do(command);
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static T Get<T>(string name = "GameManager") => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;

    protected static string LastWarning() => Get<UIManager>().contentPlace.transform.Cast<Transform>()
        .Last(t => t.name == "Warning(Clone)").GetChild(0).GetChild(0).GetComponent<Text>().text;
}
