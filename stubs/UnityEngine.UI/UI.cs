/*
 * Stand-in for Unity's UI: Text, Image, and Button, whose onClick is what the scene wires.
 */
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Action onClick;
    }
}
