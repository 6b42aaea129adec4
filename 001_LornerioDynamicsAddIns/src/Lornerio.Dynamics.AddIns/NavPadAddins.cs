/*
 * Exposes a WinForms NavPadEditor as a Dynamics control add-in, taking a NavPad object from the
 * host and passing the editor's Save and Cancel on as host-visible events. CreateControl creates
 * the editor, and only after that can the NavPad setter run, because it writes through to the
 * editor. AddInReady fires once, when the editor first gets a parent.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel;

using Lornerio.Controls;

using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms.ControlProperties;

namespace Lornerio.Dynamics.AddIns
{
    [ControlAddInExport("Lornerio.Dynamics.AddIns.NavPadAddIns")]
    [Description("NavPad Editor")]
    public class NavPadAddIns : WinFormsControlAddInBase
    {
        /// <summary>
        /// Holds the last value assigned by the host. The getter returns this copy and does not
        /// read it back from the editor.
        /// </summary>
        private Framework.NavPad _navpad;
        private NavPadEditor _editor;

        [ApplicationVisible]
        public event EventHandler AddInReady;

        [ApplicationVisible]
        public event EventHandler AddInSave;

        [ApplicationVisible]
        public event EventHandler AddInCancel;
       
        [ApplicationVisible]
        public Framework.NavPad NavPad
        {
            get { return _navpad; }
            // Stores the value before handing it to the editor. This throws if it runs before
            // CreateControl has created _editor.
            set { _navpad = value; _editor.NavPad = _navpad; }
        }

       

        protected override Control CreateControl()
        {
            _editor = new NavPadEditor();
            _editor.Dock = DockStyle.Fill;
            _editor.MaximumSize = new System.Drawing.Size(int.MaxValue, int.MaxValue);
            _editor.MinimumSize = new System.Drawing.Size(600, 400);
            // The ParentChanged handler signals readiness once the client has placed the editor on
            // its form.
            _editor.ParentChanged += new EventHandler(_editor_ParentChanged);
            _editor.Save += new EventHandler(_editor_Save);
            _editor.Cancel += new EventHandler(_editor_Cancel);       

            return _editor;
        }

        protected void OnAddInReady()
        {
            if(AddInReady != null)
            {
                AddInReady(this, new EventArgs());
            }
        }
        protected void OnAddInSave()
        {
            if (AddInSave != null)
            {
                AddInSave(this, new EventArgs());
            }
        }
        protected void OnAddInCancel()
        {
            if (AddInCancel != null)
            {
                AddInCancel(this, new EventArgs());
            }
        }

        /// <summary>
        /// Detaches itself on the first non-null parent, so later re-parenting does not raise
        /// AddInReady again.
        /// </summary>
        private void _editor_ParentChanged(object sender, EventArgs e)
        {
            if (_editor.Parent != null)
            {
                _editor.ParentChanged -= new EventHandler(_editor_ParentChanged);
                OnAddInReady();
            }
        }

        /// <summary>
        /// Raises AddInCancel with the add-in as sender and fresh empty args, dropping the editor's
        /// own sender and args.
        /// </summary>
        private void _editor_Cancel(object sender, EventArgs e)
        {

            OnAddInCancel();
            
        }

        private void _editor_Save(object sender, EventArgs e)
        {
            OnAddInSave();
        }

    }
}
