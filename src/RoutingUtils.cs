/*
 * Opens the rating page and Facebook page addresses held in TalritixAppConfig through
 * Application.OpenURL.
 */
using UnityEngine;

public static class RoutingUtils
{
    public static void RequestRate()
    {
        Application.OpenURL(TalritixAppConfig.RATE_URL);      
    }

    public static void RequestFacebook()
    {
        Application.OpenURL(TalritixAppConfig.FB_URL);
    }
}
