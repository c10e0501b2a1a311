// Blank placeholders for what a scene or prefab wires in the Unity inspector and the game only shows:
// every empty serialized field of a UI or art type (texts, images, sliders, buttons, panels, sprites,
// sounds) gets a plain object of its own, so the code that fills or shows them runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Blanks
    {
        static readonly Type[] uiTypes =
        {
            typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(Image), typeof(Text), typeof(TMP_Text),
            typeof(TextMeshProUGUI), typeof(TMP_InputField), typeof(TMP_Dropdown), typeof(Slider), typeof(Button),
            typeof(ScrollRect), typeof(Animator), typeof(AudioSource), typeof(Canvas)
        };

        static readonly Type[] assetTypes = { typeof(AudioClip), typeof(Sprite), typeof(Texture2D), typeof(Material) };

        // The game's own widgets a panel holds (tip hovers, gear slots and cards): made with blank UI of their own.
        static readonly Type[] widgetTypes = { typeof(ButtonTipManager), typeof(ButtonTipManager_2), typeof(GearSlotButton), typeof(GearCard), typeof(RelicTipManager) };

        /// <summary>Fills every empty UI/art field of <paramref name="component"/> with a blank under
        /// <paramref name="holder"/>; with <paramref name="artOnly"/> (units, buildings, projectiles), not the
        /// Transform fields, which there are run-time targets.</summary>
        public static void Fill(Component component, Transform holder, bool artOnly = false)
        {
            for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    if (artOnly && typeof(Transform).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(component);
                    Type ft = f.FieldType;
                    if (value is System.Collections.IList list && list.Count == 0 && ft.IsGenericType && IsBlankable(ft.GetGenericArguments()[0]))
                    {
                        for (int i = 0; i < 50; i++) list.Add(Make(ft.GetGenericArguments()[0], f.Name + i, holder));
                    }
                    else if (IsNull(value) && IsBlankable(ft))
                    {
                        f.SetValue(component, Make(ft, f.Name, holder));
                    }
                }
            }
        }

        static bool IsNull(object value) => value == null || (value is UnityEngine.Object o && o == null);

        static bool IsBlankable(Type t) => Array.IndexOf(uiTypes, t) >= 0 || Array.IndexOf(assetTypes, t) >= 0 || Array.IndexOf(widgetTypes, t) >= 0;

        /// <summary>A blank object of type <paramref name="t"/> (a GameObject, a component on a new child of <paramref name="holder"/>, or an asset).</summary>
        public static object Make(Type t, string name, Transform holder)
        {
            if (Array.IndexOf(assetTypes, t) >= 0)
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            GameObject go = new GameObject(name);
            go.transform.SetParent(holder, false);
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
            Type concrete = t == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : t;
            Component c = Engine.AddComponent(go, concrete);
            if (Array.IndexOf(widgetTypes, t) >= 0) Fill(c, go.transform);
            if (c is ButtonTipManager || c is ButtonTipManager_2) go.AddComponent<Button>();
            if (c is ButtonTipManager tip) tip.tooltipPrefab.SetActive(false);      // a tip panel shows only on hover
            if (c is ButtonTipManager_2 tip2) tip2.tooltipPrefab.SetActive(false);
            if (c is TMP_Dropdown dropdown) dropdown.captionText = Child<TextMeshProUGUI>(go.transform, "Caption");
            return c;
        }

        /// <summary>A child of <paramref name="parent"/> named <paramref name="name"/>.</summary>
        public static GameObject Child(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        public static T Child<T>(Transform parent, string name) where T : Component => Child(parent, name).AddComponent<T>();
    }
}
