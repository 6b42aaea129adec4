/*
 * Tests render Map objects through MappingManagement with the GoogleMaps engine and check the
 * page's script for markers, options, centre and bounds. Each page goes through WritePage, so the
 * numbers in it must keep a decimal point. Two more tests cover Map.Marked and CreateMap with no
 * map.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;

using Lornerio.Framework.GeoMapping;
using Lornerio.Framework.GeoMapping.Engine.Google;
using Xunit;

namespace Lornerio.Tests
{
    public class GoogleMapsTests
    {
        // Written under a culture with a decimal comma: the page's coordinates must not depend on it.
        private static string WritePage(Map map, GoogleMaps engine)
        {
            // Saving the culture lets finally restore it even if writing the page throws, so the
            // German culture does not leak into other tests.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (StreamReader reader = new StreamReader(new MappingManagement(map, engine).GetMappingStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PageHoldsMarkersOptionsAndBounds()
        {
            Map map = new Map();
            map.Adjust = true;
            MapEntity berlin = new MapEntity("Berlin");
            berlin.Latitude = 52.52;
            berlin.Longitude = 13.405;
            berlin.Icon = "pin.png";
            berlin.Title = "Berlin";
            MapEntity dublin = new MapEntity("Dublin pub");
            dublin.Address = "O'Connell Street";
            dublin.City = "Dublin";
            MapEntity here = new MapEntity("here");
            here.AutoLocation = true;
            map.Entities.Add(berlin);
            map.Entities.Add(dublin);
            map.Entities.Add(here);
            GoogleMaps engine = new GoogleMaps();
            engine.Options.Add(new GoogleMapZoomOption(12));
            engine.Options.Add(new GoogleMapTypeOption(GoogleMapType.SATTELITE));

            string page = WritePage(map, engine);

            // The AutoLocation entity adds a GetGeoLocation call and a SetGeoLocationMarker line
            // for its marker variable.
            Assert.Contains("GetGeoLocation();", page);
            Assert.Contains("position: new google.maps.LatLng(52.52,13.405),", page);
            Assert.Contains("icon: 'pin.png',", page);
            Assert.Contains("title: 'Berlin'", page);
            // The space is dropped from "Dublin pub" in the variable name, and the address comes
            // before the city after a leading space, with its apostrophe escaped.
            Assert.Contains("SetPosMarkerAddress(' O\\'Connell Street Dublin', MarkerDublinpub);", page);
            Assert.Contains("SetGeoLocationMarker(Markerhere);", page);
            Assert.Contains("zoom: 12,", page);
            // The enum member SATTELITE comes out as SATELLITE.
            Assert.Contains("mapTypeId: google.maps.MapTypeId.SATELLITE", page);
            // Setting Adjust to true adds a bounds object that is extended with marker positions.
            Assert.Contains("bounds = new google.maps.LatLngBounds();", page);
            Assert.Contains("bounds.extend(marker.getPosition());", page);
        }

        [Fact]
        public void MapCentresOnNegativeCoordinates()
        {
            Map map = new Map();
            map.AutoLocation = false;
            map.Latitude = 40.7128;
            map.Longitude = -74.006;

            string page = WritePage(map, new GoogleMaps());

            // With AutoLocation off, the map's own coordinates centre it, negative longitude
            // included, and no address lookup or bounds code appears.
            Assert.Contains("latLng = new google.maps.LatLng(40.7128,-74.006);", page);
            Assert.DoesNotContain("GetCodeAddress('", page);
            Assert.DoesNotContain("bounds", page);
        }

        [Fact]
        public void MarkedKeepsOneSelfMarkerUntilUnmarked()
        {
            Map map = new Map();
            map.Marked = true;
            map.Marked = true;

            // Marking twice still holds one entity, named self, and unmarking removes it.
            Assert.Single(map.Entities);
            Assert.Contains("SetGeoLocationMarker(Markerself);", WritePage(map, new GoogleMaps()));

            map.Marked = false;
            Assert.Empty(map.Entities);
        }

        [Fact]
        public void NullMapThrows()
        {
            // Both the parameterless overload and an explicit null map throw
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new GoogleMaps().CreateMap());
            Assert.Throws<NullReferenceException>(() => new GoogleMaps().CreateMap((Map)null));
        }
    }
}
