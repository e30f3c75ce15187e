/*
 * Checks the message helpers: ManageError turns an exception into a code and text pair,
 * FormatMessage builds an underscore-joined entry ending in a slash, ComposeMsg fills %V markers
 * from such an entry, and MsgFixed adds labelled context lines.
 */
using System;
using Xunit;

namespace clUtilities.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void ManageErrorBuildsTheErrorPair()
        {
            long lngErr = 0;
            string sErrMsg = "";
            var ex = new InvalidOperationException("boom");
            cExceptions.ManageError("Load", ex, ref lngErr, ref sErrMsg);
            Assert.Equal((long)ex.HResult, lngErr);
            Assert.Equal("Error: " + ex.HResult + " - boom - Load", sErrMsg);
        }

        [Fact]
        public void FormatMessageAppendsTheCodeOnce()
        {
            Assert.Equal("Low CODE_1.5_-1E+35_-999/", cExceptions.FormatMessage("Low ", "CODE", 1.5));
            // An input that already holds the code comes back unchanged, even though a new value
            // is passed.
            Assert.Equal("Low CODE_1_2_3/", cExceptions.FormatMessage("Low CODE_1_2_3/", "CODE", 9));
        }

        [Fact]
        public void ComposeMsgFillsTheValuesOfAFormattedEntry()
        {
            var sStr = cExceptions.FormatMessage("", "E01", 1.5, 2, 3).TrimEnd('/').Split('_');
            string sMsg = "Value %V  above %V";
            // The two markers take the first two values, and the double space before "above" comes
            // out as a single space.
            Assert.Equal("Value 1.5 above 2", cExceptions.ComposeMsg(ref sMsg, 3, sStr, ".", ","));
            Assert.Equal("Value 1.5 above 2", sMsg);
        }

        [Fact]
        public void MsgFixedAddsALineForEachGivenPart()
        {
            var nl = Environment.NewLine;
            Assert.Equal("Err" + nl + "FORM: F" + nl + "TABLE: T" + nl + "QUERY: Q" + nl + "ROUTINE: R",
                CMsgFixed.MsgFixed("Err", "F", "T", "Q", "R"));
            // Parts that are left out add no line.
            Assert.Equal("Err" + nl + "TABLE: T", CMsgFixed.MsgFixed("Err", sTable: "T"));
        }
    }
}
