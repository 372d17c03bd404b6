using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test's body as example/ runs the game: in a load context of its own, so the game's statics
/// start afresh, on a thread with the 1 MB stack of Unity's main thread on Windows.
/// </summary>
public static class Game
{
    public static StringWriter Out, Err;

    class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true) { }
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }

    /// <summary>The body is a static method or a lambda that captures nothing.</summary>
    public static void Run(Action body)
    {
        Exception failed = null;
        var context = new Fresh();
        var thread = new Thread(() =>
        {
            try
            {
                Assembly copy = context.LoadFromAssemblyPath(typeof(Game).Assembly.Location);
                Type type = copy.GetType(body.Method.DeclaringType.FullName);
                MethodInfo m = type.GetMethod(body.Method.Name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m.Invoke(m.IsStatic ? null : type.GetField("<>9").GetValue(null), null);
            }
            catch (TargetInvocationException e) { failed = e.InnerException; }
        }, 1024 * 1024);
        thread.Start();
        thread.Join();
        context.Unload();
        if (failed != null) throw new Exception(failed.GetType().Name + ": " + failed.Message + "\n" + failed.StackTrace + "\nstderr:\n" + Err);
    }

    /// <summary>A new scene, with saves in a folder of its own, and the commands run on it.</summary>
    public static void Play(string commands)
    {
        Out = new StringWriter();
        Err = new StringWriter();
        Console.SetOut(Out);
        Console.SetError(Err);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        Scene.Build();
        Do(commands);
    }

    public static void Do(string commands)
    {
        foreach (string line in commands.Split('\n')) Program.Execute(line, Out);
    }

    public static characterWalking Player { get { return GameObject.Find("me").GetComponent<characterWalking>(); } }
}
