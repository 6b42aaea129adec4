namespace Lornerio.Framework.GeoMapping.Engine.Google
{
    /// <summary>
    /// enum for possible Google Map Types
    /// </summary>
    public enum GoogleMapType
    {
        /// <summary>
        /// The member names are used as they stand, including their spelling.
        /// </summary>
        HYBRID,
        ROADMAP,
        SATTELITE,
        TERRAIN,
    }
}
