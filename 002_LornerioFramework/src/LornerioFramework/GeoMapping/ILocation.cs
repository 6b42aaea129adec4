/*
 * Internal contract for a settable longitude and latitude pair that can be checked for emptiness.
 */
using Lornerio.Framework.GeoMapping;
using Lornerio.Framework;

namespace Lornerio.Framework.GeoMapping
{
    internal interface ILocation
    {
        double Longitude { set; get; }
        double Latitude { set; get; }

        void SetLocation(double longitude, double latitude);

        bool LocationNullOrEmpty();
    }
}
