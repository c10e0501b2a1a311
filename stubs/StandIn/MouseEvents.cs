// Part of the stand-in engine (stands in for Unity's OnMouse* messages): finds the collider under the
// mouse through the main camera and sends OnMouseOver, OnMouseDown, OnMouseDrag and OnMouseUp to the
// scripts on its object, for the left button, as Unity does.
using UnityEngine;

namespace StandIn
{
    internal static class MouseEvents
    {
        static GameObject pressed;

        internal static void Step()
        {
            Camera cam = Camera.main;
            GameObject hover = null;
            if (cam != null)
            {
                Vector3 world = cam.ScreenToWorldPoint(Input.mousePosition);
                Vector2 point = new Vector2(world.x, world.y);
                // The last made collider under the mouse whose object listens to mouse messages.
                foreach (Collider2D c in Physics2D.active)
                    if (c.ContainsPoint(point) && Listens(c.gameObject)) hover = c.gameObject;
            }
            if (hover != null) Engine.SendMessage(hover, "OnMouseOver");
            if (Input.GetMouseButtonDown(0) && hover != null)
            {
                pressed = hover;
                Engine.SendMessage(pressed, "OnMouseDown");
            }
            else if (pressed != null && Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
            {
                Engine.SendMessage(pressed, "OnMouseDrag");
            }
            if (pressed != null && Input.GetMouseButtonUp(0))
            {
                GameObject released = pressed;
                pressed = null;
                if (released != null) Engine.SendMessage(released, "OnMouseUp");
            }
        }

        static bool Listens(GameObject go)
        {
            foreach (Component c in go.components)
                if (Engine.HasMethod(c.GetType(), "OnMouseDown", 0) || Engine.HasMethod(c.GetType(), "OnMouseOver", 0)) return true;
            return false;
        }

        internal static void Reset() => pressed = null;
    }
}
