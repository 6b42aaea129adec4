/*
 * Models notes as MemoCommentItem objects that report each property change through
 * INotifyPropertyChanged. MemoComments is a thread-aware collection that holds them, and
 * MemoCommentEventArgs carries one item. Every property setter goes through SetProperty, which
 * stores the value and raises PropertyChanged only when the value actually differs. getText splits
 * the note text into word-wrapped pieces returned as a TextCollection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Lornerio.Framework.Base
{
    [Serializable]
    public class MemoCommentEventArgs : EventArgs
    {
        private MemoCommentItem _commentItem;

        public MemoCommentEventArgs(MemoCommentItem commentItem)
        {
            _commentItem = commentItem;
        }

        public MemoCommentItem CommentItem
        {
            get
            {
                return _commentItem;
            }
        }

    }

    [Serializable]
    public class MemoCommentItem : INotifyPropertyChanged
    {
        private string _author;

        private DateTime _datetime;

        private string _text;

        private bool _readOnly;

        private bool _myNote;

        private int _lineNo;

        public event PropertyChangedEventHandler PropertyChanged;

        public MemoCommentItem()
            : this(string.Empty, DateTime.Now, string.Empty)
        {
        }

        public MemoCommentItem(string name, DateTime datetime, string text)
            : this(0, name, datetime, text, false, true)
        {

        }

        public MemoCommentItem(int lineNo, string name, DateTime datetime, string text, bool readOnly, bool myNote)
        {
            _lineNo = lineNo;
            _author = name;
            _datetime = datetime;
            _text = text;
            _readOnly = readOnly;
            _myNote = myNote;
        }

        public int LineNo
        {
            get 
            {
                return _lineNo;
            }
            set
            {
                SetProperty(ref _lineNo, value);
            }
        }

        public String Author
        {
            get
            {
                return _author;
            }
            set
            {
                SetProperty(ref _author, value);
            }
        }

        public DateTime DateCreation
        {
            get
            {
                return _datetime;
            }
            set
            {
                SetProperty(ref _datetime, value);
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty(ref _text, value);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                SetProperty(ref _readOnly, value);
            }
        }

        public bool MyNote 
        {
            get
            {
                return _myNote;
            }
            set
            {
                SetProperty(ref _myNote, value);
            }
        }

        public void AddString(string value)
        {

            // Goes through the Text setter rather than the field, so PropertyChanged fires.
            // Appending an empty string to non-null text fires nothing, because the value is
            // unchanged.
            Text += value;
            
        }

        public void AddNewLine(string value)
        {
            // A null _text starts an empty builder. AppendLine puts Environment.NewLine after
            // value, so the new text ends with a line break.
            StringBuilder insertString = new StringBuilder(_text);
            insertString.AppendLine(value);
            Text = insertString.ToString();
        }

        /// <summary>
        /// Wraps the text into pieces of at most length characters, breaking at the last space at
        /// or before position length and dropping that space. Example with length 8 and text "hello
        /// world foo": the space at 5 gives "hello"; the rest, "world foo", breaks at 5 again for
        /// "world"; and "foo" is shorter than 8, so it is added whole. Empty or null text yields an
        /// empty collection.
        /// </summary>
        public TextCollection getText(int length)
        {
            TextCollection textColl = new TextCollection();
            String text =_text;
            while(!String.IsNullOrEmpty(text))
            {
                if(text == null || text.Length < length)
                {
                    textColl.Add(text);
                    text = string.Empty;
                }
                else
                {
                    int index =text.LastIndexOf(" ",length);
                    textColl.Add(string.Format("{0}",text.Substring(0,index > 0 ? index : length).Trim()));
                    // A space at index 0 counts as no space, so the piece is cut hard at length
                    // characters and then trimmed.
                    if(index > 0)
                    {
                        text = text.Substring(index + 1);
                    }
                    else
                    {
                        text = text.Substring(length);
                    }
                }
            }
            return textColl;
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The compiler fills in the property name from the calling setter, so each setter reports
        /// its own name.
        /// </summary>
        void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }


    [Serializable]
    public class MemoComments : AsyncObservableCollection<MemoCommentItem>
    {
    }

    [Serializable]
    public class TextCollection : List<string>
    {
    }
}
