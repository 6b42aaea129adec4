/*
 * One test drives the NavPad editor add-in on a Windows Forms form, finding its text box and its
 * OK and cancel buttons by name. It checks the AddInReady, AddInSave and AddInCancel counts and
 * the text written back to the bound NavPad.
 */
using System;
using System.Windows.Forms;

using Lornerio.Dynamics.AddIns;
using Lornerio.Framework;
using Xunit;

namespace Lornerio.Tests
{
    public class NavPadAddInsTests
    {
        [Fact]
        public void EditorSavesEditAndCancelsUnchanged()
        {
            NavPadAddIns addIn = new NavPadAddIns();
            int ready = 0;
            int saved = 0;
            int cancelled = 0;
            addIn.AddInReady += (sender, e) => ready++;
            addIn.AddInSave += (sender, e) => saved++;
            addIn.AddInCancel += (sender, e) => cancelled++;

            using (Form page = new Form())
            {
                page.Controls.Add(addIn.Control);
                // AddInReady has fired once by the time the control is created and placed on the
                // form.
                Assert.Equal(1, ready);
                NavPad navpad = new NavPad();
                navpad.Text = "original";
                addIn.NavPad = navpad;
                page.Show();

                addIn.Control.Controls.Find("textBox", true)[0].Text = "edited";
                ((Button)addIn.Control.Controls.Find("okButton", true)[0]).PerformClick();
                Assert.Equal(1, saved);
                Assert.Equal("edited", navpad.Text);
                // OK copies the edited text into the NavPad and sets TextChanged.
                Assert.True(navpad.TextChanged);

                addIn.NavPad = new NavPad();
                ((Button)addIn.Control.Controls.Find("cancelButton", true)[0]).PerformClick();
                Assert.Equal(1, cancelled);
            }
        }
    }
}
