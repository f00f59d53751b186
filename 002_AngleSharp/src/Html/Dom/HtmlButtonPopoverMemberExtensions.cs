namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// The popover invoker members of buttons and input elements.
/// </summary>
[DomExposed("HTMLButtonElement")]
[DomExposed("HTMLInputElement")]
public static class HtmlButtonPopoverMemberExtensions
{
    private const String TargetAttribute = "popovertarget";
    private const String ActionAttribute = "popovertargetaction";

    /// <summary>
    /// The elements set directly, which take precedence over the id in the attribute.
    /// </summary>
    private static readonly ConditionalWeakTable<IHtmlElement, IHtmlElement> Targets = new();

    /// <summary>
    /// Gets the popover that the element controls: the one set directly, else the element whose
    /// id the popovertarget attribute names.
    /// </summary>
    [DomName("popoverTargetElement")]
    [DomAccessor(Accessors.Getter)]
    public static IHtmlElement? GetPopoverTargetElement(this IHtmlElement element)
    {
        if (Targets.TryGetValue(element, out var target))
        {
            return target;
        }

        var id = element.GetAttribute(TargetAttribute);
        return id is not null && element.Owner is INonElementParentNode owner ? owner.GetElementById(id) as IHtmlElement : null;
    }

    /// <summary>
    /// Sets the popover that the element controls; null removes it and the attribute.
    /// </summary>
    [DomName("popoverTargetElement")]
    [DomAccessor(Accessors.Setter)]
    public static void SetPopoverTargetElement(this IHtmlElement element, IHtmlElement? target)
    {
        Targets.Remove(element);

        if (target is null)
        {
            element.RemoveAttribute(TargetAttribute);
        }
        else
        {
            Targets.Add(element, target);
            element.SetAttribute(TargetAttribute, String.Empty);
        }
    }

    /// <summary>
    /// Gets the action on the popover: "toggle" (the default), "show" or "hide".
    /// </summary>
    [DomName("popoverTargetAction")]
    [DomAccessor(Accessors.Getter)]
    public static String GetPopoverTargetAction(this IHtmlElement element)
    {
        var value = element.GetAttribute(ActionAttribute)?.ToLowerInvariant();
        return value is "show" or "hide" ? value : "toggle";
    }

    /// <summary>
    /// Sets the action on the popover.
    /// </summary>
    [DomName("popoverTargetAction")]
    [DomAccessor(Accessors.Setter)]
    public static void SetPopoverTargetAction(this IHtmlElement element, String value) =>
        element.SetAttribute(ActionAttribute, value);
}
