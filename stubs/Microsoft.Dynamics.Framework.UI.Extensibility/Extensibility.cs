// Stand-in for the Dynamics NAV client's add-in API (Microsoft.Dynamics.Framework.UI.Extensibility), which is
// not served by any registry: just what the Lornerio add-ins and the example host use. The NAV client itself,
// which registers add-ins by these attributes and binds their members, is not rebuilt here.
using System;
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    /// <summary>
    /// Names a class as a control add-in for the NAV client
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ControlAddInExportAttribute : Attribute
    {
        private string _name;

        public string Name
        {
            get { return _name; }
        }

        public ControlAddInExportAttribute(string name)
        {
            _name = name;
        }
    }

    /// <summary>
    /// Marks a property, method or event that the NAV page sees
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
    public sealed class ApplicationVisibleAttribute : Attribute
    {
    }
}

namespace Microsoft.Dynamics.Framework.UI.Extensibility.WinForms
{
    /// <summary>
    /// Base of a Windows Forms add-in: the host takes its control, created once, through Control
    /// </summary>
    public abstract class WinFormsControlAddInBase
    {
        private Control _control;

        public Control Control
        {
            get
            {
                if (_control == null)
                {
                    _control = CreateControl();
                }
                return _control;
            }
        }

        protected abstract Control CreateControl();
    }
}

namespace Microsoft.Dynamics.Framework.UI.Extensibility.WinForms.ControlProperties
{
    // The add-ins import this namespace; a namespace is seen from another assembly only when it holds a type.
    internal static class ControlProperties
    {
    }
}
