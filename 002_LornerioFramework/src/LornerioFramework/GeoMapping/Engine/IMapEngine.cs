namespace Lornerio.Framework.GeoMapping.Engine
{
    using System.IO;

    /// <summary>
    /// The parameterless CreateMap works from the Map and Stream properties, so both are set before
    /// it is called.
    /// </summary>
    public interface IMapEngine
    {
        /// <summary>
        /// Map Information
        /// </summary>
        Map Map { set; get; }

        /// <summary>
        /// Stream to save
        /// </summary>
        Stream Stream { set; get; }

        void CreateMap(System.IO.Stream stream);
        void CreateMap();
        Stream CreateMap(Map map);       
    }
}
