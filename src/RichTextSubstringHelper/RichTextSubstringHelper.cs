namespace RichTextSubstringHelper
{
    public static class StringExt
    {
        /// <summary>
        /// Calls Consume exactly length times and returns what the maker has gathered.
        /// </summary>
        public static string RichTextSubString(this string text, int length)
        {
            var maker = new RichTextSubStringMaker(text);
            for (var i = 0; i < length; i++)
            {
                maker.Consume();
            }
            return maker.GetRichText();
        }

        public static int RichTextLength(this string text)
        {
            var maker = new RichTextSubStringMaker(text);
            var length = 0;
            while (maker.IsConsumable())
            {
                // Only steps where Consume returns true add to the length.
                if (maker.Consume())
                {
                    length += 1;
                }
            }
            return length;
        }

    }

    /// <summary>
    /// Walks a rich text one visible character at a time. Tags are passed over whole and kept in
    /// the output, and the tags still open are closed at the end of GetRichText.
    /// </summary>
    class RichTextSubStringMaker
    {
        /// <summary>
        /// Tags that stand alone and have no end tag.
        /// </summary>
        static readonly string[] noEndTagNames = { "br", "space", "pos", "page" };

        readonly string text;
        int index = 0;
        readonly System.Collections.Generic.List<RichTextTag> openTags = new System.Collections.Generic.List<RichTextTag>();

        public RichTextSubStringMaker(string text)
        {
            this.text = text ?? "";
        }

        /// <summary>
        /// True while any character or tag is left.
        /// </summary>
        public bool IsConsumable()
        {
            return index < text.Length;
        }

        /// <summary>
        /// Passes over the tags in front, then takes one visible character. Returns false when
        /// only tags were left.
        /// </summary>
        public bool Consume()
        {
            while (index < text.Length && text[index] == '<')
            {
                int close = text.IndexOf('>', index + 1);
                // A '<' without a '>' after it is plain text.
                if (close < 0)
                {
                    break;
                }
                string inside = text.Substring(index + 1, close - index - 1);
                index = close + 1;
                // A sprite shows as one character, so it is taken as the visible one.
                if (inside.ToLower().StartsWith("sprite"))
                {
                    return true;
                }
                readTag(inside);
            }
            if (index >= text.Length)
            {
                return false;
            }
            index++;
            return true;
        }

        /// <summary>
        /// The text taken so far, with the open tags closed, innermost first.
        /// </summary>
        public string GetRichText()
        {
            var result = new System.Text.StringBuilder(text.Substring(0, index));
            for (int i = openTags.Count - 1; i >= 0; i--)
            {
                result.Append(openTags[i].endTag);
            }
            return result.ToString();
        }

        /// <summary>
        /// Opens or closes a tag from its inside text, e.g. "color=#fff" or "/color".
        /// </summary>
        void readTag(string inside)
        {
            bool isEnd = inside.StartsWith("/");
            string name = isEnd ? inside.Substring(1) : inside;
            int nameEnd = name.IndexOfAny(new char[] { '=', ' ' });
            if (nameEnd >= 0)
            {
                name = name.Substring(0, nameEnd);
            }
            name = name.Trim().ToLower();
            if (isEnd)
            {
                // The innermost open tag of that name is closed.
                int last = openTags.FindLastIndex(x => x.tagName == name);
                if (last >= 0)
                {
                    openTags.RemoveAt(last);
                }
            }
            else if (name.Length > 0 && !inside.EndsWith("/") && System.Array.IndexOf(noEndTagNames, name) < 0)
            {
                openTags.Add(new RichTextTag { tagName = name });
            }
        }
    }

    class RichTextTag
    {
        public string tagName;

        public string endTag
        {
            get
            {
                // Built from the name: tagName "b" gives "</b>".
                return $"</{tagName}>";
            }
        }
    }
}
