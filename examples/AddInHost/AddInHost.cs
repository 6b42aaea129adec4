/*
 * A Windows Forms window started from the command line that takes the place of a NAV page. It
 * hosts one add-in, gives it data from a file when the add-in raises AddInReady, and prints what
 * the add-in reports to the console. In navpad mode it builds a NavPad from the file text and the
 * given length; Save prints each text field with its separator, and both Save and Cancel close the
 * window. In chatpad mode each file line becomes a comment, and every insert, modify or delete is
 * printed. _file and _length are set before Application.Run because they are read only in the
 * ready handlers.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Lornerio.Dynamics.AddIns;
using Lornerio.Framework;
using Lornerio.Framework.Base;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;

namespace Lornerio.Examples.AddInHost
{
    /// <summary>
    /// Plays the Dynamics NAV page's part for the Lornerio add-ins
    /// </summary>
    public class AddInHost : Form
    {
        private string _file;
        private int _length;

        [STAThread]
        public static int Main(string[] args)
        {
            // The argument count must match the mode exactly; anything else prints the usage and
            // exits with code 1.
            bool navpad = args.Length == 3 && args[0] == "navpad";
            if (!navpad && !(args.Length == 2 && args[0] == "chatpad"))
            {
                Console.Error.WriteLine("usage: AddInHost navpad FILE LENGTH | AddInHost chatpad FILE");
                return 1;
            }
            AddInHost host = new AddInHost();
            host._file = args[1];
            if (navpad)
            {
                // int.Parse throws on a LENGTH that is not a number, before any window opens.
                host._length = int.Parse(args[2]);
                host.HostNavPad();
            }
            else
            {
                host.HostChatPad();
            }
            // Blocks until the window closes, so Main returns 0 after a save and after a cancel
            // alike.
            Application.Run(host);
            return 0;
        }

        public AddInHost()
        {
            Text = "Lornerio add-in host";
            Size = new System.Drawing.Size(800, 600);
        }

        private void HostAddIn(WinFormsControlAddInBase addIn)
        {
            Controls.Add(addIn.Control);
        }

        private void HostNavPad()
        {
            NavPadAddIns addIn = new NavPadAddIns();
            addIn.AddInReady += new EventHandler(navPad_AddInReady);
            addIn.AddInSave += new EventHandler(navPad_AddInSave);
            addIn.AddInCancel += new EventHandler(navPad_AddInCancel);
            HostAddIn(addIn);
        }

        private void navPad_AddInReady(object sender, EventArgs e)
        {
            NavPad navpad = new NavPad();
            navpad.Text = File.ReadAllText(_file);
            navpad.TextFieldLength = _length;
            ((NavPadAddIns)sender).NavPad = navpad;
        }

        private void navPad_AddInSave(object sender, EventArgs e)
        {
            NavPad navpad = ((NavPadAddIns)sender).NavPad;
            string text = string.Empty;
            int separator = 0;
            // Each call hands back the next field and its separator through the ref arguments
            // until EOS is set.
            while (!navpad.EOS)
            {
                navpad.GetNextTextField(ref text, ref separator);
                Console.WriteLine(separator + "\t" + text);
            }
            // Closing the form ends Application.Run, and Main then returns.
            Close();
        }

        private void navPad_AddInCancel(object sender, EventArgs e)
        {
            Console.WriteLine("Cancelled");
            Close();
        }

        private void HostChatPad()
        {
            ChatPadAddins addIn = new ChatPadAddins();
            addIn.AddInReady += new EventHandler(chatPad_AddInReady);
            addIn.OnInsert += new MemoCommentEventHandler(chatPad_OnInsert);
            addIn.OnModify += new MemoCommentEventHandler(chatPad_OnModify);
            addIn.OnDelete += new MemoCommentEventHandler(chatPad_OnDelete);
            HostAddIn(addIn);
        }

        private void chatPad_AddInReady(object sender, EventArgs e)
        {
            MemoComments comments = new MemoComments();
            foreach (string line in File.ReadAllLines(_file))
            {
                // Every line, including an empty one, becomes a comment with the current user name
                // and the current time.
                comments.Add(new MemoCommentItem(Environment.UserName, DateTime.Now, line));
            }
            ((ChatPadAddins)sender).CommentChatLines = comments;
        }

        private void chatPad_OnInsert(object sender, MemoCommentEventArgs evt)
        {
            Console.WriteLine("Insert\t" + evt.CommentItem.Text);
        }

        private void chatPad_OnModify(object sender, MemoCommentEventArgs evt)
        {
            Console.WriteLine("Modify\t" + evt.CommentItem.Text);
        }

        private void chatPad_OnDelete(object sender, MemoCommentEventArgs evt)
        {
            Console.WriteLine("Delete\t" + evt.CommentItem.Text);
        }
    }
}
