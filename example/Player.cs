// The host: does Unity's part for the game's scripts. It registers the scenes the game loads, builds
// the first one, runs the frame loop at a fixed frame time and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public sealed class Player
    {
        // What a drag does to a scroll view or scrollbar: begin, move by an amount, end.
        public sealed class Drag
        {
            public Action begin, end;
            public Action<float> move;
        }

        public static readonly Dictionary<string, Drag> drags = new Dictionary<string, Drag>(StringComparer.OrdinalIgnoreCase);

        // Buttons that act when the finger goes down on them and stay held (a drag starts there).
        public static readonly HashSet<string> holdButtons = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static readonly string[] touchTags = { "Monster", "CoinGift", "BubbleCoin", "GiftBox", "Gasoline", "Tutorial" };

        public Player(string dataFolder)
        {
            Application.persistentDataPath = dataFolder;
            Host.RegisterScene("Loading", FirstScene.Build);
            Host.RegisterScene("MainMenu", MainMenuScene.Build);
            Host.RegisterScene("LevelSelection", LevelSelectionScene.Build);
            Host.RegisterScene("Game", GameScene.Build);
            Host.RegisterScene("ShopMenu", ShopScene.Build);
        }

        public void Start()
        {
            Host.LoadFirstScene("Loading");
            Host.Frame();
        }

        public const string Help =
            "help                 this list\n" +
            "press NAME           press a button on screen\n" +
            "tap X Y              tap the world at X,Y (shoot, collect)\n" +
            "hold X Y             put the finger down at X,Y and keep it there\n" +
            "move X Y             move the held finger to X,Y\n" +
            "release              lift the finger\n" +
            "drag NAME AMOUNT     drag a scroll view or scrollbar by AMOUNT\n" +
            "back                 the back key\n" +
            "wait SECONDS         let the game run\n" +
            "net on|off           switch the device's connection\n" +
            "show                 what the screen holds\n" +
            "quit                 leave the game";

        static Vector2 pointer;

        // Runs one typed command; false once the game has quit.
        public bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return !Host.QuitRequested;
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0].ToLowerInvariant())
            {
                case "help": Host.Log(Help); break;
                case "press": Press(rest); break;
                case "tap":
                    Pointer(words, true);
                    Host.Frame();
                    Input.SetPointer(pointer, false);
                    Host.Frame();
                    break;
                case "hold": Pointer(words, true); Host.Frame(); break;
                case "move": Pointer(words, true); Host.Frame(); break;
                case "release": Input.SetPointer(pointer, false); Host.Frame(); break;
                case "drag": DragBy(words); break;
                case "back": Input.PressKey(KeyCode.Escape); Host.Frame(); break;
                case "wait": Host.Run(Number(words, 1)); break;
                case "net":
                    Application.internetReachability = words.Length > 1 && words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    Host.Frame();
                    break;
                case "show": Show(); break;
                case "quit": Host.Quit(); break;
                default: Host.Log("Unknown command '" + words[0] + "'; type help"); break;
            }
            return !Host.QuitRequested;
        }

        static float Number(string[] words, int index)
        {
            if (words.Length <= index || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                throw new FormatException("'" + words[0] + "' needs a number; type help");
            return value;
        }

        static void Pointer(string[] words, bool held)
        {
            if (words.Length > 2) pointer = new Vector2(Number(words, 1), Number(words, 2));
            Input.SetPointer(pointer, held);
        }

        static void Press(string name)
        {
            Button[] named = Visible().SelectMany(go => go.GetComponents<Button>()).Where(b => string.Equals(b.name, name, StringComparison.OrdinalIgnoreCase)).ToArray();
            Button button = named.FirstOrDefault(b => b.enabled && b.interactable);
            if (button != null && holdButtons.Contains(name))
            {
                pointer = button.transform.position;
                Input.SetPointer(pointer, true);
            }
            if (button != null && Host.Press(button)) Host.Frame();
            else Host.Log(named.Length > 0 ? name + " can't be pressed now" : "No button " + name + " on screen");
        }

        static void DragBy(string[] words)
        {
            if (words.Length < 3 || !drags.TryGetValue(words[1], out Drag drag) || GameObject.Find(words[1]) == null)
            {
                Host.Log("Nothing to drag by that name on screen");
                return;
            }
            float amount = Number(words, 2);
            drag.begin?.Invoke();
            Host.Frame();
            for (int i = 0; i < 5; i++)
            {
                drag.move(amount / 5);
                Host.Frame();
            }
            drag.end?.Invoke();
            Host.Frame();
        }

        static IEnumerable<GameObject> Visible() { return Host.Objects().Where(go => go.activeInHierarchy); }

        static string F(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

        public static void Show()
        {
            Host.Log("scene " + Host.ActiveSceneName + ", game time " + F(Time.time) + " s" + (Time.timeScale == 0 ? " (paused)" : ""));
            List<string> buttons = new List<string>(), locked = new List<string>();
            foreach (GameObject go in Visible())
            {
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && text.text != "") Host.Log("text " + go.name + ": " + text.text.Replace("\n", " "));
                TextMesh mesh = go.GetComponent<TextMesh>();
                if (mesh != null && mesh.text != "") Host.Log("text " + go.name + ": " + mesh.text);
                Slider slider = go.GetComponent<Slider>();
                if (slider != null) Host.Log("bar " + go.name + ": " + F(slider.value) + " of " + F(slider.maxValue));
                Scrollbar scrollbar = go.GetComponent<Scrollbar>();
                if (scrollbar != null) Host.Log("scrollbar " + go.name + ": " + F(scrollbar.value));
                Image image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.fillAmount < 1) Host.Log("fill " + go.name + ": " + F(image.fillAmount));
                LineRenderer line = go.GetComponent<LineRenderer>();
                if (line != null && line.enabled) Host.Log("line " + go.name + ": " + line.positions.Length + " points");
                ParticleSystem effect = go.GetComponent<ParticleSystem>();
                if (effect != null && effect.IsAlive()) Host.Log("effect " + go.name);
                Button button = go.GetComponent<Button>();
                if (button != null) (button.enabled && button.interactable ? buttons : locked).Add(go.name);
                Collider2D body = go.GetComponent<Collider2D>();
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (Array.IndexOf(touchTags, go.tag) >= 0 && ((body != null && body.enabled) || (box != null && box.enabled)))
                {
                    Vector3 at = go.transform.position;
                    Monster_Controller monster = go.transform.root.GetComponent<Monster_Controller>();
                    Host.Log("touch " + go.tag + " at " + F(at.x) + " " + F(at.y) + (monster != null ? ", health " + F(monster.healthPower) : ""));
                }
                foreach (AudioSource source in go.transform.root.GetComponent<Monster_Controller>() == null ? go.GetComponents<AudioSource>() : new AudioSource[0])
                {
                    string state = source.isPlaying ? "playing " + source.clip : "not playing";
                    Host.Log("sound " + go.name + ": " + state + (source.mute ? ", muted" : "") + (source.lastOneShot != null ? ", last effect " + source.lastOneShot : ""));
                }
            }
            Host.Log("buttons: " + string.Join(", ", buttons));
            if (locked.Count > 0) Host.Log("buttons that can't be pressed: " + string.Join(", ", locked));
        }
    }
}
