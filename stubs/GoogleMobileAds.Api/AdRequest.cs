// Stand-in for GoogleMobileAds.Api.AdRequest and its Builder (Google Mobile Ads SDK): a request that carries nothing.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
