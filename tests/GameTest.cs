using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as the game does: a reset engine with the scenes of the start.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Playercontrol.listEnemy.Clear();
        AdClock.Clear();
        Scenes.Register();
    }

    protected static MenuControl LoadMenu()
    {
        Application.LoadLevel("Menu");
        Engine.RunFrames(1);
        return MenuControl.Instance;
    }

    /// <summary>From the menu into level n, through the countdown.</summary>
    protected static Playercontrol PlayLevel(int n)
    {
        LoadMenu();
        Application.LoadLevel("Level" + n);
        Engine.RunFrames(1);
        Assert.True(RunUntil(() => Playercontrol.Instance.stateMatch == MatchState.Playing));
        return Playercontrol.Instance;
    }

    protected static bool RunUntil(Func<bool> done, int maxFrames = 1000)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Engine.RunFrames(1);
        return done();
    }

    protected static T[] All<T>() { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

    protected static EnemyControl Enemy(int i) { return Playercontrol.listEnemy[i]; }

    /// <summary>A part by its path under the fighter, such as "hand_r/hand_2".</summary>
    protected static GameObject Part(Component fighter, string path)
    {
        Transform t = fighter.transform;
        foreach (string name in path.Split('/')) t = t.FindChild(name);
        return t.gameObject;
    }

    protected static Collision2D Contact(GameObject other)
    {
        return new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { point = other.transform.position } } };
    }

    /// <summary>The host hands the contact of a player part with an enemy part to the player part.</summary>
    protected static void Hit(string playerPart, EnemyControl enemy, string enemyPart)
    {
        Part(Playercontrol.Instance, playerPart).SendMessage("OnCollisionEnter2D", Contact(Part(enemy, enemyPart)));
    }

    /// <summary>Pushes the joystick by an offset from its centre.</summary>
    protected static ButtonControl Push(float x, float y)
    {
        ButtonControl joystick = ButtonControl.Instance;
        Input.mousePosition = joystick.transform.position + new Vector3(x, y, 0);
        joystick.onPointEnter();
        return joystick;
    }
}

/// <summary>Clears the one-minute gap between ads that Playercontrol keeps across scenes.</summary>
class AdClock : Playercontrol
{
    public static void Clear() { timeShowAds = 0; }
}
