/*
 * Tests pin down how NavPad and MemoCommentItem split text, that MemoCommentItem.AddNewLine
 * notifies "Text", and the exact text of Error.ToString. Each NavPad field is recorded with its
 * separator code, so an expected string shows where a cut fell and why.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Lornerio.Framework;
using Lornerio.Framework.Base;
using Xunit;

namespace Lornerio.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void NavPadCutsAtLineBreakThenSpaceThenHard()
        {
            NavPad navpad = new NavPad();
            navpad.Text = "line one\nabcd efgh ijklmnopq";
            navpad.TextFieldLength = 10;
            List<string> pieces = new List<string>();
            string text = string.Empty;
            int separator = -1;
            while (!navpad.EOS)
            {
                navpad.GetNextTextField(ref text, ref separator);
                pieces.Add(separator + ":" + text);
            }
            // At 10 characters, the line break ends the first field (code 2), the space after
            // "efgh" ends the second (code 1), and the end of the text ends the third (code 0).
            Assert.Equal(new[] { "2:line one", "1:abcd efgh", "0:ijklmnopq" }, pieces);

            // Text with no line break or space is cut hard after 10 characters, and that cut is
            // also reported as code 0.
            navpad.Text = "abcdefghijkl";
            navpad.ResetTextPointer();
            navpad.GetNextTextField(ref text, ref separator);
            Assert.Equal("0:abcdefghij", separator + ":" + text);
            navpad.GetNextTextField(ref text, ref separator);
            Assert.Equal("0:kl", separator + ":" + text);
            Assert.True(navpad.EOS);

            navpad.Text = "line one\nline two";
            navpad.ResetTextPointer();
            navpad.GetNextTextField(ref text, ref separator);
            // Resetting after a read starts again from the first field.
            navpad.ResetTextPointer();
            navpad.GetNextTextField(ref text, ref separator);
            Assert.Equal("2:line one", separator + ":" + text);
        }

        [Fact]
        public void MemoCommentTextCutsIntoLines()
        {
            // At width 4 the space between words is dropped, while a longer word is cut into
            // pieces of 4, 4 and 2.
            Assert.Equal(new[] { "abcd", "efgh" }, new MemoCommentItem("me", DateTime.Now, "abcd efgh").getText(4));
            Assert.Equal(new[] { "abcd", "efgh", "ij" }, new MemoCommentItem("me", DateTime.Now, "abcdefghij").getText(4));
        }

        [Fact]
        public void MemoCommentAddNewLineNotifiesText()
        {
            MemoCommentItem item = new MemoCommentItem("me", DateTime.Now, "first");
            List<string> changed = new List<string>();
            item.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            item.AddNewLine("second");
            // The new text follows the old directly, with the line break after it.
            Assert.Equal("first" + "second" + Environment.NewLine, item.Text);
            Assert.Equal(new[] { "Text" }, changed);
        }

        [Fact]
        public void ErrorDescribesItself()
        {
            string text = new Error(ErrorType.Error, "E42", "Broken").ToString();
            Assert.Equal("Class : Error" + Environment.NewLine + "\t Type : Error" + Environment.NewLine
                + "\t Code : E42" + Environment.NewLine + "\t Message : Broken" + Environment.NewLine, text);
        }
    }
}
