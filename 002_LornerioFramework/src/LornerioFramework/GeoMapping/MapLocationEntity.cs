/*
 * A named map entity that can be flagged as the route's starting point; the flag starts false.
 */
using Lornerio.Framework.GeoMapping;

namespace Lornerio.Framework.GeoMapping
{
    public class MapLocationEntity : MapEntity
    {
        private bool _startingpoint = false;

        public bool StartingPoint
        {
            get { return _startingpoint; }
            set { _startingpoint = value; }
        }

        public MapLocationEntity(string name): base(name){ }

    }
}
