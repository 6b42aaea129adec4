/*
 * Generates a standalone HTML page that shows a Map through the Google Maps JavaScript API and
 * writes it as UTF-8 bytes to a stream. CreateMap builds the text in header, script, footer order.
 * The header opens the head and loads the API, the script defines initialize and the helper
 * functions, and the footer closes the head and adds the map-canvas div. initialize centres the
 * map, applies the Options list, then renders every entity in Map.Entities through
 * GoogleMapEntity. _map and _stream persist across calls: CreateMap(Map) replaces the map,
 * CreateMap(Stream) replaces the stream, and a missing stream becomes a new MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace Lornerio.Framework.GeoMapping.Engine.Google
{
    public class GoogleMaps : IMapEngine
    {
        private Map _map;
        private Stream _stream;
        /// <summary>
        /// Rendered in list order after center inside mapOptions, so each entry has to produce a
        /// valid property for that object literal.
        /// </summary>
        private List<BaseGoogleMapOption> _options;

        public Map Map
        {
            get
            {
                return _map;
            }
            set
            {
                _map = value;
            }
        }

        public Stream Stream
        {
            get
            {
                return _stream;
            }
            set
            {
                _stream = value;
            }
        }

        public List<BaseGoogleMapOption> Options 
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }


        public GoogleMaps() : this(null)
        {

        }

        public GoogleMaps(Map map)
        {
            _map = map;
            _stream = null;
            _options = new List<BaseGoogleMapOption>();
        }

        /// <summary>
        /// Emits the part of initialize that sets latLng. With AutoLocation it sets a fixed default
        /// and then calls GetGeoLocation to recentre on the browser's position. Otherwise non-zero
        /// coordinates are used directly. Failing that, the fixed default is used and
        /// GetCodeAddress geocodes CompleteAddress to recentre.
        /// </summary>
        private void AddCenterLocation(StringBuilder htmldoc)
        {
            if (_map.AutoLocation)
            {
                htmldoc.AppendLine("			latLng = new google.maps.LatLng(48.858547, 2.294458);");
                htmldoc.AppendLine("			GetGeoLocation();");
            }
            else
            {
                if (!_map.LocationNullOrEmpty())
                {
                    htmldoc.AppendLine("			latLng = new google.maps.LatLng(" + _map.Latitude.ToString("G", CultureInfo.InvariantCulture) + "," + _map.Longitude.ToString("G", CultureInfo.InvariantCulture) + ");");
                }
                else
                {
                    htmldoc.AppendLine("			latLng = new google.maps.LatLng(48.858547, 2.294458);");
                    htmldoc.AppendLine("			GetCodeAddress('" + JsString(_map.CompleteAddress()) + "');");
                }
            }
        }

        /// <summary>
        /// Same escaping as GoogleMapEntity.JsString, applied here to the address passed to
        /// GetCodeAddress.
        /// </summary>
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

        private void CreateHeader(StringBuilder htmldoc)
        {
            htmldoc.AppendLine("<!DOCTYPE html>");
            htmldoc.AppendLine("<html>");
            htmldoc.AppendLine("	<head>");
            // The title goes into HTML text, so it is HTML-encoded rather than JavaScript-escaped.
            htmldoc.AppendLine("		<title>" + WebUtility.HtmlEncode(_map.Title) + "</title>");
            htmldoc.AppendLine("		<meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=no\">");
            htmldoc.AppendLine("		<meta charset=\"utf-8\">");
            htmldoc.AppendLine("		<style>");
            // Full-height html, body and canvas let the map-canvas div fill the window; without
            // them the empty div would have zero height.
            htmldoc.AppendLine("			html, body, #map-canvas {");
            htmldoc.AppendLine("				height: 100%;");
            htmldoc.AppendLine("				margin: 0px;");
            htmldoc.AppendLine("				padding: 0px");
            htmldoc.AppendLine("			}");
            htmldoc.AppendLine("		</style>");
            htmldoc.AppendLine("		<script src=\"https://maps.googleapis.com/maps/api/js?v=3.exp&sensor=false\"></script>");
        }

        private void CreateScript(StringBuilder htmldoc)
        {
            htmldoc.AppendLine("	<script>");

            htmldoc.AppendLine("		var latLng;");
            htmldoc.AppendLine("		var map;");
            htmldoc.AppendLine("		var geocoder;");
            htmldoc.AppendLine("		var marker;");
            htmldoc.AppendLine("		var infowindow;\n");

            // bounds is declared and created only when Adjust is set, and only SetPosMarkerAddress
            // uses it, under the same flag.
            if (_map.Adjust)
            {
                htmldoc.AppendLine("		var bounds;\n");
            }

            htmldoc.AppendLine("		function initialize() {");
            AddCenterLocation(htmldoc);
            htmldoc.AppendLine("			var mapOptions = {");
            // There is no line break after center, because each option adds a comma and newline
            // before itself, so the last property has no trailing comma. With zoom 8 and a road
            // map type, the body reads center: latLng, zoom: 8, mapTypeId:
            // google.maps.MapTypeId.ROADMAP.
            htmldoc.Append("				center: latLng");

            for (int i = 0; i < _options.Count; i++)
            {
                htmldoc.Append(",\n");
                htmldoc.Append("				" + _options[i].RenderOption());
            }
            htmldoc.Append("\n");
            htmldoc.AppendLine("			};");

            // The map is created before the markers because each marker script assigns map: map.
            htmldoc.AppendLine("			map = new google.maps.Map(document.getElementById('map-canvas'), mapOptions);");
            
            if (_map.Adjust)
            {
                htmldoc.AppendLine("			bounds = new google.maps.LatLngBounds();");
            }

            // Each entity becomes a marker block inside initialize, in list order. A null entry
            // makes GoogleMapEntity.Render throw.
            for (int cnt = 0; cnt < _map.Entities.Count; cnt++)
            {
                GoogleMapEntity entity = new GoogleMapEntity(_map.Entities[cnt]);
                htmldoc.AppendLine(entity.Render());
            }

            htmldoc.AppendLine("		}\n");

            htmldoc.AppendLine("		function GetGeoLocation() {");
            htmldoc.AppendLine("			if(navigator.geolocation) {");
            htmldoc.AppendLine("				navigator.geolocation.getCurrentPosition(function(position) {");
            htmldoc.AppendLine("					latLng = new google.maps.LatLng(position.coords.latitude,  position.coords.longitude);");
            htmldoc.AppendLine("					map.setCenter(latLng);");
            htmldoc.AppendLine("				}, function() { error('Error: The Geolocation service failed.'); });");
            htmldoc.AppendLine("			} else {");
            htmldoc.AppendLine("				// Browser doesn't support Geolocation");
            htmldoc.AppendLine("				error('Error: Your browser doesn\\'t support geolocation.');");
            htmldoc.AppendLine("			}");
            htmldoc.AppendLine("		}\n");

            htmldoc.AppendLine("		function GetCodeAddress(address) {");
            htmldoc.AppendLine("			geocoder = new google.maps.Geocoder();");
            htmldoc.AppendLine("			geocoder.geocode( { 'address': address}, function(results, status) {");
            htmldoc.AppendLine("				if (status == google.maps.GeocoderStatus.OK) {");
            htmldoc.AppendLine("					map.setCenter(results[0].geometry.location);");
            htmldoc.AppendLine("				} else {");
            htmldoc.AppendLine("					alert('Geocode was not successful for the following reason: ' + status);");
            htmldoc.AppendLine("				}");
            htmldoc.AppendLine("			});");
            htmldoc.AppendLine("		}\n");

            // Called from marker scripts with the address and the marker variable. On a successful
            // geocode it moves the marker to the first result. When Adjust is set, it also extends
            // bounds and refits the map to all markers placed this way.
            htmldoc.AppendLine("		function SetPosMarkerAddress(address, marker) {");
            htmldoc.AppendLine("			geocoder = new google.maps.Geocoder();");
            htmldoc.AppendLine("			geocoder.geocode( { 'address': address}, function(results, status) {");
            htmldoc.AppendLine("				if (status == google.maps.GeocoderStatus.OK) {");
            htmldoc.AppendLine("					marker.setPosition(results[0].geometry.location);");

            if (_map.Adjust)
            {
                htmldoc.AppendLine("					bounds.extend(marker.getPosition());");
                htmldoc.AppendLine("					map.fitBounds(bounds);");
            }
            htmldoc.AppendLine("				} else {");
            htmldoc.AppendLine("					alert('Geocode was not successful for the following reason: ' + status);");
            htmldoc.AppendLine("				}");
            htmldoc.AppendLine("			});");
            htmldoc.AppendLine("		}\n");

            // Places a marker at the browser's reported position; the map centre is not changed
            // here.
            htmldoc.AppendLine("		function SetGeoLocationMarker(marker) {");
            htmldoc.AppendLine("			if(navigator.geolocation) {");
            htmldoc.AppendLine("				navigator.geolocation.getCurrentPosition(function(position) {");
            htmldoc.AppendLine("					latLng = new google.maps.LatLng(position.coords.latitude,  position.coords.longitude);");
            htmldoc.AppendLine("					marker.setPosition(latLng);");
            htmldoc.AppendLine("				}, function() { error('Error: The Geolocation service failed.'); });");
            htmldoc.AppendLine("			} else {");
            htmldoc.AppendLine("				// Browser doesn't support Geolocation");
            htmldoc.AppendLine("				error('Error: Your browser doesn\\'t support geolocation.');");
            htmldoc.AppendLine("			}");
            htmldoc.AppendLine("		}\n");

            // initialize runs on the window load event, once the map-canvas div in the body
            // exists.
            htmldoc.AppendLine("		google.maps.event.addDomListener(window, 'load', initialize);");
            htmldoc.AppendLine("	</script>");
        }

        private void CreateFooter(StringBuilder htmldoc)
        {
            htmldoc.AppendLine("	</head>");
            htmldoc.AppendLine("	<body>");
            htmldoc.AppendLine("		<div id=\"map-canvas\"></div>");
            htmldoc.AppendLine("	</body>");
            htmldoc.AppendLine("</html>");
        }

        public void CreateMap(System.IO.Stream stream)
        {
            _stream = stream;
            CreateMap();
        }

        /// <summary>
        /// Writes at the stream's current position, then rewinds Position to 0 so callers read the
        /// page from the start, which means the stream has to support writing and seeking. A null
        /// map throws NullReferenceException before anything is written.
        /// </summary>
        public void CreateMap()
        {
            StringBuilder htmldoc = new StringBuilder();
            byte[] data = null;
            
            if (_map != null)
            {
                if (_stream == null)
                {
                    _stream = new MemoryStream();
                }

                CreateHeader(htmldoc);
                CreateScript(htmldoc);
                CreateFooter(htmldoc);

                // UTF-8 bytes match the charset meta tag emitted by CreateHeader.
                data = System.Text.Encoding.UTF8.GetBytes(htmldoc.ToString());
                _stream.Write(data, 0, data.Length);
                _stream.Position = 0;
            }
            else
            {
                throw new NullReferenceException("The Map Object is null");
            }
        }

        /// <summary>
        /// Keeps the map for later calls and returns the stream written to, which is a new
        /// MemoryStream when no stream was set.
        /// </summary>
        public System.IO.Stream CreateMap(Map map)
        {
            if (map != null)
            {
                _map = map;
                CreateMap();
            }
            else
            {
                throw new NullReferenceException("The Map Object is null");
            }
            return _stream;
        }
    }
}
