/*
 * Turns CSS source text into CssToken values, one per Get call, by reading characters from the
 * shared TextSource through Peek and Read, which return Symbols.EndOfFile outside the text. Get
 * picks a token kind from the first character and hands off to helpers such as StringToken,
 * NumericToken and IdentLike, which in turn use ReadName and ReadEscape. All of them move
 * Source.Index forward, and a few step it back by one so a helper can reread the character Get
 * already consumed. Problems do not throw: they are reported through the Error event and a token
 * is still returned.
 */
namespace AngleSharp.Css.Parser
{
    using AngleSharp.Css.Dom.Events;
    using AngleSharp.Css.Parser.Tokens;
    using AngleSharp.Text;
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Tokenizes the source code based on the CSS specification. The
    /// implementation is based on the w3c CSS tokenizer and adjusted for
    /// further use in combination with AngleSharp and reducing allocations.
    /// </summary>
    sealed class CssTokenizer : BaseTokenizer
    {
        #region events

        /// <summary>
        /// Will be raised if some parsing error occurred.
        /// </summary>
        public event EventHandler<CssErrorEvent> Error;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a tokenizer over the source.
        /// </summary>
        public CssTokenizer(TextSource source)
            : base(source)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the next token; comments are skipped, and the end of the text gives the end of
        /// file token again and again.
        /// </summary>
        public CssToken Get()
        {
            // Read consumes the character, so from here on Source.Index points just past c.
            var c = Read();

            while (c == '/' && Current == '*')
            {
                var end = Source.Text.IndexOf("*/", Source.Index + 1, StringComparison.Ordinal);

                if (end < 0)
                {
                    // An unclosed comment swallows the rest of the text, and the next Read yields
                    // end of file.
                    Source.Index = Source.Text.Length;
                    RaiseErrorOccurred(CssParseError.EOF);
                }
                else
                {
                    Source.Index = end + 2;
                }

                c = Read();
            }

            switch (c)
            {
                case Symbols.EndOfFile:
                    return new CssToken(CssTokenType.EndOfFile, String.Empty);
                // A run of any length of these characters collapses into one Whitespace token with
                // the value " ".
                case ' ' or '\t' or '\n' or '\r' or '\f':
                    while (Current.IsSpaceCharacter())
                    {
                        Read();
                    }

                    return new CssToken(CssTokenType.Whitespace, " ");
                case '"' or '\'':
                    return StringToken(c);
                case '#':
                    // The '#' itself is not part of the value: "#fff" gives a Hash token with the
                    // value "fff".
                    return Current.IsName() || IsEscape(0) ? new CssToken(CssTokenType.Hash, ReadName()) : Delim(c);
                case '(':
                    return new CssToken(CssTokenType.RoundBracketOpen, "(");
                case ')':
                    return new CssToken(CssTokenType.RoundBracketClose, ")");
                case '[':
                    return new CssToken(CssTokenType.SquareBracketOpen, "[");
                case ']':
                    return new CssToken(CssTokenType.SquareBracketClose, "]");
                case '{':
                    return new CssToken(CssTokenType.CurlyBracketOpen, "{");
                case '}':
                    return new CssToken(CssTokenType.CurlyBracketClose, "}");
                case ',':
                    return new CssToken(CssTokenType.Comma, ",");
                case ':':
                    return new CssToken(CssTokenType.Colon, ":");
                case ';':
                    return new CssToken(CssTokenType.Semicolon, ";");
                // Only the full "<!--" makes a Cdo token; a lone '<' falls through to the Delim at
                // the end of the method.
                case '<' when Peek(0) == '!' && Peek(1) == '-' && Peek(2) == '-':
                    Source.Index += 3;
                    return new CssToken(CssTokenType.Cdo, "<!--");
                case '@':
                    return StartsIdent(0) ? new CssToken(CssTokenType.AtKeyword, ReadName()) : Delim(c);
                case '\\':
                    // Offset -1 is the backslash just read; a backslash followed by a line feed is
                    // not an escape and ends up as a Delim with an error.
                    if (IsEscape(-1))
                    {
                        // The backslash is put back so ReadName sees the escape and decodes it as
                        // part of the name.
                        Source.Index--;
                        return IdentLike();
                    }

                    RaiseErrorOccurred(CssParseError.InvalidCharacter);
                    return Delim(c);
            }

            // Steps back onto c so StartsNumber, StartsIdent and the token readers can look at c
            // as offset 0.
            Source.Index--;

            // Numbers are checked before identifiers, so "-5" becomes a Number and not an
            // identifier starting with '-'.
            if (StartsNumber())
            {
                return NumericToken();
            }
            else if (c == '-' && Peek(1) == '-' && Peek(2) == '>')
            {
                // Checked before StartsIdent, because "--" would also start an identifier; the
                // index is on the '-', so adding 3 consumes "-->".
                Source.Index += 3;
                return new CssToken(CssTokenType.Cdc, "-->");
            }
            else if (StartsIdent(0))
            {
                return IdentLike();
            }

            // Consumes c again, since no multi-character token starts here.
            Source.Index++;
            return Delim(c);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Raises the error occurred event with the given CSS parse error
        /// at the given text position.
        /// </summary>
        /// <param name="error">The error that should be raised.</param>
        /// <param name="position">The position of the error.</param>
        internal void RaiseErrorOccurred(CssParseError error, TextPosition position)
        {
            // With no subscribers the error is dropped and tokenizing goes on.
            if (Error != null)
                Error(this, new CssErrorEvent(error, position));
        }

        #endregion

        #region Helpers

        void RaiseErrorOccurred(CssParseError code) => RaiseErrorOccurred(code, GetCurrentPosition());

        Char Current => Peek(0);

        /// <summary>
        /// Any index before the start or past the end of the text, including negative offsets,
        /// reads as Symbols.EndOfFile.
        /// </summary>
        Char Peek(Int32 offset)
        {
            var index = Source.Index + offset;
            return index >= 0 && index < Source.Text.Length ? Source.Text[index] : Symbols.EndOfFile;
        }

        Char Read()
        {
            var c = Current;
            // The index never passes the text length, so reading at the end keeps returning end of
            // file without moving.
            Source.Index = Math.Min(Source.Index + 1, Source.Text.Length);
            return c;
        }

        static CssToken Delim(Char c) => new CssToken(CssTokenType.Delim, c.ToString());

        /// <summary>
        /// A backslash at the offset starts an escape unless a line feed follows it.
        /// </summary>
        Boolean IsEscape(Int32 offset) => Peek(offset) == '\\' && Peek(offset + 1) != '\n';

        /// <summary>
        /// A leading '-' must be followed by a name start, a second '-' or an escape, so "-x", "--"
        /// and "-\41" qualify but "-1" does not.
        /// </summary>
        Boolean StartsIdent(Int32 offset)
        {
            var c = Peek(offset);

            if (c == '-')
            {
                c = Peek(offset + 1);
                return c.IsNameStart() || c == '-' || IsEscape(offset + 1);
            }

            return c.IsNameStart() || IsEscape(offset);
        }

        /// <summary>
        /// An optional sign, then a digit or a '.' followed by a digit: "+.5" qualifies, "+." does
        /// not.
        /// </summary>
        Boolean StartsNumber()
        {
            var offset = Current is '+' or '-' ? 1 : 0;
            return Peek(offset).IsDigit() || (Peek(offset) == '.' && Peek(offset + 1).IsDigit());
        }

        /// <summary>
        /// Stops at the first character that is neither a name character nor an escape, and returns
        /// an empty string if there is none.
        /// </summary>
        String ReadName()
        {
            var name = new StringBuilder();

            while (true)
            {
                if (Current.IsName())
                {
                    name.Append(Read());
                }
                else if (IsEscape(0))
                {
                    // Skips the backslash, because ReadEscape expects to start after it.
                    Read();
                    name.Append(ReadEscape());
                }
                else
                {
                    return name.ToString();
                }
            }
        }

        /// <summary>
        /// Reads the escape after its backslash: up to six hex digits and one whitespace, or one
        /// character.
        /// </summary>
        String ReadEscape()
        {
            var start = Source.Index;

            // At most six hex digits are taken: in "\0000411" the code is 0x41 and the final "1"
            // stays in the text.
            while (Source.Index - start < 6 && Uri.IsHexDigit(Current))
            {
                Read();
            }

            // With no hex digit the escape stands for the next character as it is, so "\;" gives
            // ";".
            if (Source.Index == start)
            {
                if (Current == Symbols.EndOfFile)
                {
                    RaiseErrorOccurred(CssParseError.EOF);
                    return "\uFFFD";
                }

                return Read().ToString();
            }

            // Parsing cannot overflow, because six hex digits reach at most 0xFFFFFF.
            var code = Int32.Parse(Source.Text.AsSpan(start, Source.Index - start), NumberStyles.HexNumber, CultureInfo.InvariantCulture);

            // One whitespace character after the hex digits ends the escape and is dropped, so
            // "\41 B" gives "AB".
            if (Current.IsSpaceCharacter())
            {
                Read();
            }

            // Zero, values above the Unicode range and surrogate codes become U+FFFD, because
            // Char.ConvertFromUtf32 rejects the last two.
            return code == 0 || code > 0x10FFFF || (code >= 0xD800 && code <= 0xDFFF) ? "\uFFFD" : Char.ConvertFromUtf32(code);
        }

        /// <summary>
        /// Starts just after the opening quote; the other quote kind is kept as an ordinary
        /// character inside the value.
        /// </summary>
        CssToken StringToken(Char quote)
        {
            var value = new StringBuilder();

            while (true)
            {
                var c = Read();

                if (c == quote)
                {
                    return new CssToken(CssTokenType.String, value.ToString());
                }
                else if (c == Symbols.EndOfFile)
                {
                    RaiseErrorOccurred(CssParseError.EOF);
                    return new CssToken(CssTokenType.String, value.ToString());
                }
                else if (c == '\n')
                {
                    // The line feed is left unread so the next Get returns it as whitespace.
                    Source.Index--;
                    RaiseErrorOccurred(CssParseError.LineBreakUnexpected);
                    return new CssToken(CssTokenType.BadString, value.ToString());
                }
                else if (c == '\\')
                {
                    // A backslash before a line feed continues the string onto the next line, and
                    // neither character is kept.
                    if (Current == '\n')
                    {
                        Read();
                    }
                    else if (Current != Symbols.EndOfFile)
                    {
                        // A backslash right before end of file adds nothing, and the next Read
                        // ends the string.
                        value.Append(ReadEscape());
                    }
                }
                else
                {
                    value.Append(c);
                }
            }
        }

        /// <summary>
        /// Entered with Source.Index on the sign or first character, as checked by StartsNumber;
        /// the token value is the raw text, not a parsed number.
        /// </summary>
        CssToken NumericToken()
        {
            var start = Source.Index;

            if (Current is '+' or '-')
            {
                Read();
            }

            while (Current.IsDigit())
            {
                Read();
            }

            // A '.' joins the number only with a digit after it, so in "1.x" the number is "1".
            if (Current == '.' && Peek(1).IsDigit())
            {
                Read();

                while (Current.IsDigit())
                {
                    Read();
                }
            }

            // The offset reaches past an optional sign: for "1e+5" it is 2 and the digit at offset
            // 2 is checked.
            var exponent = Peek(1) is '+' or '-' ? 2 : 1;

            // In "2em" no digit follows the 'e', so it is left for the unit and the result is
            // Dimension "2em".
            if (Current is 'e' or 'E' && Peek(exponent).IsDigit())
            {
                Source.Index += exponent;

                while (Current.IsDigit())
                {
                    Read();
                }
            }

            var number = Source.Text.Substring(start, Source.Index - start);

            // A Dimension value is the number followed by the unit, so "10px" gives "10px"; a
            // Percentage value drops the '%'.
            if (StartsIdent(0))
            {
                return new CssToken(CssTokenType.Dimension, number + ReadName());
            }
            else if (Current == '%')
            {
                Read();
                return new CssToken(CssTokenType.Percentage, number);
            }

            return new CssToken(CssTokenType.Number, number);
        }

        /// <summary>
        /// A name followed directly by '(' becomes a Function token, and the '(' is consumed.
        /// </summary>
        CssToken IdentLike()
        {
            var name = ReadName();

            if (Current != '(')
            {
                return new CssToken(CssTokenType.Ident, name);
            }

            Read();

            // Checked with Isi against FunctionNames.Url; an unquoted argument is read here as one
            // Url token.
            if (name.Isi(FunctionNames.Url))
            {
                var start = Source.Index;

                while (Current.IsSpaceCharacter())
                {
                    Read();
                }

                if (Current is not ('"' or '\''))
                {
                    return UrlToken();
                }

                // For a quoted argument the index returns to just after '(', so the whitespace and
                // the string come out as separate tokens after the Function token.
                Source.Index = start;
            }

            return new CssToken(CssTokenType.Function, name);
        }

        /// <summary>
        /// Starts after the '(' and any leading whitespace; the value holds the address with its
        /// escapes decoded.
        /// </summary>
        CssToken UrlToken()
        {
            var value = new StringBuilder();

            while (true)
            {
                var c = Read();

                if (c == ')')
                {
                    return new CssToken(CssTokenType.Url, value.ToString());
                }
                else if (c == Symbols.EndOfFile)
                {
                    RaiseErrorOccurred(CssParseError.EOF);
                    return new CssToken(CssTokenType.Url, value.ToString());
                }
                else if (c.IsSpaceCharacter())
                {
                    // Whitespace is allowed only directly before the closing ')' or the end of
                    // file, and it is not kept in the value.
                    while (Current.IsSpaceCharacter())
                    {
                        Read();
                    }

                    if (Current is ')' or Symbols.EndOfFile)
                    {
                        continue;
                    }

                    return BadUrl();
                }
                else if (c is '"' or '\'' or '(' || (c < ' ' && c != '\t') || c == '\u007F')
                {
                    // Quotes, '(', control characters other than tab, and DEL make the url bad.
                    return BadUrl();
                }
                else if (c == '\\')
                {
                    // A backslash before a line feed is not an escape and makes the url bad.
                    if (!IsEscape(-1))
                    {
                        return BadUrl();
                    }

                    value.Append(ReadEscape());
                }
                else
                {
                    value.Append(c);
                }
            }
        }

        /// <summary>
        /// Reports the bad url() and skips to its end.
        /// </summary>
        CssToken BadUrl()
        {
            RaiseErrorOccurred(CssParseError.InvalidCharacter);

            while (Current is not (')' or Symbols.EndOfFile))
            {
                // An escaped character is skipped along with its backslash, so "\)" does not end
                // the bad url.
                if (IsEscape(0))
                {
                    Read();
                }

                Read();
            }

            // Consumes the closing ')'; at end of file the index stays where it is.
            Read();
            return new CssToken(CssTokenType.BadUrl, String.Empty);
        }

        #endregion
    }
}
