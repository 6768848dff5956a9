using GoogleMobileAds.Api;

/// <summary>
/// Этот класс позволяет настраивать все параметры Talritix Ads и Talritix IAP
/// Параметры, объявленные через константы, являются уникальными.
/// В этом классе уже должны быть указаны корректные параметры, предоставленные технической командой во время инициализации проекта.
/// Случайное изменение значений номинально выделенных констант может привести к сбою Talritix SDK
/// </summary>
public static class TalritixAppConfig
{     
    /// <summary>
    /// Однократная подарочная задержка в секундах
    /// Используется с TalritixImp.GetSecondsToReward и NotifyRewardReceived
    /// Позволяет отслеживать ситуации, когда нужно дать игроку игров{} за {} часов / дней / недель, например, ежедневный подарок
    /// </summary>
    public const int REWARD_DELAY_IN_SECONDS = 7200; //7200  //604800 - week //86400 - day

    /// <summary>
    /// Ссылка на страницу Facebook
    /// Используется TalritixImp.NavigateToFacebookPage
    /// </summary>
    public const string FB_URL = "https://facebook.example/studio";

    /// <summary>
    /// Позиция баннера
    /// </summary>
    public const AdPosition BANNER_POSITION = AdPosition.Bottom;

    /// <summary>
    /// Идентификатор для потребляемого продукта,
    /// Дата создания продукта - 
    /// $0.99 проданных  - 
    /// Не потребительский продукт: 
    /// Дата создания продукта - 
    /// $2.99
    /// </summary>
    public const string IAP_CONSUMABLE = "22337";
    public const string IAP_NO_ADS = "21337";
    public const string IAP_CRYSTALS = "23337";

    // указывается в информации о проекте в созданной учетной записи для этого проекта
    public const string APP_ID = "YOUR_ADMOB_APP_ID";

    // вставленные единицы рекламы при создании описанных проектов в учетной записи
    public const string INTERSTITIAL_PLACEMENT = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public const string REWARDED_PLACEMENT = "YOUR_REWARDED_AD_UNIT_ID";
    public const string BANNER_PLACEMENT = "YOUR_BANNER_AD_UNIT_ID";

    public static readonly string RATE_URL = "market://details?id=com.example.carousel";
}
