namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom.Events;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// An element of the HTML namespace.
/// </summary>
public partial class HtmlElement : Element, IHtmlElement
{
    /// <summary>
    /// The elements whose tab index is 0 when the attribute does not give one.
    /// </summary>
    private static readonly HashSet<String> FocusableNames = new(StringComparer.Ordinal)
    {
        "a", "area", "button", "frame", "iframe", "input", "object", "select", "summary", "textarea",
    };

    private StringMap? _dataset;
    private TokenList? _dropZone;
    private ElementInternals? _internals;
    private Boolean _isPopoverShowing;

    /// <summary>
    /// Gets whether the element is a popover that is showing; the :popover-open selector reads it.
    /// </summary>
    internal Boolean IsPopoverShowing => _isPopoverShowing;
    private Boolean _isClicking;

    /// <summary>
    /// Creates a new element.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="localName">The local name.</param>
    /// <param name="prefix">The prefix, if any.</param>
    /// <param name="flags">The flags of the element.</param>
    public HtmlElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
        : base(owner, localName, prefix, NamespaceNames.HtmlUri, flags)
    {
    }

    /// <summary>
    /// Gets or sets the lang attribute.
    /// </summary>
    public String? Language
    {
        get => GetAttribute("lang") ?? String.Empty;
        set => SetAttribute("lang", value ?? String.Empty);
    }

    /// <summary>
    /// Gets or sets the title attribute.
    /// </summary>
    public String? Title
    {
        get => GetAttribute("title") ?? String.Empty;
        set => SetAttribute("title", value ?? String.Empty);
    }

    /// <summary>
    /// Gets the dir attribute if it is ltr, rtl or auto, in ASCII lowercase, else empty; sets
    /// the attribute.
    /// </summary>
    public String? Direction
    {
        get => GetAttribute("dir")?.ToAsciiLowercase() switch
        {
            "ltr" => "ltr",
            "rtl" => "rtl",
            "auto" => "auto",
            _ => String.Empty,
        };
        set => SetAttribute("dir", value ?? String.Empty);
    }

    /// <summary>
    /// Gets the data attributes by their names without the data- prefix and in camel case.
    /// </summary>
    public IStringMap Dataset => _dataset ??= new StringMap(this);

    /// <summary>
    /// Gets if the element is translated: translate yes or empty says so, no says not, else
    /// the parent element decides, and the root is translated. Sets the attribute to yes or no.
    /// </summary>
    public Boolean IsTranslated
    {
        get => GetAttribute("translate")?.ToAsciiLowercase() switch
        {
            "yes" or "" => true,
            "no" => false,
            _ => ParentElement is IHtmlElement parent ? parent.IsTranslated : true,
        };
        set => SetAttribute("translate", value ? "yes" : "no");
    }

    /// <summary>
    /// Gets the tabindex attribute as an integer; without a valid one 0 for the elements that
    /// are focusable by default and -1 for the others. Sets the attribute.
    /// </summary>
    public Int32 TabIndex
    {
        get => ParseInteger(GetAttribute("tabindex")) ?? (FocusableNames.Contains(LocalName) ? 0 : -1);
        set => SetAttribute("tabindex", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Gets if the element is checked for spelling: spellcheck true or empty says so, false
    /// says not, else the parent element decides, and the root is checked. Sets the attribute
    /// to true or false.
    /// </summary>
    public Boolean IsSpellChecked
    {
        get => GetAttribute("spellcheck")?.ToAsciiLowercase() switch
        {
            "true" or "" => true,
            "false" => false,
            _ => ParentElement is IHtmlElement parent ? parent.IsSpellChecked : true,
        };
        set => SetAttribute("spellcheck", value ? "true" : "false");
    }

    /// <summary>
    /// Gets the state of the contenteditable attribute: true, false, plaintext-only or
    /// inherit. Setting true, false or plaintext-only, in any case, sets the attribute, inherit
    /// removes it, and anything else is a syntax error.
    /// </summary>
    public String ContentEditable
    {
        get => GetAttribute("contenteditable")?.ToAsciiLowercase() switch
        {
            "true" or "" => "true",
            "false" => "false",
            "plaintext-only" => "plaintext-only",
            _ => "inherit",
        };
        set
        {
            var state = value.ToAsciiLowercase();

            if (state is "true" or "false" or "plaintext-only")
            {
                SetAttribute("contenteditable", state);
            }
            else if (state is "inherit")
            {
                RemoveAttribute("contenteditable");
            }
            else
            {
                throw new DomException(DomError.Syntax);
            }
        }
    }

    /// <summary>
    /// Gets if the element is editable: by its own contenteditable state, or else by its parent
    /// element's.
    /// </summary>
    public Boolean IsContentEditable => ContentEditable switch
    {
        "true" or "plaintext-only" => true,
        "false" => false,
        _ => ParentElement is IHtmlElement parent && parent.IsContentEditable,
    };

    /// <summary>
    /// Gets or sets the hidden attribute.
    /// </summary>
    public Boolean IsHidden
    {
        get => HasAttribute("hidden");
        set => SetBooleanAttribute("hidden", value);
    }

    /// <summary>
    /// Gets if the element is draggable: draggable true or false says so, else images and
    /// links with an address are. Sets the attribute to true or false.
    /// </summary>
    public Boolean IsDraggable
    {
        get => GetAttribute("draggable")?.ToAsciiLowercase() switch
        {
            "true" => true,
            "false" => false,
            _ => LocalName.Is("img") || (LocalName.Is("a") && HasAttribute("href")),
        };
        set => SetAttribute("draggable", value ? "true" : "false");
    }

    /// <summary>
    /// Gets or sets the accesskey attribute.
    /// </summary>
    public String AccessKey
    {
        get => GetAttribute("accesskey") ?? String.Empty;
        set => SetAttribute("accesskey", value);
    }

    /// <summary>
    /// Gets the label of the assigned access key: empty, as no access keys are assigned here.
    /// </summary>
    public String AccessKeyLabel => String.Empty;

    /// <summary>
    /// Gets the menu element whose id the contextmenu attribute names, in the tree of this
    /// element; sets the attribute to the id of the menu, or removes it for null.
    /// </summary>
    public IHtmlMenuElement? ContextMenu
    {
        get => GetAttribute("contextmenu") is { Length: > 0 } id && this.GetRoot() is Node root ?
            root.GetDescendants().OfType<Element>().FirstOrDefault(m => m.GetAttribute("id").Is(id)) as IHtmlMenuElement : null;
        set
        {
            if (value is null)
            {
                RemoveAttribute("contextmenu");
            }
            else
            {
                SetAttribute("contextmenu", value.Id ?? String.Empty);
            }
        }
    }

    /// <summary>
    /// Gets the tokens of the dropzone attribute.
    /// </summary>
    public ISettableTokenList DropZone => _dropZone ??= new TokenList(this, "dropzone");

    /// <summary>
    /// Gets the popover state: null without the attribute, auto for auto or empty, hint for
    /// hint, and manual for anything else.
    /// </summary>
    public String? GetPopover() => GetAttribute("popover")?.ToAsciiLowercase() switch
    {
        null => null,
        "auto" or "" => "auto",
        "hint" => "hint",
        _ => "manual",
    };

    /// <summary>
    /// Sets the popover attribute, or removes it for null.
    /// </summary>
    public void SetPopover(String? value)
    {
        if (value is null)
        {
            RemoveAttribute("popover");
        }
        else
        {
            SetAttribute("popover", value);
        }
    }

    /// <summary>
    /// Shows the hidden popover: a beforetoggle event that may cancel it, then the showing
    /// state and a toggle event.
    /// </summary>
    public void ShowPopover()
    {
        if (CheckPopover(false))
        {
            var before = new ToggleEvent("beforetoggle", false, true, "closed", "open");
            Dispatch(before);

            if (!before.IsDefaultPrevented && CheckPopover(false))
            {
                _isPopoverShowing = true;
                Dispatch(new ToggleEvent("toggle", false, false, "closed", "open"));
            }
        }
    }

    /// <summary>
    /// Hides the showing popover: a beforetoggle event, then the hidden state and a toggle
    /// event.
    /// </summary>
    public void HidePopover()
    {
        if (CheckPopover(true))
        {
            Dispatch(new ToggleEvent("beforetoggle", false, false, "open", "closed"));

            if (CheckPopover(true))
            {
                _isPopoverShowing = false;
                Dispatch(new ToggleEvent("toggle", false, false, "open", "closed"));
            }
        }
    }

    /// <summary>
    /// Hides the showing popover or shows the hidden one; force true only shows, false only
    /// hides.
    /// </summary>
    /// <param name="force">Null to toggle, true to show, false to hide.</param>
    /// <returns>True, if the popover is showing afterwards.</returns>
    public Boolean TogglePopover(Boolean? force = null)
    {
        if (_isPopoverShowing && force != true)
        {
            HidePopover();
        }
        else if (!_isPopoverShowing && force != false)
        {
            ShowPopover();
        }

        return _isPopoverShowing;
    }

    /// <summary>
    /// Fires a click event at the element, unless one is already being fired by this method.
    /// </summary>
    public void DoClick()
    {
        if (!_isClicking)
        {
            _isClicking = true;

            try
            {
                Dispatch(new Event("click", true, true, true));
            }
            finally
            {
                _isClicking = false;
            }
        }
    }

    /// <summary>
    /// Returns the internals of the custom element, once: the element must have no is value,
    /// and its name must be defined in the registry of its document.
    /// </summary>
    /// <returns>The internals.</returns>
    public ElementInternals AttachInternals()
    {
        if (_internals is not null ||
            CustomElementRegistry.GetIsValue(this) is not null ||
            Owner?.CustomElements?.Get(LocalName) is null)
        {
            throw new DomException(DomError.NotSupported);
        }

        return _internals = new ElementInternals(this);
    }

    /// <inheritdoc />
    public override IElement ParseSubtree(String html) =>
        this.ParseHtmlSubtree(html);

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep)
    {
        // The factory gives an unknown name an unknown element again.
        var clone = HtmlElementFactory.Instance.Create(owner, LocalName, Prefix);
        CloneElement(clone, owner, deep);
        return clone;
    }

    /// <summary>
    /// Throws if the element is no popover or is not connected; false, if the popover is not
    /// in the expected state.
    /// </summary>
    private Boolean CheckPopover(Boolean expectedShowing)
    {
        if (GetPopover() is null)
        {
            throw new DomException(DomError.NotSupported);
        }
        else if (_isPopoverShowing != expectedShowing)
        {
            return false;
        }
        else if (!this.IsConnected())
        {
            throw new DomException(DomError.InvalidState);
        }

        return true;
    }

    /// <summary>
    /// Reflects a string attribute; setting null removes it.
    /// </summary>
    protected String GetString(String name) => GetAttribute(name) ?? String.Empty;

    /// <inheritdoc cref="GetString" />
    protected void SetString(String name, String? value)
    {
        if (value is null)
        {
            RemoveAttribute(name);
        }
        else
        {
            SetAttribute(name, value);
        }
    }

    /// <summary>
    /// Reflects an integer attribute: the fallback if it is missing, no integer or below the
    /// minimum.
    /// </summary>
    protected Int32 GetInteger(String name, Int32 fallback, Int32 minimum = Int32.MinValue) =>
        ParseInteger(GetAttribute(name)) is Int32 value && value >= minimum ? value : fallback;

    /// <inheritdoc cref="GetInteger" />
    protected void SetInteger(String name, Int32 value) =>
        SetAttribute(name, value.ToString(CultureInfo.InvariantCulture));

    /// <summary>
    /// Reflects a number attribute: the fallback if it is missing or no finite number.
    /// </summary>
    protected Double GetNumber(String name, Double fallback) => ParseNumber(GetAttribute(name)) ?? fallback;

    /// <inheritdoc cref="GetNumber" />
    protected void SetNumber(String name, Double value) =>
        SetAttribute(name, value.ToString(CultureInfo.InvariantCulture));

    /// <summary>
    /// Reflects a URL attribute: its value resolved against the base address, if it is valid.
    /// </summary>
    protected String GetUrl(String name) => GetAttribute(name) is { } value ?
        (new Url(new Url(BaseUri), value) is { IsInvalid: false } url ? url.Href : value) : String.Empty;

    /// <summary>
    /// Reflects a form action attribute: its URL, or the document's address if it is missing or
    /// empty.
    /// </summary>
    protected String GetAction(String name) => GetAttribute(name) is { Length: > 0 } ? GetUrl(name) : ((IDocument)Owner!).Url;

    /// <summary>
    /// Reflects an enumerated attribute: its keyword in ASCII lowercase, the missing value
    /// default without the attribute, and the invalid value default for another value.
    /// </summary>
    protected String GetKeyword(String name, String missing, String invalid, params String[] keywords) =>
        GetAttribute(name)?.ToAsciiLowercase() is { } value ? (keywords.Contains(value) ? value : invalid) : missing;

    /// <summary>
    /// Creates an HTML element of this element's document.
    /// </summary>
    internal T Create<T>(String localName) where T : HtmlElement => (T)HtmlElementFactory.Instance.Create(Owner!, localName);

    /// <summary>
    /// Enumerates the ancestor elements, the parent first.
    /// </summary>
    internal IEnumerable<IElement> GetAncestors()
    {
        for (var parent = ParentElement; parent is not null; parent = parent.ParentElement)
        {
            yield return parent;
        }
    }

    /// <summary>
    /// Finds the first element of this element's tree with the id, or null.
    /// </summary>
    internal IElement? FindById(String? id) => id is null ? null : ((Node)this.GetRoot()).FindElementById(id);

    /// <summary>
    /// Parses a finite number written with a dot, or null.
    /// </summary>
    protected static Double? ParseNumber(String? value) =>
        Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) && Double.IsFinite(number) ? number : null;

    /// <summary>
    /// Sets a boolean attribute if true, removes it if false.
    /// </summary>
    protected void SetBooleanAttribute(String name, Boolean value)
    {
        if (value)
        {
            SetAttribute(name, String.Empty);
        }
        else
        {
            RemoveAttribute(name);
        }
    }

    /// <summary>
    /// Parses an integer by the rules of HTML: whitespace, a sign, then digits; null without
    /// digits or if the number is too large.
    /// </summary>
    protected static Int32? ParseInteger(String? value)
    {
        if (value is null)
        {
            return null;
        }

        var text = value.TrimStart(TokenList.Whitespace);
        var sign = text.StartsWith('-') ? -1 : 1;
        text = text.StartsWith('-') || text.StartsWith('+') ? text.Substring(1) : text;
        var digits = text.TakeWhile(Char.IsAsciiDigit).Count();
        return digits > 0 && Int64.TryParse(text.AsSpan(0, digits), out var number) && sign * number is >= Int32.MinValue and <= Int32.MaxValue ?
            (Int32)(sign * number) : null;
    }
}
