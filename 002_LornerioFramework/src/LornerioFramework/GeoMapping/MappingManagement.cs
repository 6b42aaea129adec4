/*
 * Produces map output in memory. Each GetMappingStream call gives the engine the stored map and a
 * new stream, runs its parameterless CreateMap, and returns that stream.
 */
using Lornerio.Framework.GeoMapping;
using Lornerio.Framework.GeoMapping.Engine;
using System.IO;

namespace Lornerio.Framework.GeoMapping
{
    public class MappingManagement
    {
         private Map _map;
         private IMapEngine _engine;
         private Stream _stream;

         public MappingManagement(Map map, IMapEngine engine)
         {
             this._map = map;
             this._engine = engine;
         }

         public Stream GetMappingStream()
         {
             // A new stream is created on every call, so streams returned earlier are not reused.
             _stream = new MemoryStream();

             _engine.Map = _map;
             _engine.Stream = _stream;
             
             _engine.CreateMap();

             return _stream;
         }
    }
}
