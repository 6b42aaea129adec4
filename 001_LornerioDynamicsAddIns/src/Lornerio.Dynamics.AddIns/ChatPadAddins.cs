/*
 * Hosts a WPF ChatPad control inside a WinForms ElementHost so the Dynamics client can show it as
 * a control add-in, and passes the pad's comment add, modify and delete events on as host-visible
 * events. CreateControl builds the host and the pad and wires every handler. The chatPad field is
 * set only there, so CommentChatLines can be used only after the client has called CreateControl.
 * AddInReady fires once, when the ElementHost first gets a parent.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel;
using System.Windows;
using System.Drawing;

using Lornerio.Controls;

using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms.ControlProperties;
using Lornerio.Controls.ChatPad;
using Lornerio.Framework.Base;
using System.Windows.Forms.Integration;


namespace Lornerio.Dynamics.AddIns
{
    [ControlAddInExport("Lornerio.Dynamics.AddIns.ChatPadAddins")]
    [Description("ChatPad Editor")]
    public class ChatPadAddins : WinFormsControlAddInBase
    {
        /// <summary>
        /// Null until CreateControl runs. After that it is the ElementHost's child.
        /// </summary>
        private ChatPad chatPad;
        private ElementHost _elementhost;

       

        [ApplicationVisible]
        public event EventHandler AddInReady;

        [ApplicationVisible]
        public event MemoCommentEventHandler OnModify;

        [ApplicationVisible]
        public event MemoCommentEventHandler OnInsert;

        [ApplicationVisible]
        public event MemoCommentEventHandler OnDelete;

       
        /// <summary>
        /// Passes straight through to the pad's MemoComment with no copy or check, so any access
        /// before CreateControl dereferences a null field.
        /// </summary>
        [ApplicationVisible]
        public MemoComments CommentChatLines
        {
            get { return chatPad.MemoComment; }
            set { chatPad.MemoComment = value; }
        }

        

       

        protected override Control CreateControl()
        {
            _elementhost = new ElementHost();
            _elementhost.Dock = DockStyle.Fill;
            // The host can grow without limit but will not shrink below 600 by 400 pixels when
            // docked to fill.
            _elementhost.MaximumSize = new System.Drawing.Size(int.MaxValue, int.MaxValue);
            _elementhost.MinimumSize = new System.Drawing.Size(600, 400);
            chatPad = new ChatPad();
            chatPad.CommentAdded += new MemoCommentEventHandler(chatPad_CommentAdded);
            chatPad.CommentModified += new MemoCommentEventHandler(chatPad_CommentModified);
            chatPad.CommentDeleted += new MemoCommentEventHandler(chatPad_CommentDeleted);

            // ElementHost.Child takes a WPF UIElement, which lets the WinForms client show the
            // pad.
            _elementhost.Child = chatPad;
            // Readiness is tied to getting a parent, because the client attaches the returned
            // control to its form after CreateControl returns.
            _elementhost.ParentChanged += new EventHandler(_elementhost_ParentChanged);
            

            return _elementhost;
        }

        /// <summary>
        /// Unsubscribes on the first non-null parent so AddInReady fires only once. Removing a new
        /// delegate instance works because delegates compare equal by target and method.
        /// </summary>
        void _elementhost_ParentChanged(object sender, EventArgs e)
        {
            if (_elementhost.Parent != null)
            {
                _elementhost.ParentChanged -= new EventHandler(_elementhost_ParentChanged);
                OnAddInReady();
            }
        }

        /// <summary>
        /// The null check skips raising the event when the host has no subscribers.
        /// </summary>
        protected void OnAddInReady()
        {
            if (AddInReady != null)
            {
                AddInReady(this, new EventArgs());
            }
        }

        protected void OnInserted(MemoCommentEventArgs evt)
        {
            if (OnInsert != null)
            {
                OnInsert(this, evt);
            }
        }

        protected void OnModified(MemoCommentEventArgs evt)
        {
            if (OnModify != null)
            {
                OnModify(this, evt);
            }
        }
        protected void OnDeleted(MemoCommentEventArgs evt)
        {
            if (OnDelete != null)
            {
                OnDelete(this, evt);
            }
        }

        private void _editor_ParentChanged(object sender, EventArgs e)
        {
            if (_elementhost.Parent != null)
            {
                _elementhost.ParentChanged -= new EventHandler(_editor_ParentChanged);
                OnAddInReady();
            }
        }

        /// <summary>
        /// Passes on the pad's own sender rather than this add-in, so subscribers see the ChatPad
        /// as the source.
        /// </summary>
        void chatPad_CommentDeleted(object sender, MemoCommentEventArgs evt)
        {
            if (OnDelete != null)
            {
                OnDelete(sender, evt); 
            }
        }

        void chatPad_CommentModified(object sender, MemoCommentEventArgs evt)
        {
            if (OnModify != null)
            {
                OnModify(sender, evt); 
            }
        }

        /// <summary>
        /// Maps the pad's CommentAdded to the host-visible OnInsert, with the same event args.
        /// </summary>
        void chatPad_CommentAdded(object sender, MemoCommentEventArgs evt)
        {
            if (OnInsert != null)
            {
                OnInsert(sender, evt); 
            }
        }
       
        


    }
}
