// A start of the program for one test: the process-wide state of the game, the stand-ins and the
// example is put back as a new process would have it, the data folder is a new one (or the last
// one, for a new start of the same player), and the example's Player runs the typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Session
    {
        static List<KeyValuePair<FieldInfo, object>> initial;
        readonly StringWriter output = new StringWriter();
        public readonly string Data;
        public Player Player;

        // saved: what the player's data holds before the start, as key and value pairs.
        public Session(params object[] saved) : this(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")), saved) { }

        Session(string data, object[] saved)
        {
            Data = data;
            Reset();
            Host.Out = output;
            UnityEngine.Random.InitState(1);
            Application.persistentDataPath = Data;
            for (int i = 0; i + 1 < saved.Length; i += 2)
            {
                string key = (string)saved[i];
                if (saved[i + 1] is int n) PreviewLabs.PlayerPrefs.SetInt(key, n);
                else if (saved[i + 1] is bool b) PreviewLabs.PlayerPrefs.SetBool(key, b);
                else PreviewLabs.PlayerPrefs.SetString(key, (string)saved[i + 1]);
            }
            PreviewLabs.PlayerPrefs.Flush();
        }

        public Session Start(bool online = true)
        {
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            Player = new Player(Data);
            Player.Start();
            return this;
        }

        // The same player starting the program again.
        public Session Restart() { return new Session(Data, new object[0]).Start(); }

        public string Do(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string command in commands) Player.Execute(command);
            return output.ToString().Substring(from);
        }

        public string Output { get { return output.ToString(); } }

        public static T Find<T>() where T : Component
        {
            return Host.Objects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public static int Saved(string key) { return PreviewLabs.PlayerPrefs.GetInt(key); }

        // What the data folder holds on disk, read the way a new start reads it.
        public string SavedOnDisk(string key)
        {
            string file = Path.Combine(Data, "PlayerPrefs.txt");
            string line = File.ReadAllLines(file).FirstOrDefault(l => l.Split('\t')[1] == key);
            return line?.Split('\t')[2];
        }

        public void NoErrors() { Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors)); }

        // Static fields go back to what they held when their types were first set up; collections
        // are emptied.
        static void Reset()
        {
            Assembly[] assemblies = { typeof(Player).Assembly, typeof(AdsManager).Assembly, typeof(Host).Assembly };
            if (initial == null)
            {
                initial = new List<KeyValuePair<FieldInfo, object>>();
                foreach (Type type in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> entry in initial)
            {
                object value = entry.Value;
                if (value is IEnumerable && !(value is string) && !(value is Array))
                {
                    value.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
                }
                if (!entry.Key.IsInitOnly) entry.Key.SetValue(null, value);
            }
        }
    }
}
