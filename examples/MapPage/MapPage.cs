/*
 * A command-line tool that writes a Google Maps page. The first argument is the output path, and
 * each later name=place argument becomes a marker titled with its name. The map has Adjust set and
 * uses a Google engine with zoom and map type options. The stream from MappingManagement is copied
 * into the output file. A malformed entry ends the run with the usage message and exit code 1
 * before anything is written.
 */
using System;
using System.Globalization;
using System.IO;

using Lornerio.Framework.GeoMapping;
using Lornerio.Framework.GeoMapping.Engine.Google;

namespace Lornerio.Examples.MapPage
{
    /// <summary>
    /// Writes a Google Maps page with one marker for each entry name=latitude,longitude or name=address
    /// </summary>
    public static class MapPage
    {
        public static int Main(string[] args)
        {
            // At least the output path and one entry are needed.
            if (args.Length < 2)
            {
                return Usage();
            }
            Map map = new Map();
            map.Adjust = true;
            for (int i = 1; i < args.Length; i++)
            {
                int separator = args[i].IndexOf('=');
                // Rejects a missing '=' (IndexOf gives -1) and an empty name ('=' at 0); for
                // "home=48.85,2.35" separator is 4, the name is "home" and the place is
                // "48.85,2.35".
                if (separator <= 0)
                {
                    return Usage();
                }
                map.Entities.Add(CreateEntity(args[i].Substring(0, separator), args[i].Substring(separator + 1)));
            }

            GoogleMaps engine = new GoogleMaps();
            engine.Options.Add(new GoogleMapZoomOption("zoom"));
            engine.Options.Add(new GoogleMapTypeOption("mapTypeId"));
            MappingManagement management = new MappingManagement(map, engine);
            // Both streams are disposed by using, and File.Create overwrites any existing output
            // file.
            using (Stream page = management.GetMappingStream())
            {
                using (FileStream file = File.Create(args[0]))
                {
                    page.CopyTo(file);
                }
            }
            Console.WriteLine(args[0] + ": " + map.Entities.Count + " markers");
            return 0;
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: MapPage OUTPUT.html name=latitude,longitude|name=address ...");
            return 1;
        }

        private static MapEntity CreateEntity(string name, string place)
        {
            MapEntity entity = new MapEntity(name);
            entity.Title = name;
            string[] coordinates = place.Split(',');
            double latitude;
            double longitude;
            // Only exactly two comma-separated parts that both parse in the invariant culture
            // count as coordinates, latitude first: "48.85,2.35" gives latitude 48.85 and
            // longitude 2.35. "Paris, France" splits in two, but "Paris" fails to parse, so the
            // whole string is used as an address.
            if (coordinates.Length == 2
                && double.TryParse(coordinates[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                && double.TryParse(coordinates[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
            {
                entity.Latitude = latitude;
                entity.Longitude = longitude;
            }
            else
            {
                entity.Address = place;
            }
            return entity;
        }
    }
}
