/*
 * Holds a thread description cut down to the text between its first '<' and the next '>', plus a
 * percentage that starts at 1.
 */
using System;

namespace ptraced {
    public class DetailedThreadInfo {
        public int Percentage;
        public readonly string Description;

        public DetailedThreadInfo(string description) {
            Percentage = 1;

            var index = description.IndexOf('<');

            // A '<' at position 0 does not count, so "<abc>" stays whole; "Foo<bar" keeps "bar".
            if (index > 0) {
                description = description.Substring(index + 1);

                index = description.IndexOf('>');

                if (index > 0)
                    description = description.Substring(0, index);
            }

            Description = description;
        }
    }


}
