using UnityEngine;

public static class SettingsUtils
{
    public static void EnableSound(AudioSource audioSource, bool enable)
    {
        audioSource.mute = !enable;
    }

    public static void SaveToPref(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static void SaveToPref(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static string GetStringFromPrefs(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static int GetIntFromPrefs(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void Save<T>(string key, T value) where T : SecureData
    {
        SaveToPref(key, JsonUtility.ToJson(value));
    }

    public static T Load<T>(string key) where T : SecureData
    {
        return JsonUtility.FromJson<T>(GetStringFromPrefs(key));
    }
}
