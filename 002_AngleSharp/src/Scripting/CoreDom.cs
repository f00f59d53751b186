namespace AngleSharp.Scripting
{
    using AngleSharp.Browser.Dom;
    using AngleSharp.Dom;
    using AngleSharp.Dom.Events;
    using AngleSharp.Media.Dom;
    using AngleSharp.Text;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;

    [GeneratedCode("AngleSharp.Generators", "1.0.0")]
    public static partial class CoreDom
    {
        public static void Register(DomRegistry registry)
        {
            R0(registry);
            R1(registry);
            R2(registry);
            R3(registry);
            R4(registry);
            R5(registry);
            R6(registry);
            R7(registry);
            R8(registry);
            R9(registry);
            R10(registry);
            R11(registry);
            R12(registry);
            R13(registry);
            R14(registry);
            R15(registry);
            R16(registry);
            R17(registry);
            R18(registry);
            R19(registry);
            R20(registry);
            R21(registry);
            R22(registry);
            R23(registry);
            R24(registry);
            R25(registry);
            R26(registry);
            R27(registry);
            R28(registry);
            R29(registry);
            R30(registry);
            R31(registry);
            R32(registry);
            R33(registry);
            R34(registry);
            R35(registry);
            R36(registry);
            R37(registry);
            R38(registry);
            R39(registry);
            R40(registry);
            R41(registry);
            R42(registry);
            R43(registry);
            R44(registry);
            R45(registry);
            R46(registry);
            R47(registry);
            R48(registry);
            R49(registry);
            R50(registry);
            R51(registry);
            R52(registry);
            R53(registry);
            R54(registry);
            R55(registry);
            R56(registry);
            R57(registry);
            R58(registry);
            R59(registry);
            R60(registry);
            R61(registry);
            R62(registry);
            R63(registry);
            R64(registry);
            R65(registry);
            R66(registry);
            R67(registry);
            R68(registry);
            R69(registry);
            R70(registry);
            R71(registry);
            R72(registry);
            R73(registry);
            R74(registry);
            R75(registry);
            R76(registry);
            R77(registry);
            R78(registry);
            R79(registry);
            R80(registry);
            R81(registry);
            R82(registry);
            R83(registry);
            R84(registry);
            R85(registry);
            R86(registry);
            R87(registry);
            R88(registry);
            R89(registry);
            R90(registry);
            R91(registry);
            R92(registry);
            R93(registry);
            R94(registry);
            R95(registry);
            R96(registry);
            R97(registry);
            R98(registry);
            R99(registry);
            R100(registry);
            R101(registry);
            R102(registry);
            R103(registry);
            R104(registry);
            R105(registry);
            R106(registry);
            R107(registry);
            R108(registry);
            R109(registry);
            R110(registry);
            R111(registry);
            R112(registry);
            R113(registry);
            R114(registry);
            R115(registry);
            R116(registry);
            R117(registry);
            R118(registry);
            R119(registry);
            R120(registry);
            R121(registry);
            R122(registry);
            R123(registry);
            R124(registry);
            R125(registry);
            R126(registry);
            R127(registry);
            R128(registry);
            R129(registry);
            R130(registry);
            R131(registry);
            R132(registry);
            R133(registry);
            R134(registry);
            R135(registry);
            R136(registry);
            R137(registry);
            R138(registry);
            R139(registry);
            R140(registry);
            R141(registry);
            R142(registry);
            R143(registry);
            R144(registry);
            R145(registry);
            R146(registry);
            R147(registry);
            R148(registry);
            R149(registry);
            R150(registry);
            R151(registry);
            R152(registry);
            R153(registry);
            R154(registry);
            R155(registry);
            R156(registry);
            R157(registry);
            R158(registry);
            R159(registry);
            R160(registry);
            R161(registry);
            R162(registry);
            R163(registry);
            R164(registry);
            R165(registry);
            R166(registry);
            R167(registry);
            R168(registry);
            R169(registry);
            R170(registry);
            R171(registry);
            R172(registry);
            R173(registry);
            R174(registry);
            R175(registry);
            R176(registry);
            R177(registry);
            R178(registry);
            R179(registry);
            R180(registry);
            R181(registry);
            R182(registry);
            R183(registry);
            R184(registry);
            R185(registry);
            R186(registry);
            R187(registry);
            R188(registry);
            R189(registry);
            R190(registry);
            R191(registry);
            R192(registry);
            R193(registry);
            R194(registry);
            R195(registry);
            R196(registry);
            R197(registry);
            R198(registry);
            R199(registry);
            R200(registry);
            R201(registry);
            R202(registry);
            R203(registry);
            R204(registry);
            R205(registry);
            R206(registry);
            R207(registry);
            R208(registry);
        }

        private static void R0(DomRegistry registry)
        {
            // #0
            var definition = registry.Mixin<INavigatorContentUtilities>("NavigatorContentUtils").WithoutInterfaceObject();
            {
                definition.Method("registerProtocolHandler",
                    new Action<AngleSharp.Browser.Dom.INavigatorContentUtilities, DomArguments>((t, a) => { t.RegisterProtocolHandler(a.Get<String>(0), a.Get<String>(1), a.Get<String>(2)); }),
                    new DomSignature(3, false, new System.Type[] { typeof(String), typeof(String), typeof(String) })
                );
                definition.Method("registerContentHandler",
                    new Action<AngleSharp.Browser.Dom.INavigatorContentUtilities, DomArguments>((t, a) => { t.RegisterContentHandler(a.Get<String>(0), a.Get<String>(1), a.Get<String>(2)); }),
                    new DomSignature(3, false, new System.Type[] { typeof(String), typeof(String), typeof(String) })
                );
                definition.Method("isProtocolHandlerRegistered",
                    new Func<AngleSharp.Browser.Dom.INavigatorContentUtilities, DomArguments, Object>((t, a) => t.IsProtocolHandlerRegistered(a.Get<String>(0), a.Get<String>(1))),
                    new DomSignature(2, false, new System.Type[] { typeof(String), typeof(String) })
                );
                definition.Method("isContentHandlerRegistered",
                    new Func<AngleSharp.Browser.Dom.INavigatorContentUtilities, DomArguments, Object>((t, a) => t.IsContentHandlerRegistered(a.Get<String>(0), a.Get<String>(1))),
                    new DomSignature(2, false, new System.Type[] { typeof(String), typeof(String) })
                );
                definition.Method("unregisterProtocolHandler",
                    new Action<AngleSharp.Browser.Dom.INavigatorContentUtilities, DomArguments>((t, a) => { t.UnregisterProtocolHandler(a.Get<String>(0), a.Get<String>(1)); }),
                    new DomSignature(2, false, new System.Type[] { typeof(String), typeof(String) })
                );
                definition.Method("unregisterContentHandler",
                    new Action<AngleSharp.Browser.Dom.INavigatorContentUtilities, DomArguments>((t, a) => { t.UnregisterContentHandler(a.Get<String>(0), a.Get<String>(1)); }),
                    new DomSignature(2, false, new System.Type[] { typeof(String), typeof(String) })
                );
            }
        }

        private static void R1(DomRegistry registry)
        {
            // #1
            var definition = registry.Mixin<INavigatorId>("NavigatorID").WithoutInterfaceObject();
            {
                definition.Property(
                    "appName",
                    new Func<AngleSharp.Browser.Dom.INavigatorId, String>((t) => t.Name),
                    null,
                    DomPropertyFlags.None
                );
                definition.Property(
                    "appVersion",
                    new Func<AngleSharp.Browser.Dom.INavigatorId, String>((t) => t.Version),
                    null,
                    DomPropertyFlags.None
                );
                definition.Property(
                    "platform",
                    new Func<AngleSharp.Browser.Dom.INavigatorId, String>((t) => t.Platform),
                    null,
                    DomPropertyFlags.None
                );
                definition.Property(
                    "userAgent",
                    new Func<AngleSharp.Browser.Dom.INavigatorId, String>((t) => t.UserAgent),
                    null,
                    DomPropertyFlags.None
                );
            }
        }

        private static void R2(DomRegistry registry)
        {
            // #2
            var definition = registry.Mixin<INavigatorOnline>("NavigatorOnLine").WithoutInterfaceObject();
            {
                definition.Property(
                    "onLine",
                    new Func<AngleSharp.Browser.Dom.INavigatorOnline, Boolean>((t) => t.IsOnline),
                    null,
                    DomPropertyFlags.None
                );
            }
        }

        private static void R3(DomRegistry registry)
        {
            // #3
            var definition = registry.Mixin<INavigatorStorageUtilities>("NavigatorStorageUtils").WithoutInterfaceObject();
            {
                definition.Method("yieldForStorageUpdates",
                    new Action<AngleSharp.Browser.Dom.INavigatorStorageUtilities, DomArguments>((t, a) => { t.WaitForStorageUpdates(); }),
                    new DomSignature(new System.Type[] {  })
                );
            }
        }
    }
}
