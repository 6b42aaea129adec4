/*
 * A GeoLocation that also holds the entities drawn on it. The Marked flag keeps a marker for the
 * map's own location in that list, and the Adjust flag is read by the page generator to fit the
 * view to geocoded markers.
 */
using System;
using System.Collections.Generic;

namespace Lornerio.Framework.GeoMapping
{
    public class Map : GeoLocation 
    {
        private List<MapEntity> _entities;
        private bool _marked;
        private bool _adjust;

        public List<MapEntity> Entities
        {
            get
            {
                return _entities;
            }
            set
            {
                _entities = value;
            }
        }

        public bool Marked
        {
            get
            {
                return _marked;
            }
            set
            {
                _marked = value;
                AddSelfEntity();
            }
        }

        public bool Adjust
        {
            get
            {
                return _adjust;
            }
            set
            {
                _adjust = value;
            }
        }

        /// <summary>
        /// Removes the first entry that IndexOf matches for the new "self" entity, then adds the
        /// fresh one only when _marked is true, so setting Marked to false takes it off the list.
        /// </summary>
        private void AddSelfEntity()
        {
            MapEntity entitymap = MapEntity.InstanceFrom(this, "self");
            int indexfind = _entities.IndexOf(entitymap);

            if (indexfind != -1)
            {
                _entities.RemoveAt(indexfind);
            }
            if (_marked)
            {
                _entities.Add(entitymap);
            }
        }

        /// <summary>
        /// Runs from the base constructor, so _entities exists before Marked can be set. Setting
        /// _marked directly here skips AddSelfEntity.
        /// </summary>
        protected override void CreateComponents()
        {
 	         base.CreateComponents();

             _entities = new List<MapEntity>();
             _marked = false;
        }
    }
}
