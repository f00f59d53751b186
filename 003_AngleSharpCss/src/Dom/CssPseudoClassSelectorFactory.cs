namespace AngleSharp.Css.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The pseudo-classes without arguments, each wrapped so that a state forced on an element
/// (PseudoClassStateStore) wins over its own test.
/// </summary>
static class CssPseudoClassSelectorFactory
{
    /// <summary>fullscreen</summary>
    public const String Fullscreen = "fullscreen";
    /// <summary>modal</summary>
    public const String Modal = "modal";
    /// <summary>popover-open</summary>
    public const String PopoverOpen = "popover-open";

    /// <summary>
    /// The user action pseudo-classes (:hover, :active, :focus, …) and :visited and :target
    /// match only where a state is forced: nothing here points, focuses or navigates.
    /// </summary>
    private static readonly Dictionary<String, ISelector> Selectors = new ISelector[]
    {
        new PseudoClassSelector(PseudoClassNames.Root, (e, s) => e.ParentElement is null && e.Owner?.DocumentElement == e),
        new PseudoClassSelector("scope", (e, s) => e == (s ?? e.Owner?.DocumentElement)),
        new PseudoClassSelector("empty", (e, s) => !e.ChildNodes.Any(m => m.NodeType == NodeType.Element || m.NodeType == NodeType.Text && !String.IsNullOrEmpty(m.TextContent))),
        new PseudoClassSelector("first-child", (e, s) => ChildSelector.Position(e, false, null) == 1),
        new PseudoClassSelector("last-child", (e, s) => ChildSelector.Position(e, true, null) == 1),
        new PseudoClassSelector("only-child", (e, s) => ChildSelector.Position(e, false, null) == 1 && ChildSelector.Position(e, true, null) == 1),
        new PseudoClassSelector("first-of-type", (e, s) => ChildSelector.Position(e, false, ChildSelector.SameType(e)) == 1),
        new PseudoClassSelector("last-of-type", (e, s) => ChildSelector.Position(e, true, ChildSelector.SameType(e)) == 1),
        new PseudoClassSelector("only-of-type", (e, s) => ChildSelector.Position(e, false, ChildSelector.SameType(e)) == 1 && ChildSelector.Position(e, true, ChildSelector.SameType(e)) == 1),
        new PseudoClassSelector("defined", (e, s) => CustomElementRegistry.IsDefined(e)),
        new FullscreenPseudoClassSelector(),
        new ModalPseudoClassSelector(),
        new PopoverOpenPseudoClassSelector(),
        new PseudoClassSelector("hover", (e, s) => false),
        new PseudoClassSelector("active", (e, s) => false),
        new PseudoClassSelector("focus", (e, s) => false),
        new PseudoClassSelector("focus-within", (e, s) => false),
        new PseudoClassSelector("focus-visible", (e, s) => false),
        new PseudoClassSelector("visited", (e, s) => false),
        new PseudoClassSelector("target", (e, s) => false),
    }.ToDictionary(m => m.Text.Substring(PseudoClassNames.Separator.Length), m => (ISelector)new ForcingPseudoClassSelector(m.Text.Substring(PseudoClassNames.Separator.Length), m), StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Gets the selector of the pseudo-class, or null for a name that is not known.
    /// </summary>
    public static ISelector? Create(String name) => Selectors.GetValueOrDefault(name);
}
