/*
 * Keeps up to 16 recent search expressions, newest first, stored as numbered registry string
 * values. The constructor loads values in order until the first empty one. AddExpression moves or
 * adds an expression to the front, trims the list and writes it back.
 */
using System.Collections.Generic;
using ptraced.Tools;

namespace ptraced {

    public class SearchHistory {
        protected const int MAX_ITEM = 16;

        private readonly SearchRegConfig Config = new SearchRegConfig();

        public readonly List<string> Items = new List<string>();

        public SearchHistory() {
            for (var i = 0; i < MAX_ITEM; i++) {
                var value = Config.Items[i].Value;

                if (string.IsNullOrEmpty(value))
                    break;

                Items.Add(value);
            }
        }

        public void AddExpression(string expression) {
            var removed = true;

            // The loop repeats until no copy is left, so every duplicate is removed, not only the
            // first.
            while (removed) {
                removed = false;

                for (var i = 0; i < Items.Count; i++) {
                    if (Items[i] == expression) {
                        Items.RemoveAt(i);
                        removed = true;
                        break;
                    }
                }
            }

            Items.Insert(0, expression);

            // The list only goes past 16 when a new expression is added to a full list, and then
            // the oldest entry is dropped.
            while (Items.Count > MAX_ITEM)
                Items.RemoveAt(Items.Count - 1);

            WriteChangesToRegistry();
        }

        private void WriteChangesToRegistry() {
            for (var i = 0; i < MAX_ITEM; i++) {
                if (i >= Items.Count)
                    break;

                Config.Items[i].Value = Items[i];
            }
        }

        private class SearchRegConfig : RegConfigKey {
            public readonly List<RegConfigString> Items = new List<RegConfigString>();

            /// <summary>
            /// Creates one value for each slot, from Search0 to Search15, each with an empty
            /// default that marks the end of the list.
            /// </summary>
            public SearchRegConfig() : base("Software\\QUAREREX\\ptraced\\search") {
                for (var i = 0; i < MAX_ITEM; i++)
                    Items.Add(new RegConfigString(this, $"Search{i}", ""));
            }
        }
    }

}
