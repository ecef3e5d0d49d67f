// Stand-in for the ad plugin's API: an ad request and its builder.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest(List<string> testDevices)
        {
            TestDevices = testDevices;
        }

        public List<string> TestDevices { get; private set; }

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(testDevices);
            }
        }
    }
}
