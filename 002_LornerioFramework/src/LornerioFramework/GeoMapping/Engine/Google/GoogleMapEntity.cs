/*
 * Turns one MapEntity into a JavaScript snippet that declares a google.maps.Marker variable on the
 * map. When needed, it also adds a follow-up call that positions the marker by geolocation or by
 * geocoding an address. Render is the entry point: it derives the variable name from the entity's
 * Name and lets AddLocation choose the position line and the follow-up call. Text goes through
 * JsString before it is placed in single-quoted literals.
 */
using System;
using System.Globalization;
using System.Text;

namespace Lornerio.Framework.GeoMapping.Engine.Google
{
    class GoogleMapEntity
    {
        private MapEntity _entity;

        public MapEntity Entity
        {
            get 
            {
                return _entity;
            }
            set
            {
                _entity = value;
            }
        }

        public string MarkerName
        {
            get
            {
                string result = string.Empty;
                if (_entity != null)
                {
                    result = MarkerIdentifier();
                }
                else
                {
                    throw new NullReferenceException("Entity Null Reference");
                }
                return result;
            }
        }

        public GoogleMapEntity(MapEntity entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// Builds a JavaScript identifier from "Marker" plus the name. Spaces are dropped; ASCII
        /// letters, digits, '_' and '$' are kept; any other character becomes '_' and four
        /// uppercase hex digits. Example: "Café 1" gives "MarkerCaf_00E91". Names that differ only
        /// in spaces yield the same identifier.
        /// </summary>
        private string MarkerIdentifier()
        {
            StringBuilder name = new StringBuilder("Marker");
            foreach (char c in _entity.Name)
            {
                if (c == ' ')
                {
                    continue;
                }
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_' || c == '$')
                {
                    name.Append(c);
                }
                else
                {
                    name.Append('_').Append(((int)c).ToString("X4"));
                }
            }
            return name.ToString();
        }

        private static string JsString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            StringBuilder encoded = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"')
                {
                    encoded.Append('\\').Append(c);
                }
                else if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                {
                    encoded.Append("\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    encoded.Append(c);
                }
            }
            return encoded.ToString();
        }

        /// <summary>
        /// Appends the position property and returns the script to run once the marker exists, or
        /// an empty string when explicit coordinates are used. AutoLocation takes precedence over
        /// coordinates. Coordinates of 0,0 fall back to geocoding CompleteAddress, with fixed
        /// default coordinates as the interim position.
        /// </summary>
        private string AddLocation(StringBuilder htmldoc)
        {
            string AddressScript = string.Empty;

            if (_entity.AutoLocation)
            {
                htmldoc.AppendLine("			position: new google.maps.LatLng(48.858547, 2.294458),");
                AddressScript = "SetGeoLocationMarker(" + MarkerIdentifier() + ");";
            }
            else
            {
                if (!_entity.LocationNullOrEmpty())
                {
                    // Invariant culture keeps '.' as the decimal separator, so 2.5 is never
                    // written as 2,5 on systems that use a comma.
                    htmldoc.AppendLine("			position: new google.maps.LatLng(" + _entity.Latitude.ToString("G", CultureInfo.InvariantCulture) + ","+ _entity.Longitude.ToString("G", CultureInfo.InvariantCulture) +"),");
                }
                else
                {
                    htmldoc.AppendLine("			position: new google.maps.LatLng(48.858547, 2.294458),");
                    AddressScript = "SetPosMarkerAddress('" + JsString(_entity.CompleteAddress()) + "', " + MarkerIdentifier() + ");";
                }
            }

            return AddressScript;
        }

        public string Render()
        {
            StringBuilder htmldoc = new StringBuilder();
            string addressscript = string.Empty;

            if (_entity != null)
            {
                htmldoc.AppendLine("var " + MarkerIdentifier() + " = new google.maps.Marker({");

                addressscript = AddLocation(htmldoc);
                
                htmldoc.AppendLine("map: map,");

                if (!string.IsNullOrEmpty(_entity.Icon))
                {
                    htmldoc.AppendLine("icon: '" + JsString(_entity.Icon) + "',");
                }
                // Title is the last property, so it carries no trailing comma. The follow-up call
                // is appended after the closing brace because it refers to the marker variable.
                htmldoc.AppendLine("title: '" + JsString(_entity.Title) + "'");
                htmldoc.AppendLine("});");
                htmldoc.AppendLine(addressscript);
            }
            else
            {
                throw new NullReferenceException("Entity Null Reference");
            }

            return htmldoc.ToString();
        }
        
    }
}
