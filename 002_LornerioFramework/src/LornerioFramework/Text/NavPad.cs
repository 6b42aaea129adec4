/*
 * Stores text and hands it out in consecutive segments of at most TextFieldLength characters, so
 * it can fill fixed-length fields piece by piece. A caller sets or appends text, calls
 * ResetTextPointer, and then calls GetNextTextField until EOS. Each segment ends before a newline
 * within reach, or else before the last space within reach, or else at a hard cut; the separator
 * is left out and skipped on the next call. The other members are display settings whose getters
 * fall back to fixed defaults.
 */
namespace Lornerio.Framework
{
    using System;
    using System.Drawing;
    using Lornerio.Framework.Base;
    using System.Windows.Media;
    
    /// <summary>
    /// Text container to display huge amounts of text on Dynamics NAV
    /// </summary>
    [Serializable]
    public class NavPad
    {
        private string _text;
        /// <summary>
        /// Index just past the last returned segment; the next newline or space search starts here,
        /// and EOS compares it with Count.
        /// </summary>
        private int _textpointer;

        /// <summary>
        /// Start index of the most recently returned segment, set by SetTextPointer before the
        /// pointer moves.
        /// </summary>
        private int _prevtextpointer;
        /// <summary>
        /// How the last segment ended: 0 is a hard cut or end of text, 1 is a space and 2 is a
        /// newline. A value of 1 or 2 makes the next call step over that one character.
        /// </summary>
        private int _prevseperator;
        private int _textfieldlength;
        private string _title;
        private string _OKbuttontext;
        private string _Cancelbuttontext;
        private bool _textchanged;
        private string _changedwarningtext;
        private string _changedwarningtitletext;

        // Font
        private System.Drawing.Font _font;
        private int _fontsize;
        private string _fontname;        
        private bool _readonly;
    

        public int TextFieldLength
        {
            get { return _textfieldlength;}
            set { _textfieldlength = value;}
        }

        public string Text
        {
          get { return _text; }
          set { 
                // Replacing the text does not rewind the pointer, so call ResetTextPointer before
                // reading segments of the new text.
                _text = value;
                _textchanged = false; // reset the changed/unchanged state
              }
        }

        public Boolean EOS
        {
           get { return (this.Count <= _textpointer); }
        }

        public int TextPointer
        {
            get { return _textpointer; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public int Count
        {
            get { return _text.Length; }
        }

        public string OKButtonText
        {
            get 
            {
                // A null or empty value falls back to the built-in label.
                if (String.IsNullOrEmpty(_OKbuttontext))
                {
                    return "&OK";
                }
                else
                {
                    return _OKbuttontext;
                }
            }
            
            set { _OKbuttontext = value; }
        }

        public string CancelButtonText
        {
            get
            {
                if (String.IsNullOrEmpty(_Cancelbuttontext))
                {
                    return "&Cancel";
                }
                else
                {
                    return _Cancelbuttontext;
                }
            }

            set { _Cancelbuttontext = value; }
        }

        public Boolean TextChanged
        {
            get { return _textchanged;}
            set { _textchanged = value;}
        }

        public String ChangedWarningText
        {
            get { 
                if (String.IsNullOrEmpty(_changedwarningtext))
                {
                    return "The text has been changed. this one will be lost";
                }
                else
                {
                    return _changedwarningtext;
                }
            }
            set { _changedwarningtext = value;}
        }

        public String ChangedWarningTitleText
        {
            get {
                  if (String.IsNullOrEmpty(_changedwarningtitletext))
                {
                    return "Warning: Text changed!";
                }
                else
                {
                    return _changedwarningtitletext;
                }
            }
            set { _changedwarningtitletext = value;}
        }

        public int FontSize
        {
            // Write-only. Only the Font getter reads it, and there 0 means the default size 10.
            set { _fontsize = value;}
        }

        public string FontName
        {
            set { _fontname = value;}
        }

        public System.Drawing.Font Font
        {
            
            get
            {
                // Each read writes any missing defaults back into the fields and builds a new Font
                // from them.
                if (_fontsize == 0)
                {
                    _fontsize = 10;
                }
                if (String.IsNullOrEmpty(_fontname))
                {
                    _fontname = "Verdana";
                }
                _font = new System.Drawing.Font(_fontname, _fontsize, System.Drawing.FontStyle.Regular);
               
                return _font;
            }
        }

        public Boolean ReadOnly
        {
            get { return _readonly;}
            set { _readonly = value;}
        }

        public NavPad() :this(false, "Dynamics Nav TextPad"){ }

        public NavPad(Boolean ReadOnly,string Title)
        {
            _textpointer = 0;
            _prevtextpointer = 0;
            _prevseperator = 0;
            _textchanged = false;
            _readonly = ReadOnly;
            _title = Title;
            _text = String.Empty;
        }

        /// <summary>
        /// Moves the pointer to the end of the next segment and records where it started. It tries
        /// a newline within TextFieldLength first. When more than TextFieldLength characters
        /// remain, it then tries the last space within that length. Otherwise it cuts. Seperator
        /// reports which of these ended the segment.
        /// </summary>
        private void SetTextPointer(ref int Seperator)
        {
            

            // A previous space or newline sits at the pointer, so stepping one past it keeps that
            // character out of both segments.
            switch (_prevseperator)
            {
                case 1:
                    _textpointer ++;
                break;
                case 2:
                    _textpointer++;
                break;
            }

          _prevtextpointer = _textpointer;
            
        if (!SetTextPointerToNextCR()) 
        {         
            if ((this.Count-_textpointer) > this.TextFieldLength) 
                  {
                    if (!SetTextPointerToNextSpace())
                    {
                     SetTextPointerToFieldLength();
                     Seperator = 0;
                     }
                     else
                     {
                     Seperator = 1;
                     }
                     
                   }
                else 
                   {
                    // The rest of the text fits, so this moves the pointer to the end of the text.
                    SetTextPointerToFieldLength();
                    Seperator = 0;
                   }  

        }
       else 
       {
       Seperator = 2;
       }
    
       _prevseperator = Seperator;
          
        }

        private bool SetTextPointerToNextCR()
        {
            int tmppos;
            Char delimiter = '\n';
            bool retval = false;

            // A newline right at the pointer gives an empty segment, as happens with two newlines
            // in a row.
            tmppos = this._text.IndexOf(delimiter, this._textpointer);

              if (tmppos == -1)
              {            
                retval = false;                
              }
              else
              {                
                // A newline more than TextFieldLength characters away is ignored, so a long line
                // falls back to splitting at a space or a hard cut.
                if (((tmppos - this._textpointer) > this._textfieldlength))
                {                    
                    retval = false;                    
                }
                else
                {                                        
                    this._textpointer = tmppos;
                    retval = true;                    
                }

              }
                
            return retval;
            
        }

        private bool SetTextPointerToNextSpace()
        {
        
            int returnPos = 0;
            int tmppos = 0; 
            bool bexit;
            bool retval = false;
         
            tmppos = this._textpointer;           
            bexit = false;
                      
            // Walks every space from the pointer onward and keeps the last one that is no more
            // than TextFieldLength characters past the pointer.
            while (!bexit)
            {
                tmppos = this._text.IndexOf(" ", tmppos);
                if (tmppos == -1)
                {
                    bexit = true;                    
                }
                else if((tmppos - this._textpointer) > this._textfieldlength)
                {
                    bexit = true;                 
                }
                else
                {
                    returnPos = tmppos;          
                    tmppos++;
                }
            }


                if (tmppos > 0)
                {
                    tmppos--;
                }
                
                // A returnPos of 0 means no space was kept; this also discards a space at index 0.
                if (!(returnPos > 0))
                {
                    retval = false;                
                         
                }
                else
                {
                    if ((returnPos - this._textpointer) > this._textfieldlength)
                    {
                        
                        retval = false;                        
                    }
                    else
                    {                        
                        this._textpointer = returnPos;
                        retval = true;                      
                    }
                }
                          
            return retval;            

        }

        private bool SetTextPointerToFieldLength()
        {
            // For "abcdefghij" with length 4 and no spaces or newlines, successive segments are
            // "abcd", "efgh" and "ij".
            if (this.Count - this._prevtextpointer > this._textfieldlength)            
            {
                this._textpointer += this._textfieldlength;    
            }
            else
            {
               this._textpointer = this.Count;
            }

            return true;
        }

        public void AppendText(string Text)
        {
            _text += Text;
        }

        /// <summary>
        /// Starts reading from the beginning. Clearing _prevseperator stops the next call from
        /// skipping the first character.
        /// </summary>
        public void ResetTextPointer()
        {
            _textpointer = 0;
            _prevseperator = 0;
        }

        /// <summary>
        /// Returns the next segment in ReturnText and how it ended in ReturnSeperator. For "hello
        /// world foo" with TextFieldLength 8, the calls give "hello" (1), "world" (1) and "foo"
        /// (0), after which EOS is true. A text ending in a newline yields one extra empty segment
        /// before EOS.
        /// </summary>
        public void GetNextTextField(ref string ReturnText, ref int ReturnSeperator)
        {
            SetTextPointer(ref ReturnSeperator);          
            ReturnText = _text.Substring(_prevtextpointer, _textpointer - _prevtextpointer);
        }
    
    }
}
