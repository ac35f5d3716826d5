using System;
using System.Linq;
using System.Text;

using ScintillaNET;

namespace ptraced
{
    /// <summary>
    /// Line styler for trace output: a line whose first character is '[' gets a header style,
    /// upgraded to warning or error by the text after the bracket.
    /// </summary>
    public static class TraceLexer
    {
        #region Public Methods

        /// <summary>
        /// Style the specified range.
        /// </summary>
        public static void Style(ScintillaNET.Scintilla scintilla, int startPos, int endPos)
        {
            // Start at beginning of line
            var startLine = scintilla.LineFromPosition(startPos);
            // Styling must start at a line start so the header test sees each line's first
            // character.
            startPos = scintilla.Lines[startLine].Position;

            var capture = new StringBuilder();

            // Tell Scintilla the starting position for setting styling
            scintilla.StartStyling(startPos);

            // Keep track of our state
            int state = 1;
            int length = 0;
            int startStyle = StyleDefault;

            // The whole text is fetched once; indexing it per character avoids a call into the
            // control for each position.
            string text = scintilla.Text;

            while (startPos < endPos)
            {
                // Grab the char at the current position
                char c = text[startPos++];

                // Pattern is \n[tid] optname: [blah]...
                // where optname is any length
                if (c == '\n')
                {
                    // Set line styling
                    if (startStyle != StyleDefault)
                    {
                        // Capture holds everything after '[' up to the newline, so the match can
                        // fall anywhere on the line.
                        string option = capture.ToString();

                        // WARNING is checked first, so a line holding both words is styled as a
                        // warning.
                        if (option.Contains("WARNING"))
                        {
                            startStyle = StyleWarning;
                        }
                        else if (option.Contains("ERROR"))
                        {
                            startStyle = StyleError;
                        }

	                    // Set the styling for the string
	                    scintilla.SetStyling(length, startStyle);
                        // The newline is not included in this run; it starts the next default run,
                        // which is why length becomes 1 just below.
                        length = 0;
                        startStyle = StyleDefault;
                    }

                    state = 1;
                    length++;

                    continue;
                }

                // State 1 means the current character is the first on its line.
                if (state == 1)
                {
                    if (c == '[')
                    {
                        // Flush the pending default run, newlines included, before the header run
                        // starts.
                        if (length > 0)
                        {
	                        // Set the styling for the string
	                        scintilla.SetStyling(length, startStyle);
                        }

                        capture.Clear();
                        length = 1;
                        startStyle = StyleHeader;
                    }
                    else
                    {
                        length++;
                    }
                    state++;
                }
                else
                {
                    // Capture the header text
                    if (startStyle == StyleHeader)
                    {
                        capture.Append(c);
                    }

                    length++;
                    state++;
                }
            }

            // A header line that ends the range without a newline is upgraded the same way.
            if (startStyle != StyleDefault)
            {
                string option = capture.ToString();
                startStyle = option.Contains("WARNING") ? StyleWarning : (option.Contains("ERROR") ? StyleError : startStyle);
            }

            // Set the styling for the string
            scintilla.SetStyling(length, startStyle);
        }

        #endregion Public Methods

        public const int StyleDefault = 0;
        public const int StyleHeader = 1;
        public const int StyleError = 2;
        public const int StyleWarning = 3;
    }
}
