/*
 * Declares severity levels for messages and the handler signature for memo comment events.
 */
namespace Lornerio.Framework.Base
{
    public enum ErrorType 
    {
        Information,
        Warning,
        Error
    }

    public delegate void MemoCommentEventHandler(object sender, MemoCommentEventArgs evt);    
}
