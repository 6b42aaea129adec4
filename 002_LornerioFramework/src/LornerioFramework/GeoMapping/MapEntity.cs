/*
 * A named map marker built on GeoLocation, with an icon. Equality and hash code depend only on the
 * name, so two markers with the same name are equal whatever their coordinates. InstanceFrom
 * copies a location's coordinates, address fields, title, tooltip and AutoLocation flag into a new
 * marker with the given name.
 */
namespace Lornerio.Framework.GeoMapping
{
    /// <summary>
    /// Marker on a map, identified by its name
    /// </summary>
    public class MapEntity : GeoLocation
    {
        private string _name;
        private string _icon;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public MapEntity(string name)
            : base(false)
        {
            _name = name;
        }

        public static MapEntity InstanceFrom(GeoLocation location, string name)
        {
            MapEntity entity = new MapEntity(name);
            // SetLocation takes the longitude first, then the latitude.
            entity.SetLocation(location.Longitude, location.Latitude);
            entity.Address = location.Address;
            entity.PostCode = location.PostCode;
            entity.City = location.City;
            entity.Country = location.Country;
            entity.Title = location.Title;
            entity.ToolTip = location.ToolTip;
            entity.AutoLocation = location.AutoLocation;
            return entity;
        }

        public override bool Equals(object obj)
        {
            MapEntity entity = obj as MapEntity;
            // The names are compared ordinally and case-sensitively, and two markers with null
            // names are equal.
            return entity != null && entity.Name == _name;
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0, which stays consistent with Equals treating null names as
            // equal.
            return _name == null ? 0 : _name.GetHashCode();
        }
    }
}
