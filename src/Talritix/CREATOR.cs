namespace Talritix
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Incapsulates utilities access for external clients
    /// </summary>
    public static class CREATOR
    {
        /// <summary>
        /// Provides instance of the Talritix utility game framework
        /// </summary>
        /// <returns>Talritix instance</returns>
        public static Talritix GetTalritix() { return TalritixImp.GetInstance(); }
    }
}
