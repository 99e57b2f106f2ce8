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
