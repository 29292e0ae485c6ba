// Stand-in for GoogleMobileAds.Api.AdSize and AdPosition (Google Mobile Ads SDK): banner size and place, named in the log only.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string m_name;

        private AdSize(string name)
        {
            m_name = name;
        }

        public override string ToString()
        {
            return m_name;
        }
    }

    public enum AdPosition
    {
        Bottom,
    }
}
