namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Mod;
using System;
using Xunit;

public class MediaPaintImageTests
{
    [Fact]
    public void ModifierTurnsRemIntoPixelsInsideCalcShadowsAndLists()
    {
        var modifier = new CSSModifier(16);

        Assert.Equal("width: calc(100% - 32px);box-shadow: 8px 4px 16px red, inset 0 0 2px blue !important;border-radius: 16px / 8px;transform: translateX(24px);color: red;",
            modifier.ModifyDeclaration("width: calc(100% - 2rem); box-shadow: .5rem 4px 1rem red, inset 0 0 2px blue !important; border-radius: 1rem / .5rem; transform: translateX(1.5rem); color: red"));
        Assert.Equal("margin: 0;", modifier.ModifyDeclaration("margin: 0"));
    }
}
