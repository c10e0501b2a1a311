// What every scene builder makes the same way: the main camera, the UI canvas (MainCanvas with its
// Middle layer, where GameManager puts the settings panel) and a holder for blank placeholders, a
// manager object whose empty UI fields get blanks, cards, and the codex's cards.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public sealed class SceneKit
    {
        public readonly Transform canvas, middle, blanks;
        public readonly Camera camera;

        public SceneKit()
        {
            GameObject cam = new GameObject("Main Camera");
            camera = cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
            cam.AddComponent<FixedResolutionManager>();
            canvas = new GameObject("MainCanvas").AddComponent<Canvas>().transform;   // a Canvas: the commanders' skill effects look for one
            middle = Blanks.Child(canvas, "Middle").transform;
            blanks = new GameObject("Blanks").transform;
        }

        /// <summary>A new object named <paramref name="name"/> with component <typeparamref name="T"/>, its empty UI fields blank.</summary>
        public T Manager<T>(string name = null) where T : Component
        {
            T c = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
            Blanks.Fill(c, blanks);
            return c;
        }

        /// <summary>A card under <paramref name="parent"/>, of the kind <paramref name="kind"/> sets, clickable.</summary>
        public Card Card(Transform parent, string name, System.Action<Card> kind)
        {
            Card card = Blanks.Child<Card>(parent, name);
            kind(card);
            // The texts sit in a group of their own: Card hides a text's parent row (e.g. the type
            // line), which must not be the card itself.
            Blanks.Fill(card, Blanks.Child(card.transform, "Info").transform);
            card.gameObject.AddComponent<Button>().onClick.AddListener(card.Onclick);
            return card;
        }

        /// <summary>The codex's content: a display card for each building a player can be offered (the
        /// shop and commander buildings of Table/Building), and a card for each unit of Table/Unit and
        /// each relic of Table/Relic, their tips shown on hover.</summary>
        public void Codex(GameObject codex)
        {
            foreach (string[] row in Prefabs.Rows("Table/Building"))
                if (!row[1].Contains("/Other/")) Card(codex.transform, "Building_" + row[0], c => { c.isDisplayCard = true; c.building = Prefabs.Get<Building>(row[1]); });
            foreach (string[] row in Prefabs.Rows("Table/Unit"))
            {
                UnitCard card = Blanks.Child<UnitCard>(codex.transform, "Unit_" + row[0]);
                card.unit = Prefabs.Get<Unit>(row[1]);
                Blanks.Fill(card, card.transform);
            }
            foreach (string[] row in Prefabs.Rows("Table/Relic"))
            {
                RelicCard card = Blanks.Child<RelicCard>(codex.transform, "Relic_" + row[0]);
                card.relic = new Relic { id = int.Parse(row[0]), nameKey = row[3], iconPath = row[4], descKey = row[5], icon = Resources.Load<Sprite>(row[4]),
                                         rewardBuildingCount = int.Parse(row[11]) };
                if (row[10] != "") card.relic.rewardBuilding = Prefabs.Get<Building>("Building/" + row[10]);
                Blanks.Fill(card, card.transform);
            }
        }

        /// <summary>A button on the canvas.</summary>
        public Button Button(string name) => Blanks.Child<Button>(canvas, name);

        /// <summary>The loading screen every scene that changes scenes has.</summary>
        public LoadingManager Loading()
        {
            LoadingManager loading = Manager<LoadingManager>();
            loading.loadingScreen.SetActive(false);
            return loading;
        }
    }
}
