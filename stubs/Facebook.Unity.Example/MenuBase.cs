/*
 * Stand-in for the Facebook SDK's example menu support (Facebook.Unity.Example): MenuBase draws
 * its GetGui when the frame runs OnGUI, Button(label) is true when the start pressed that label
 * (`gui LABEL`), HandleResult shows a result in the log; LogView.AddLog logs; Constants.IsMobile.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal abstract class MenuBase : MonoBehaviour
    {
        // the label the start pressed for this frame, and the labels drawn in it
        public static string pressed;
        public static readonly HashSet<string> drawn = new HashSet<string>();

        protected string Status { get; set; }

        protected abstract void GetGui();

        private void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            drawn.Add(label);
            return label == pressed;
        }

        protected void HandleResult(IResult result)
        {
            Status = result.Error == null ? "Success" : "Error";
            LogView.AddLog(Status + ": " + (result.Error ?? result.RawResult));
        }
    }

    internal static class LogView
    {
        public static void AddLog(string log) => Engine.Log(log);
    }

    internal static class Constants
    {
        public static bool IsMobile => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
