/*
 * A Windows Forms editor with a text box filling its area, a title label above it and OK and
 * Cancel buttons below. Assigning NavPad copies its title, font, text, read-only flag and button
 * captions into the controls and enables the editor. Typing sets the NavPad's TextChanged flag,
 * but text set while ShowNavPad loads does not. OK writes the text back and raises Save. Cancel
 * raises Cancel at once when nothing changed, and otherwise only after the user confirms a warning
 * box.
 */
using System;
using System.Windows.Forms;

using Lornerio.Framework;

namespace Lornerio.Controls
{
    /// <summary>
    /// Windows Forms editor for the long text of a NavPad
    /// </summary>
    public class NavPadEditor : UserControl
    {
        private NavPad _navpad;
        /// <summary>
        /// True while ShowNavPad fills the controls, so the TextChanged handler ignores the events
        /// that loading the text causes.
        /// </summary>
        private bool _loading;
        private Label _titleLabel;
        private TextBox _textBox;
        private FlowLayoutPanel _buttonPanel;
        private Button _okButton;
        private Button _cancelButton;

        public event EventHandler Save;

        public event EventHandler Cancel;

        public NavPad NavPad
        {
            get { return _navpad; }
            // Do not assign null here: ShowNavPad reads members of the value without a check.
            set
            {
                _navpad = value;
                ShowNavPad();
            }
        }

        public NavPadEditor()
        {
            _textBox = new TextBox();
            _textBox.Name = "textBox";
            _textBox.Multiline = true;
            _textBox.AcceptsReturn = true;
            _textBox.AcceptsTab = true;
            _textBox.ScrollBars = ScrollBars.Vertical;
            _textBox.Dock = DockStyle.Fill;
            _textBox.TextChanged += new EventHandler(_textBox_TextChanged);

            _titleLabel = new Label();
            _titleLabel.AutoSize = true;
            _titleLabel.Dock = DockStyle.Top;

            _okButton = new Button();
            _okButton.Name = "okButton";
            _okButton.Click += new EventHandler(_okButton_Click);

            _cancelButton = new Button();
            _cancelButton.Name = "cancelButton";
            _cancelButton.Click += new EventHandler(_cancelButton_Click);

            _buttonPanel = new FlowLayoutPanel();
            // Flowing right to left with Cancel added first puts Cancel at the right edge and OK
            // to its left.
            _buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonPanel.AutoSize = true;
            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.Controls.Add(_cancelButton);
            _buttonPanel.Controls.Add(_okButton);

            // Windows Forms docks controls from the back of the z-order forward, so the Fill text
            // box, added first, is docked last and takes only the space the label and the button
            // panel leave.
            Controls.Add(_textBox);
            Controls.Add(_titleLabel);
            Controls.Add(_buttonPanel);
            Enabled = false; // until a NavPad is shown
        }

        private void ShowNavPad()
        {
            // The flag must be set before Text is assigned, because that assignment raises
            // TextChanged.
            _loading = true;
            _titleLabel.Text = _navpad.Title;
            _textBox.Font = _navpad.Font;
            _textBox.Text = _navpad.Text;
            _textBox.ReadOnly = _navpad.ReadOnly;
            _okButton.Text = _navpad.OKButtonText;
            _cancelButton.Text = _navpad.CancelButtonText;
            _loading = false;
            Enabled = true;
        }

        protected void OnSave()
        {
            if (Save != null)
            {
                Save(this, new EventArgs());
            }
        }

        protected void OnCancel()
        {
            if (Cancel != null)
            {
                Cancel(this, new EventArgs());
            }
        }

        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            if (!_loading)
            {
                _navpad.TextChanged = true;
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // The flag is saved and restored around the write-back so the Save handler still sees
            // whether the user edited the text.
            bool changed = _navpad.TextChanged;
            _navpad.Text = _textBox.Text; // the setter resets TextChanged
            _navpad.TextChanged = changed;
            OnSave();
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            // Short-circuiting shows no dialog when nothing changed; answering Cancel in the box
            // keeps the editor open and raises no event.
            if (!_navpad.TextChanged
                || MessageBox.Show(_navpad.ChangedWarningText, _navpad.ChangedWarningTitleText, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                OnCancel();
            }
        }
    }
}
