/*
 * A demo screen that logs the standard achievement-unlocked app event with a description
 * parameter, then writes a log line naming the app id.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                Status = "Logged FB.AppEvent";
                // The null argument leaves the event's optional value-to-sum unset.
                FB.LogAppEvent(
                    "fb_mobile_achievement_unlocked",
                    null,
                    new Dictionary<string, object>()
                    {
                        { "fb_description", "Clicked 'Log AppEvent' button" }
                    });
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
