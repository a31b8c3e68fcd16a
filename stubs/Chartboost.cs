// Stand-in for the Chartboost SDK, an ad service that isn't rebuilt: the one call that shows an
// interstitial, which prints that it showed one.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string m_Name;

        CBLocation(string name)
        {
            m_Name = name;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("Chartboost: interstitial shown at " + location);
        }
    }
}
