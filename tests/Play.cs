// What every test shares: a new play session and the player's commands, as the example runs them.
using System.Linq;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    /// <summary>
    /// Each test gets a new session and a store that refuses every payment, so purchases grant
    /// nothing unless a test replaces Store.Pays.
    /// </summary>
    protected Play()
    {
        Boot.Start();
        Store.Pays = id => false;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string done = Commands.Run(command);
            // A reply starting with "no ", "cannot" or "nothing" fails the test, and the reply
            // becomes the failure message.
            Assert.False(done.StartsWith("no ") || done.StartsWith("cannot") || done.StartsWith("nothing"), done);
        }
    }

    protected static bool Shown(string root)
    {
        // Only active roots count, and clones match their name once the "(Clone)" suffix is
        // removed.
        return Host.Roots().Any(r => r.activeSelf && r.name.Replace("(Clone)", "") == root);
    }

    protected static string Texts()
    {
        return Commands.Screen();
    }

    protected static T Live<T>() where T : Component
    {
        // Returns the T from the last object in Host.All() order that has one, or null if none do.
        return Host.All().Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
    }
}
