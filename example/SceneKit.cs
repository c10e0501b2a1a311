// What every scene builder makes the same way: the main camera, the UI canvas (MainCanvas with its
// Middle layer, where GameManager puts the settings panel) and a holder for blank placeholders, and
// a manager object whose empty UI fields get blanks.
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
