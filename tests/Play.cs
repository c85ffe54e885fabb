using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Runs a test in a fresh copy of the game, so it starts as a new process would, with its own
/// statics and save file; a test of a restart runs twice over the same save file.
/// </summary>
public static class Play
{
    public static int Run;
    public static string Prefs;

    /// <summary>
    /// Outside a fresh copy: runs the calling test in one fresh copy per run and answers true.
    /// </summary>
    public static bool Outside(object test, int runs = 1, [CallerMemberName] string name = null)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Play).Assembly) != AssemblyLoadContext.Default)
        {
            return false;
        }
        string prefs = Path.Combine(Path.GetTempPath(), test.GetType().Name + "." + name + ".json");
        File.Delete(prefs);
        for (int run = 1; run <= runs; run++)
        {
            Fresh copy = new Fresh();
            Assembly tests = copy.LoadFromAssemblyPath(typeof(Play).Assembly.Location);
            tests.GetType("Play").GetField("Run").SetValue(null, run);
            tests.GetType("Play").GetField("Prefs").SetValue(null, prefs);
            Type type = tests.GetType(test.GetType().FullName);
            try
            {
                type.GetMethod(name).Invoke(Activator.CreateInstance(type), null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                copy.Unload();
            }
        }
        return true;
    }

    /// <summary>
    /// Starts the game on the test's save file, with the reels and gambles seeded.
    /// </summary>
    public static void Start(int seed = 1)
    {
        PlayerPrefs.file = Prefs;
        UnityEngine.Random.InitState(seed);
        Host.Start();
    }

    /// <summary>
    /// Runs the commands and answers what the last of them printed.
    /// </summary>
    public static string Do(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
        {
            output = Host.Run(command);
        }
        return output;
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    private class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            if (name.Name == "Game" || name.Name == "Example" || name.Name == "Tests")
            {
                return LoadFromAssemblyPath(path);
            }
            return null;
        }
    }
}
