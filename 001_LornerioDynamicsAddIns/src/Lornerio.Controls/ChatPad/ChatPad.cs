/*
 * Builds, in code, a comment list with author, date and text columns, a multi-line text box and
 * Add, Modify and Delete buttons. Selecting a row copies its text into the box. Add makes a new
 * item from the box with the current user name and time, appends it to the bound collection and
 * clears the box. Modify and Delete act only on a selected item that is flagged as the user's own
 * and is not read-only. Each action that succeeds raises the matching event with the affected
 * item. The MemoComment setter rebinds the list, and the constructor assigns an empty collection
 * so there is one to work on before a caller sets its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Lornerio.Framework.Base;

namespace Lornerio.Controls.ChatPad
{
    /// <summary>
    /// WPF chat pad for the memo comments of a NAV record, built in code
    /// </summary>
    public class ChatPad : UserControl
    {
        /// <summary>
        /// The add and delete handlers change this collection directly, so replacing it through
        /// MemoComment also changes what they act on.
        /// </summary>
        private MemoComments _memoComment;
        private ListView _commentList;
        private TextBox _commentBox;

        public event MemoCommentEventHandler CommentAdded;

        public event MemoCommentEventHandler CommentModified;

        public event MemoCommentEventHandler CommentDeleted;

        public MemoComments MemoComment
        {
            get { return _memoComment; }
            set
            {
                _memoComment = value;
                // Keep the value non-null: the add and delete handlers call its Add and Remove
                // without a check.
                _commentList.ItemsSource = _memoComment;
            }
        }

        public ChatPad()
        {
            GridView columns = new GridView();
            // Each binding path names a property of the items; in WPF a wrong path leaves the cell
            // blank instead of throwing.
            columns.Columns.Add(CreateColumn("Author", "Author"));
            columns.Columns.Add(CreateColumn("Date", "DateCreation"));
            columns.Columns.Add(CreateColumn("Comment", "Text"));

            _commentList = new ListView();
            _commentList.View = columns;
            // With single selection, SelectedItem identifies the one comment that Modify and
            // Delete act on.
            _commentList.SelectionMode = SelectionMode.Single;
            _commentList.SelectionChanged += new SelectionChangedEventHandler(_commentList_SelectionChanged);

            _commentBox = new TextBox();
            _commentBox.AcceptsReturn = true;
            _commentBox.TextWrapping = TextWrapping.Wrap;
            _commentBox.Height = 60;

            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(CreateButton("Add", new RoutedEventHandler(_addButton_Click)));
            buttons.Children.Add(CreateButton("Modify", new RoutedEventHandler(_modifyButton_Click)));
            buttons.Children.Add(CreateButton("Delete", new RoutedEventHandler(_deleteButton_Click)));

            DockPanel panel = new DockPanel();
            // DockPanel docks children in the order they are added, so the buttons take the bottom
            // edge, the text box sits above them, and the list, added last, fills the rest.
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel.SetDock(_commentBox, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(_commentBox);
            panel.Children.Add(_commentList);
            Content = panel;

            // This goes through the property so the new empty collection is also bound to the
            // list.
            MemoComment = new MemoComments();
        }

        private static GridViewColumn CreateColumn(string header, string path)
        {
            GridViewColumn column = new GridViewColumn();
            column.Header = header;
            column.DisplayMemberBinding = new Binding(path);
            return column;
        }

        private static Button CreateButton(string caption, RoutedEventHandler click)
        {
            Button button = new Button();
            button.Content = caption;
            button.MinWidth = 75;
            button.Margin = new Thickness(4);
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Returns null for another user's note or a read-only one, so Modify and Delete then do
        /// nothing at all.
        /// </summary>
        private MemoCommentItem SelectedOwnComment()
        {
            MemoCommentItem item = _commentList.SelectedItem as MemoCommentItem;
            if (item != null && item.MyNote && !item.ReadOnly)
            {
                return item;
            }
            return null;
        }

        private void _commentList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MemoCommentItem item = _commentList.SelectedItem as MemoCommentItem;
            // With no selection the box is emptied.
            _commentBox.Text = item != null ? item.Text : string.Empty;
        }

        private void _addButton_Click(object sender, RoutedEventArgs e)
        {
            // Text that is only whitespace still passes, because IsNullOrEmpty does not trim.
            if (!string.IsNullOrEmpty(_commentBox.Text))
            {
                MemoCommentItem item = new MemoCommentItem(Environment.UserName, DateTime.Now, _commentBox.Text);
                _memoComment.Add(item);
                _commentBox.Text = string.Empty;
                if (CommentAdded != null)
                {
                    CommentAdded(this, new MemoCommentEventArgs(item));
                }
            }
        }

        private void _modifyButton_Click(object sender, RoutedEventArgs e)
        {
            MemoCommentItem item = SelectedOwnComment();
            if (item != null)
            {
                // Unlike Add, there is no empty check here, so a comment can be changed to empty
                // text.
                item.Text = _commentBox.Text;
                if (CommentModified != null)
                {
                    CommentModified(this, new MemoCommentEventArgs(item));
                }
            }
        }

        private void _deleteButton_Click(object sender, RoutedEventArgs e)
        {
            MemoCommentItem item = SelectedOwnComment();
            if (item != null)
            {
                // The event is raised after removal and still carries the removed item.
                _memoComment.Remove(item);
                if (CommentDeleted != null)
                {
                    CommentDeleted(this, new MemoCommentEventArgs(item));
                }
            }
        }
    }
}
