/*
 * Stand-in for the GameAnalytics SDK: each event is logged with its values; nothing is sent.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Engine.Log("analytics: initialized");

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
            => Engine.Log("analytics: progression " + progressionStatus + " " + progression01);

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
            => Engine.Log("analytics: progression " + progressionStatus + " " + progression01 + " score " + score);

        public static void NewDesignEvent(string eventName) => Engine.Log("analytics: design " + eventName);

        public static void NewDesignEvent(string eventName, float eventValue) => Engine.Log("analytics: design " + eventName + " " + eventValue);

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
            => Engine.Log("analytics: business " + amount + " " + currency + " " + itemId);

        public static void NewErrorEvent(GAErrorSeverity severity, string message) => Engine.Log("analytics: error " + severity + " " + message);
    }
}
