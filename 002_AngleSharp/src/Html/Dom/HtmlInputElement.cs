/*
 * Models the input element, whose behaviour switches on Type, read from the type attribute through
 * GetKeyword with the Types list. Value, checkedness and files are held in private fields that
 * shadow the value and checked attributes until Reset clears them. ValueAsNumber and ValueAsDate
 * convert through Value, and StepUp and StepDown write back through it. Constraints gathers
 * validity flags from Value, the group of same-named radios and the min, max, step and pattern
 * attributes. Files is created empty, and nothing in this class adds to it.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// The input element: its value and checkedness by the mode of its type, its files, and its
/// constraints. No file is ever chosen here.
/// </summary>
sealed class HtmlInputElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlTextControlElement(owner, localName, prefix, flags), IHtmlInputElement
{
    /// <summary>
    /// The keywords that Type is read against. Every type switch in this class branches only on
    /// names from this list.
    /// </summary>
    private static readonly String[] Types =
    [
        "hidden", "text", "search", "tel", "url", "email", "password", "date", "month", "week", "time", "datetime-local",
        "number", "range", "color", "checkbox", "radio", "file", "submit", "image", "reset", "button",
    ];

    /// <summary>
    /// The dirty value: null until Value is set on a type that stores it here. From then on it
    /// hides the value attribute from the Value getter, until Reset clears it.
    /// </summary>
    private String? _value;
    /// <summary>
    /// Null means checkedness follows the checked attribute. Once IsChecked is set on this input,
    /// or a radio of its group is checked, this field wins until Reset.
    /// </summary>
    private Boolean? _checkedness;
    /// <summary>
    /// Null until Files is first read on a file input. Assigning an empty Value sets it back to
    /// null, so the next read creates a new empty list.
    /// </summary>
    private FileList? _files;

    public String? Accept { get => GetString("accept"); set => SetString("accept", value); }
    public String? Autocomplete { get => GetString("autocomplete"); set => SetString("autocomplete", value); }
    public String Type { get => GetKeyword("type", "text", "text", Types); set => SetAttribute("type", value); }
    public String? AlternativeText { get => GetString("alt"); set => SetString("alt", value); }
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? Maximum { get => GetString("max"); set => SetString("max", value); }
    public String? Minimum { get => GetString("min"); set => SetString("min", value); }
    public String? Pattern { get => GetString("pattern"); set => SetString("pattern", value); }
    public String? Step { get => GetString("step"); set => SetString("step", value); }
    /// <summary>
    /// Looks up the element whose id the list attribute names. Yields null when nothing is found or
    /// the match is not a datalist.
    /// </summary>
    public IHtmlDataListElement? List => FindById(GetAttribute("list")) as IHtmlDataListElement;
    public String? FormAction { get => GetAction("formaction"); set => SetString("formaction", value); }
    public String? FormEncType { get => GetKeyword("formenctype", "", HtmlFormElement.EncTypes[0], HtmlFormElement.EncTypes); set => SetString("formenctype", value); }
    public String? FormMethod { get => GetKeyword("formmethod", "", "get", HtmlFormElement.Methods); set => SetString("formmethod", value); }
    public Boolean FormNoValidate { get => HasAttribute("formnovalidate"); set => SetBooleanAttribute("formnovalidate", value); }
    public String? FormTarget { get => GetString("formtarget"); set => SetString("formtarget", value); }
    public String? DefaultValue { get => GetString("value"); set => SetString("value", value); }
    public Boolean IsIndeterminate { get; set; }
    public Boolean IsDefaultChecked { get => HasAttribute("checked"); set => SetBooleanAttribute("checked", value); }
    public Int32 Size { get => GetInteger("size", 20, 1); set => SetInteger("size", value); }
    public Boolean IsMultiple { get => HasAttribute("multiple"); set => SetBooleanAttribute("multiple", value); }
    /// <summary>
    /// Negative values are refused with an IndexSize error before anything is written, so this
    /// setter never stores a negative number.
    /// </summary>
    public Int32 MinLength { get => GetInteger("minlength", -1, 0); set => SetInteger("minlength", value >= 0 ? value : throw new DomException(DomError.IndexSize)); }
    public Int32 DisplayWidth { get => GetInteger("width", 0, 0); set => SetInteger("width", value); }
    public Int32 DisplayHeight { get => GetInteger("height", 0, 0); set => SetInteger("height", value); }
    /// <summary>
    /// Null for any type but file. Type is re-read on every access, so changing the type away from
    /// file hides the list without clearing it.
    /// </summary>
    public IFileList? Files => Type == "file" ? _files ??= new FileList([]) : null;

    /// <summary>
    /// Gets the value: the value attribute for buttons and hidden inputs, or on for checkboxes and
    /// radios without one; the file name for files; else the value set, or the value attribute,
    /// sanitized for the type.
    /// </summary>
    public override String Value
    {
        // Sanitize runs on every read and never on write, so _value keeps exactly what was
        // assigned. For example, a number input given text that ParseNumber rejects stores that
        // text but reads back empty.
        get => Type switch
        {
            "hidden" or "submit" or "image" or "reset" or "button" => GetString("value"),
            "checkbox" or "radio" => GetAttribute("value") ?? "on",
            "file" => Files![0] is { } file ? @"C:\fakepath\" + file.Name : String.Empty,
            _ => Sanitize(_value ?? GetString("value")),
        };
        // The store that gets written depends on the type at the moment of assignment. A later
        // type change can leave a dirty value that the new type's getter ignores, or newly
        // reveals.
        set
        {
            if (Type is "hidden" or "submit" or "image" or "reset" or "button" or "checkbox" or "radio")
            {
                SetAttribute("value", value);
            }
            else if (Type is "file")
            {
                // A file input accepts only the empty string, which drops the file list; any other
                // text throws InvalidState.
                _files = value.Length == 0 ? null : throw new DomException(DomError.InvalidState);
            }
            else
            {
                _value = value;
                MoveToEnd();
            }
        }
    }

    /// <summary>
    /// Gets the number of a number or range input, the milliseconds since 1970 of a date input,
    /// else NaN.
    /// </summary>
    public Double ValueAsNumber
    {
        // A date is converted by subtracting the UTC Unix epoch from the parsed UTC date, so
        // 1970-01-02 gives 86400000. Any other type, or a value that does not parse, yields NaN.
        get => Type switch
        {
            "number" or "range" => ParseNumber(Value) ?? Double.NaN,
            "date" => ValueAsDate is { } date ? (date - DateTime.UnixEpoch).TotalMilliseconds : Double.NaN,
            _ => Double.NaN,
        };
        // Numbers are formatted in the invariant culture, so the decimal separator is always a
        // period. A date keeps only the day: 90000000 writes 1970-01-02, and the extra hour is
        // lost. Other types throw InvalidState.
        set => Value = Type switch
        {
            "number" or "range" => value.ToString(CultureInfo.InvariantCulture),
            "date" => DateTime.UnixEpoch.AddMilliseconds(value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            _ => throw new DomException(DomError.InvalidState),
        };
    }

    /// <summary>
    /// Gets the date of a date input, else null.
    /// </summary>
    public DateTime? ValueAsDate
    {
        // AssumeUniversal with AdjustToUniversal gives a UTC date at midnight, so the subtraction
        // in ValueAsNumber carries no local-time offset.
        get => Type == "date" && DateTime.TryParseExact(Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var date) ? date : null;
        // Null writes the empty string. A non-date type throws InvalidState even when null is
        // assigned.
        set => Value = Type == "date" ? value?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? String.Empty : throw new DomException(DomError.InvalidState);
    }

    /// <summary>
    /// Gets the checkedness: as set, else the checked attribute. Checking a radio unchecks the
    /// others of its group.
    /// </summary>
    public Boolean IsChecked
    {
        get => _checkedness ?? IsDefaultChecked;
        set
        {
            // Only the other radios of the group are cleared, through their fields, so their
            // checked attributes stay untouched. Unchecking a radio leaves the rest of its group
            // alone.
            if (value && Type == "radio")
            {
                foreach (var radio in GetGroup())
                {
                    radio._checkedness = false;
                }
            }

            _checkedness = value;
        }
    }

    public void StepUp(Int32 n = 1) => StepBy(n);

    public void StepDown(Int32 n = 1) => StepBy(-n);

    /// <summary>
    /// Read-only inputs are barred whatever their type.
    /// </summary>
    protected override Boolean IsBarred => Type is "hidden" or "reset" or "button" || IsReadOnly;

    protected override ValidityStateFlags Constraints
    {
        get
        {
            // Value is read once and reused by every check below, so each flag is judged against
            // the same sanitized value.
            var value = Value;
            var number = ParseNumber(value);
            var flags = ValidityStateFlags.None;

            // ValueMissing is decided per type. A required radio is satisfied when it or any radio
            // of its group is checked, and a file input needs a file. The button-like, hidden,
            // range and color types never report it.
            if (IsRequired && Type switch
            {
                "checkbox" => !IsChecked,
                "radio" => !GetGroup().Prepend(this).Any(m => m.IsChecked),
                "file" => Files!.Length == 0,
                "submit" or "image" or "reset" or "button" or "hidden" or "range" or "color" => false,
                _ => value.Length == 0,
            })
            {
                flags |= ValidityStateFlags.ValueMissing;
            }

            if (value.Length > 0 && (Type == "email" && (IsMultiple ? value.Split(',', StringSplitOptions.TrimEntries) : [value]).Any(m => !Regex.IsMatch(m, @"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)*$")) ||
                Type == "url" && new Url(value) is { IsInvalid: true } or { IsRelative: true }))
            {
                flags |= ValidityStateFlags.TypeMismatch;
            }

            // The pattern is checked only for the text-like types and only on a non-empty value.
            // An empty value is left to ValueMissing.
            if (value.Length > 0 && GetAttribute("pattern") is { } pattern && Type is "text" or "search" or "tel" or "url" or "email" or "password" && !Matches(value, pattern))
            {
                flags |= ValidityStateFlags.PatternMismatch;
            }

            if (Type is "number" or "range" && number is { } n)
            {
                // Comparing with a null bound is false in C#, so a missing or unparsable min or
                // max never sets underflow or overflow.
                flags |= n < ParseNumber(GetAttribute("min")) ? ValidityStateFlags.RangeUnderflow : ValidityStateFlags.None;
                flags |= n > ParseNumber(GetAttribute("max")) ? ValidityStateFlags.RangeOverflow : ValidityStateFlags.None;
                // Steps are counted from min, or from 0 without one. With min 1 and step 2, the
                // value 4 leaves a remainder of -1 and is a mismatch, while 5 is not. A step of
                // any skips this check.
                flags |= StepSize is { } step && Math.IEEERemainder(n - (ParseNumber(GetAttribute("min")) ?? 0), step) != 0 ? ValidityStateFlags.StepMismatch : ValidityStateFlags.None;
            }

            return flags;
        }
    }

    /// <summary>
    /// Drops the dirty value, the checkedness and the files, so all three fall back to the
    /// attributes or a fresh empty list. IsIndeterminate is not cleared.
    /// </summary>
    internal override void Reset()
    {
        _value = null;
        _checkedness = null;
        _files = null;
    }

    /// <summary>
    /// Gets the step of a number or range input, 1 by default, or null for any.
    /// </summary>
    private Double? StepSize => GetAttribute("step")?.ToLowerInvariant() == "any" ? null : ParseNumber(GetAttribute("step")) is > 0 and var step ? step : 1;

    /// <summary>
    /// Gets the other radios of the same name in the same form of the same tree.
    /// </summary>
    private IEnumerable<HtmlInputElement> GetGroup() => ((Node)this.GetRoot()).GetDescendants().OfType<HtmlInputElement>()
        .Where(m => m != this && m.Type == "radio" && !String.IsNullOrEmpty(Name) && m.Name == Name && m.Form == Form);

    /// <summary>
    /// Line breaks are stripped for the text types. Url and single email also trim
    /// TokenList.Whitespace at both ends. Multiple email trims each comma-separated part and
    /// rejoins the parts with commas, without stripping line breaks.
    /// </summary>
    private String Sanitize(String value) => Type switch
    {
        "text" or "search" or "tel" or "password" => value.Replace("\r", String.Empty).Replace("\n", String.Empty),
        "email" when IsMultiple => String.Join(",", value.Split(',').Select(m => m.Trim(TokenList.Whitespace))),
        "url" or "email" => value.Replace("\r", String.Empty).Replace("\n", String.Empty).Trim(TokenList.Whitespace),
        "number" => ParseNumber(value) is null ? String.Empty : value,
        _ => value,
    };

    /// <summary>
    /// Non-number types, and a step of any, throw InvalidState. The result is the current number,
    /// or 0 if it does not parse, plus n steps, clamped first to max and then to min, so min wins
    /// when the two conflict. With value 9, step 2 and max 10, StepUp gives 10.
    /// </summary>
    private void StepBy(Int32 n)
    {
        if (Type is not ("number" or "range") || StepSize is not { } step)
        {
            throw new DomException(DomError.InvalidState);
        }

        var value = (ParseNumber(Value) ?? 0) + n * step;
        value = Math.Min(value, ParseNumber(GetAttribute("max")) ?? value);
        value = Math.Max(value, ParseNumber(GetAttribute("min")) ?? value);
        Value = value.ToString(CultureInfo.InvariantCulture);
    }

    private static Boolean Matches(String value, String pattern)
    {
        try
        {
            // The pattern is wrapped in a group before anchoring, so an alternation such as a|b
            // must match the whole value, not just a prefix or suffix.
            return Regex.IsMatch(value, $"^(?:{pattern})$");
        }
        catch (ArgumentException)
        {
            // A malformed pattern makes Regex throw ArgumentException. It is treated as a match,
            // so it never sets PatternMismatch.
            return true;
        }
    }
}
