using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the game keep their state in statics, as Unity does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh through the example's driver, as its start command does, and reads what
/// the scenes show.
/// </summary>
public abstract class Play
{
    protected readonly Driver Game = new Driver();

    protected static GameObject Obj(string name) => Driver.Find(name);

    protected static DefaultInfo Info(string name) => Obj(name).GetComponent<DefaultInfo>();

    protected static string SpriteOf(string name) => Obj(name).GetComponent<SpriteRenderer>().sprite.name;

    protected static int Mark => Engine.Lines.Count;

    protected static List<string> Since(int mark) => Engine.Lines.Skip(mark).ToList();

    /// <summary>
    /// Loads a scene as the scene before it would, with the chosen cake.
    /// </summary>
    protected static void Load(string scene, int cake = 1)
    {
        SelectionScene.selectedCake = cake;
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>
    /// One oven round of Scene6 to Scene8, as the Hand shows it, up to the last door shut.
    /// </summary>
    protected void Bake()
    {
        Game.Tap("OvenDoor");
        Game.Wait(4.5f);
        Game.Drag("Shape_3", "Oven");
        Game.Wait(0.5f);
        Game.Tap("OvenDoor");
        Game.Wait(8.5f);
        Game.Tap("OvenDoor");
        Game.Wait(2.5f);
        Game.Drag("Shape_3", "DummyShape");
        Game.Wait(1f);
        Game.Tap("OvenDoor");
        Game.Wait(2.5f);
    }
}
