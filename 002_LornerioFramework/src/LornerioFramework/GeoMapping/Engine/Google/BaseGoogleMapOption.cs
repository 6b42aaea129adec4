/*
 * Base for one entry of the Google Maps mapOptions object. RenderOption emits "name: value", with
 * the value text supplied by a subclass's GetValueString and inserted unquoted, for example "zoom:
 * 8".
 */
namespace Lornerio.Framework.GeoMapping.Engine.Google
{
    public abstract class BaseGoogleMapOption
    {
        private string _name;

        public string Name 
        { 
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public BaseGoogleMapOption(string name)
        {
            _name = name;
        }

        protected virtual string GetValueString()
        {
            return string.Empty;
        }

        public string RenderOption()
        {
            return _name + ": " + GetValueString();
        }
    }
}
