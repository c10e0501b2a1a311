// The game's prefabs, built in code (Unity keeps them as assets; the host's part here). Every row
// of Table/Unit, Table/Building and Table/Commander becomes a prefab with the component its path's
// last part names (or the type PrefabList maps that name to), in the structure the scripts look up,
// registered as Resources "Prefabs/<path>". PrefabList then sets what the tables don't hold: the
// references between prefabs and the inspector values. Art is blank.
using System;
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    public static class Prefabs
    {
        static readonly Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
        static Transform art;

        /// <summary>Prefab names that are not the name of their component's class.</summary>
        public static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        public static void BuildAll()
        {
            byPath.Clear();
            byName.Clear();
            art = Engine.NewPrefab("Art").transform;
            PrefabList.MapTypes();
            foreach (string[] row in Rows("Table/Unit")) Add(row[1], MakeUnit(TypeFor(row[1])));
            foreach (string[] row in Rows("Table/Building")) Add(row[1], MakeBuilding(TypeFor(row[1]), RaceOf(row[1])));
            foreach (string[] row in Rows("Table/Commander")) Add(row[1], MakeCommander(TypeFor(row[1])));
            PrefabList.Configure();
        }

        /// <summary>The data rows of a table in src/Resources, split into cells.</summary>
        public static IEnumerable<string[]> Rows(string table)
        {
            string[] lines = Resources.Load<TextAsset>(table).text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
                if (lines[i].Trim().Length > 0) yield return lines[i].Trim().Split(',');
        }

        static void Add(string path, GameObject prefab)
        {
            Engine.RegisterPrefab("Prefabs/" + path, prefab);
            byPath[path] = prefab;
            byName[prefab.name] = prefab;
        }

        static string NameOf(string path) => path.Substring(path.LastIndexOf('/') + 1);

        static Type TypeFor(string path)
        {
            string name = NameOf(path);
            if (Types.TryGetValue(name, out Type t)) return t;
            t = typeof(Unit).Assembly.GetType(name);
            if (t == null) throw new InvalidOperationException("No component type for prefab " + path);
            return t;
        }

        // The shop folders hold one race each; other buildings take their race from PrefabList.
        static int RaceOf(string path) => path.Contains("/DemonCommon/") ? 2 : path.Contains("/GoblinCommon/") ? 3 : 1;

        /// <summary>The prefab at Prefabs/<paramref name="path"/>, or of that name.</summary>
        public static GameObject Get(string pathOrName) =>
            byPath.TryGetValue(pathOrName, out GameObject go) || byName.TryGetValue(pathOrName, out go)
                ? go : throw new KeyNotFoundException("No prefab " + pathOrName);

        public static T Get<T>(string pathOrName) where T : Component => Get(pathOrName).GetComponent<T>();

        public static bool Has(string pathOrName) => byPath.ContainsKey(pathOrName) || byName.ContainsKey(pathOrName);

        public static IEnumerable<GameObject> All => byPath.Values;

        // ---- structures ----

        static GameObject Root(string name, Type type, out Component main)
        {
            GameObject root = Engine.NewPrefab(name);
            root.layer = LayerMask.NameToLayer("Unit");
            main = Engine.AddComponent(root, type);
            return root;
        }

        static GameObject Child(Transform parent, string path)
        {
            Transform t = parent;
            foreach (string part in path.Split('/'))
                t = t.Find(part) ?? Blanks.Child(t, part).transform;
            return t.gameObject;
        }

        static T Child<T>(Transform parent, string path) where T : Component =>
            Child(parent, path).GetComponent<T>() ?? Child(parent, path).AddComponent<T>();

        // A slider with its Fill Area/Fill image, as Unity's default slider.
        static Slider SliderAt(Transform parent, string path)
        {
            Slider slider = Child<Slider>(parent, path);
            Child<Image>(slider.transform, "Fill Area/Fill");
            return slider;
        }

        /// <summary>A unit: the Unit subclass, a collider on layer Unit, a NavMeshAgent, and Sprite, Circle/RedCircle, Circle/BlueCircle, Canvas/Slider/Fill Area/Fill, FirePoint.</summary>
        public static GameObject MakeUnit(Type type, string name = null)
        {
            GameObject root = Root(name ?? type.Name, type, out Component main);
            root.AddComponent<CircleCollider2D>().radius = 0.3f;
            root.AddComponent<NavMeshAgent>();
            Child<Animator>(root.transform, "Sprite");
            Child<SpriteRenderer>(root.transform, "Sprite").sprite = Blank<Sprite>("sprite");
            Child(root.transform, "Circle/RedCircle");
            Child(root.transform, "Circle/BlueCircle");
            SliderAt(root.transform, "Canvas/Slider");
            Child(root.transform, "FirePoint");
            Blanks.Fill(main, root.transform, true);
            return root;
        }

        /// <summary>A building: the Building subclass with a Unit beside it, a collider on layer Unit, and the children Building.Awake and BuildingInteraction look up.</summary>
        public static GameObject MakeBuilding(Type type, int race, string name = null)
        {
            GameObject root = Root(name ?? type.Name, type, out Component main);
            Building building = (Building)main;
            building.race = race;
            Unit unit = root.AddComponent<Unit>();
            root.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 1.6f);
            Child<SpriteRenderer>(root.transform, "Sprite").sprite = Blank<Sprite>("sprite");
            Child(root.transform, "Nav");
            GameObject interaction = Child(root.transform, "Interaction");
            interaction.AddComponent<BuildingInteraction>();
            interaction.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 1.6f);
            SliderAt(root.transform, "ProgressCanvas/ProgressBar");
            SliderAt(root.transform, "ProgressCanvas/ProgressBar_dwalf");
            unit.healthSlider = SliderAt(root.transform, "HealthCanvas/HealthBar");
            Child<TextMeshProUGUI>(root.transform, "HealthCanvas/Text");
            Child<TextMeshProUGUI>(root.transform, "HealthCanvas/InputCostText");
            Transform buttons = Child(root.transform, "ButtonCanvas").transform;
            Wire(Child<Button>(buttons, "ButtonSell"), interaction, "Sell");
            Child<TextMeshProUGUI>(buttons, "ButtonSell/Gold");
            Child(buttons, "Text_Drag");
            Child(buttons, "Text_Switch");
            Wire(Child<Button>(buttons, "Button1_run"), interaction, "TurnToRunning");
            Wire(Child<Button>(buttons, "Button1_stop"), interaction, "TurnToShutDown");
            Wire(Child<Button>(buttons, "Button2_run"), interaction, "TurnToRunning");
            Wire(Child<Button>(buttons, "Button2_over"), interaction, "TurnToOverdrive");
            foreach (string switchButton in new[] { "Button1_run", "Button1_stop", "Button2_run", "Button2_over" })
                buttons.Find(switchButton).gameObject.SetActive(false);   // Building.Start shows the switches of dwarf buildings
            Blanks.Fill(main, root.transform, true);
            return root;
        }

        static void Wire(Button button, GameObject target, string method) =>
            Wiring.AddPersistentListener(button.onClick, target.GetComponent<BuildingInteraction>(), method);

        /// <summary>A commander: only its Commander subclass (CommanderManager drives it).</summary>
        public static GameObject MakeCommander(Type type)
        {
            GameObject root = Root(type.Name, type, out Component main);
            Blanks.Fill(main, root.transform, true);
            return root;
        }

        /// <summary>A projectile or skill object: <typeparamref name="T"/> with a trigger circle and a Rigidbody2D; not in Resources (scripts reach it through fields).</summary>
        public static T Projectile<T>(string name, float radius = 0.2f) where T : Component
        {
            GameObject root = Engine.NewPrefab(name);
            root.AddComponent<Rigidbody2D>();
            CircleCollider2D collider = root.AddComponent<CircleCollider2D>();
            collider.radius = radius;
            collider.isTrigger = true;
            T main = root.AddComponent<T>();
            Blanks.Fill(main, root.transform, true);
            byName[name] = root;
            return main;
        }

        /// <summary>A visual effect: blank art that goes away after <paramref name="lifetime"/> seconds, as its particle system would.</summary>
        public static GameObject Effect(string name, float lifetime = 1f)
        {
            GameObject root = Engine.NewPrefab(name);
            root.AddComponent<EffectLifetime>().seconds = lifetime;
            byName[name] = root;
            return root;
        }

        /// <summary>Any other prefab made of one component <typeparamref name="T"/>, its UI fields blank.</summary>
        public static T Plain<T>(string name) where T : Component
        {
            GameObject root = Engine.NewPrefab(name);
            T main = root.AddComponent<T>();
            Blanks.Fill(main, root.transform);
            byName[name] = root;
            return main;
        }

        public static T Blank<T>(string name) where T : UnityEngine.Object => (T)Blanks.Make(typeof(T), name, art);
    }

    /// <summary>Stands in for a particle system's "destroy when done": the effect object goes after its time.</summary>
    public sealed class EffectLifetime : MonoBehaviour
    {
        public float seconds = 1f;

        void Start() => Destroy(gameObject, seconds);
    }
}
