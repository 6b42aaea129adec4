/*
 * Typed map options: GoogleMapOption stores a value and renders it with ToString, while the
 * map-type and zoom subclasses fix the option name and the default value.
 */
namespace Lornerio.Framework.GeoMapping.Engine.Google
{
    public abstract class GoogleMapOption<T> : BaseGoogleMapOption
    {
        private T _value;

        public T Value 
        {
            get 
            {
                return _value;
            }
            set 
            {
                _value = value;
            }
        }

        public GoogleMapOption(string name, T value)
            : base(name)
        {
            _value = value;
        }

        /// <summary>
        /// Calls ToString on the stored value, so a null reference-type value throws. An int zoom
        /// of 8 renders as "8".
        /// </summary>
        protected override string GetValueString()
        {
            return _value.ToString();
        }
    }

    public class GoogleMapTypeOption : GoogleMapOption<GoogleMapType>
    {
        public GoogleMapTypeOption(string name)
            : base(name, GoogleMapType.ROADMAP)
        {

        }

        public GoogleMapTypeOption(string name, GoogleMapType type)
            : base(name, type)
        {

        }

        /// <summary>
        /// Uses the mapTypeId option name. The name-only constructor above defaults to ROADMAP.
        /// </summary>
        public GoogleMapTypeOption(GoogleMapType type)
            : base("mapTypeId", type)
        {

        }

        /// <summary>
        /// Maps each enum member to its Maps API constant. SATTELITE maps to SATELLITE, and any
        /// value outside the four named members falls back to ROADMAP.
        /// </summary>
        protected override string GetValueString()
        {
            string result = string.Empty;
            switch (Value)
            {
                case GoogleMapType.HYBRID:
                    result = "google.maps.MapTypeId.HYBRID";
                    break;
                case GoogleMapType.ROADMAP:
                    result = "google.maps.MapTypeId.ROADMAP";
                    break;
                case GoogleMapType.SATTELITE:
                    result = "google.maps.MapTypeId.SATELLITE";
                    break;
                case GoogleMapType.TERRAIN:
                    result = "google.maps.MapTypeId.TERRAIN";
                    break;
                default:
                    result = "google.maps.MapTypeId.ROADMAP";
                    break;
            }
            return result;
        }
    }

    public class GoogleMapZoomOption : GoogleMapOption<int>
    {
        /// <summary>
        /// Zoom defaults to 8 when only a name is given. The int-only constructor uses the option
        /// name zoom.
        /// </summary>
        public GoogleMapZoomOption(string name)
            : base(name, 8)
        {

        }

        public GoogleMapZoomOption(string name, int zoom)
            : base(name, zoom)
        {
        }

        public GoogleMapZoomOption(int zoom)
            : base("zoom", zoom)
        {
        }
    }
}
