/*
 * Builds the location hierarchy used by the map code. BaseLocation holds coordinates plus a title
 * and a tooltip. BaseAddressLocation adds postal address parts and a construction hook.
 * GeoLocation adds a flag asking for the browser's own position. Address-based locations start at
 * coordinates 0,0, which LocationNullOrEmpty reports as unset, so the Google page generator falls
 * back to the address or to auto-location.
 */
using System.Linq;
using System.Text;

namespace Lornerio.Framework.GeoMapping
{
    public abstract class BaseLocation : ILocation
    {
        private double _latitude;
        private double _longitude;
        private string _tooltip;
        private string _title;

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public string ToolTip
        {
            get { return _tooltip; }
            set { _tooltip = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Coordinates go through SetLocation, which takes longitude before latitude, matching this
        /// constructor's order.
        /// </summary>
        public BaseLocation(double longitude, double latitude, string tooltip, string title)
        {
            SetLocation(longitude, latitude);
            _tooltip = tooltip;
            _title = title;
        }

        public BaseLocation(double longitude, double latitude) 
            : this(longitude, latitude, string.Empty, string.Empty)
        {
        }

        public void SetLocation(double longitude, double latitude)
        {
            _latitude = latitude;
            _longitude = longitude;
        }

        /// <summary>
        /// Zero in both coordinates is the unset marker, so the point 0,0 itself counts as empty.
        /// </summary>
        public bool LocationNullOrEmpty()
        {
            return (_latitude == 0) && (_longitude == 0);
        }
    }

    public abstract class BaseAddressLocation : BaseLocation, IAddress
    {

        private string _adress;
        private string _city;
        private string _postcode;
        private string _country;

        public string Address 
        {
            get
            {
                return _adress;
            }
            set
            {
                _adress = value;
            }
        }

        public string City 
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
            }
        }

        public string PostCode 
        {
            get
            {
                return _postcode;
            }
            set
            {
                _postcode = value;
            }
        }

        public string Country 
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
            }
        }

        public BaseAddressLocation(string adress, string postcode, string city, string country) 
            : this(adress,postcode,city,country,string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Starts at 0,0, so LocationNullOrEmpty stays true until SetLocation is called.
        /// CreateComponents runs last, after the address fields are set but before any derived
        /// constructor body, so overrides cannot rely on state that a derived constructor assigns.
        /// </summary>
        public BaseAddressLocation(string adress, string postcode, string city, string country, string tooltip, string title)
            : base(0,0,tooltip,title)
        {
            _adress = adress;
            _postcode = postcode;
            _city = city;
            _country = country;
            CreateComponents();
        }

        protected virtual void CreateComponents()
        {
        }

        /// <summary>
        /// Each non-empty part is prefixed with a space, and the parts join in address, postcode,
        /// city, country order. The result therefore starts with a space, and it is empty when all
        /// parts are. Example: parts "A", "", "C", "D" give " A C D".
        /// </summary>
        public string CompleteAddress()
        {
            StringBuilder address = new StringBuilder();

            if (!string.IsNullOrEmpty(_adress))
            {
                address.Append(" " + _adress);
            }

            if (!string.IsNullOrEmpty(_postcode))
            {
                address.Append(" " + _postcode);
            }

            if (!string.IsNullOrEmpty(_city))
            {
                address.Append(" " + _city);
            }

            if (!string.IsNullOrEmpty(_country))
            {
                address.Append(" " + _country);
            }

            return address.ToString();
        }
    }

    public class GeoLocation : BaseAddressLocation
    {
        private bool _geolocation;
        public bool AutoLocation
        {
            get
            {
                return _geolocation;
            }
            set
            {
                _geolocation = value;
            }
        }

        /// <summary>
        /// All address parts are empty and the coordinates are 0,0, so only AutoLocation or later
        /// assignments can place this location.
        /// </summary>
        public GeoLocation(bool geolocation, string tooltip, string title)
            : base(string.Empty, string.Empty, string.Empty, string.Empty, tooltip, title)
        {
            _geolocation = geolocation;
        }

        public GeoLocation(bool geolocation) : this(geolocation, string.Empty, string.Empty)
        {
        }

        public GeoLocation(string tooltip): this(true, tooltip, string.Empty)
        {

        }

        /// <summary>
        /// Defaults to AutoLocation true.
        /// </summary>
        public GeoLocation(): this(true, string.Empty,string.Empty)
        {

        }
    }
}
