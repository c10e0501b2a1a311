// The host: registers the prefabs and the three scenes with the stand-in engine, loads a scene and
// plays it the way a player would (clicks on the scene's buttons), frame by frame.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Game
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>A fresh engine with every prefab and scene registered (no scene loaded yet).</summary>
        public static void Setup()
        {
            Engine.Reset();
            Prefabs.BuildAll();
            Engine.RegisterScene("StartScene", StartScene.Build);
            Engine.RegisterScene("ChooseCommander", ChooseCommanderScene.Build);
            Engine.RegisterScene("GameScene", GameScene.Build);
        }

        public static string ActiveScene => SceneManager.GetActiveScene().name;

        /// <summary>Loads StartScene, as the program's start does.</summary>
        public static void Start()
        {
            SceneManager.LoadScene("StartScene");
            Engine.Step(FrameTime);
        }

        /// <summary>Clicks a button: its onClick runs, as the EventSystem does for a click on a shown, interactable button.</summary>
        public static void Click(Button button)
        {
            if (!button.gameObject.activeInHierarchy || !button.interactable)
                throw new InvalidOperationException("Button " + button.name + " can't be clicked: it is hidden or not interactable");
            button.onClick.Invoke();
        }

        /// <summary>Runs frames until <paramref name="done"/> holds (at most <paramref name="seconds"/>).</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            for (float t = 0f; t < seconds; t += FrameTime)
            {
                if (done()) return true;
                Engine.Step(FrameTime);
            }
            return done();
        }

        /// <summary>Start screen → ChooseCommander through the start button.</summary>
        public static void ToChooseCommander()
        {
            if (ActiveScene != "StartScene") Start();
            Click(GameObject.Find("MainCanvas/StartButton").GetComponent<Button>());
            if (!RunUntil(() => ActiveScene == "ChooseCommander")) throw new InvalidOperationException("ChooseCommander did not load");
            Engine.Step(FrameTime);
        }

        /// <summary>ChooseCommander → GameScene through its start button, with the commander it offers.</summary>
        public static void ToGameScene()
        {
            if (ActiveScene != "ChooseCommander") ToChooseCommander();
            Click(GameObject.Find("MainCanvas/StartButton").GetComponent<Button>());
            if (!RunUntil(() => ActiveScene == "GameScene")) throw new InvalidOperationException("GameScene did not load");
            Engine.Run(0.5f, FrameTime);
            // A first match opens with the tutorial, paused; the player pages to its end and closes it.
            TutorialManager tutorial = UnityEngine.Object.FindObjectOfType<TutorialManager>();
            if (tutorial == null) return;
            while (!tutorial.closeBtn.activeInHierarchy) Click(tutorial.nextBtn.GetComponent<Button>());
            Click(tutorial.closeBtn.GetComponent<Button>());
        }

        /// <summary>One line on the match: the commander, gold, buildings, units of each side.</summary>
        public static string MatchSummary()
        {
            if (CommanderManager.instance == null) return "";
            return "Commander " + CommanderManager.instance.currentCommander.id + ", gold " + GoldManager.Instance.currentGold +
                   ", buildings " + BuildingManager.instance.buildingList.Count + ", army units " + UnitManager.instance.armyUnitList.Count +
                   ", enemy units " + UnitManager.instance.enemyUnitList.Count + ".";
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "StartScene";
            float seconds = args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 5f;
            Game.Setup();
            Game.Start();
            if (scene == "ChooseCommander") Game.ToChooseCommander();
            else if (scene == "GameScene") Game.ToGameScene();
            else if (scene != "StartScene") throw new ArgumentException("Unknown scene " + scene);
            Engine.Run(seconds, Game.FrameTime);
            Console.WriteLine("Ran " + seconds + " s of " + Game.ActiveScene + ". " + Game.MatchSummary());
            return 0;
        }
    }
}
