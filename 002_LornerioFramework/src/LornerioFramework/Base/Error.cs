/*
 * Holds an error or warning as a type, a code and a message, with ToString producing a labelled
 * multi-line dump.
 */
using System;
using System.Text;

namespace Lornerio.Framework.Base
{
    public class Error
    {
        protected string _errorcode;
        protected ErrorType _errortype;
        protected string _message;

        public ErrorType ErrorType
        {
            get { return _errortype; }
            set { _errortype = value; }
        }

        public string Code
        {
            get { return _errorcode; }
            set { _errorcode = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Chains to the three-argument constructor with ErrorType.Warning and an empty code and
        /// message, so no field starts null.
        /// </summary>
        public Error()
            : this(ErrorType.Warning, string.Empty, string.Empty)
        {

        }

        public Error(string code, string message)
            : this(ErrorType.Warning, code, message)
        {

        }

        public Error(ErrorType type, string code, string Message)
        {
            _errortype = type;
            _errorcode = code;
            _message = Message;
        }

        /// <summary>
        /// Each AppendLine ends with Environment.NewLine, and the fields are tab-indented under a
        /// header line. A null code or message prints as an empty value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbuild = new StringBuilder();
            sbuild.AppendLine("Class : Error");
            sbuild.AppendLine("\t Type : " + _errortype.ToString());
            sbuild.AppendLine("\t Code : " + _errorcode);
            sbuild.AppendLine("\t Message : " + _message);
            return sbuild.ToString();
        }
    }
}
