/*
 * Caches, per document, the registry of custom property registrations gathered from its style
 * sheets, and decides when a cached result may be reused. Get collects the registry and stores it
 * in an Entry together with everything it depended on: a global version, the document's mutation
 * version, the render device, default sheets, scripted registrations, link-owned and adopted
 * sheets with their disabled flags, and gates that record the outcome of the media and supports
 * conditions around @property rules. On the next call, Entry.IsCurrent rechecks each of these. If
 * any differs, the registry is rebuilt and the entry replaced. Invalidate bumps the global version
 * so every cached entry fails its next check.
 */
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace AngleSharp.Css.Values
{
    static class CssPropertyRegistryCache
    {
        #region Fields

        /// <summary>
        /// Keyed weakly by document, so a holder lives only as long as its document and does not
        /// keep it alive.
        /// </summary>
        static readonly ConditionalWeakTable<IDocument, Holder> Entries = new();
        /// <summary>
        /// Used when the document has no context or the context offers no render device.
        /// </summary>
        static readonly IRenderDevice DefaultDevice = new DefaultRenderDevice();

        /// <summary>
        /// Global stamp copied into every Entry; incrementing it makes all entries stale at once.
        /// </summary>
        static long _version;

        #endregion

        #region Methods

        /// <summary>
        /// Forces every document's registry to be recollected on its next Get, without touching any
        /// holder directly.
        /// </summary>
        public static void Invalidate()
        {
            Interlocked.Increment(ref _version);
        }

        /// <summary>
        /// Device, default sheets and scripted registrations are resolved before the lookup because
        /// IsCurrent compares them as part of the cache key; scripted is only compared and is not
        /// passed to Collect.
        /// </summary>
        public static CssPropertyRegistry Get(IDocument document)
        {
            var context = document.Context;
            var device = context?.GetService<IRenderDevice>() ?? DefaultDevice;
            var defaults = GetDefaultSheets(context);
            var scripted = CssScriptPropertyRegistrations.Get(document);

            // Only the concrete Document exposes the mutation version and adopted sheets needed
            // for validation, so other IDocument implementations are recollected on every call.
            if (document is not Document d)
            {
                return Collect(document, device, defaults);
            }

            var holder = Entries.GetValue(document, _ => new Holder());
            var entry = holder.Entry;

            if (entry?.IsCurrent(d, device, defaults, scripted) == true)
            {
                return entry.Registry;
            }

            // The version is read before collecting, so if Invalidate runs while Collect is
            // working, the stored entry carries the older number and is discarded on the next call
            // rather than hiding the change.
            var version = Interlocked.Read(in _version);
            var mutationVersion = d.MutationVersion;
            // Owners and their current sheets are captured separately so IsCurrent can notice an
            // owner switching to a different sheet even when the tree did not mutate.
            var owners = d.GetDescendants().OfType<ILinkStyle>().ToArray();
            var sheets = Array.ConvertAll(owners, static m => m.Sheet);
            var adopted = d.GetAdoptedStyleSheets().ToArray();
            var registry = Collect(document, device, defaults);
            // Only CSS sheets from owners are searched for gates; an owner with no sheet or a
            // non-CSS sheet is still tracked by reference in the entry.
            var all = defaults.Concat(sheets.OfType<ICssStyleSheet>()).Concat(adopted);
            holder.Entry = new Entry(version, mutationVersion, device, defaults, scripted, owners, sheets, adopted, GetGates(all), registry);
            return registry;
        }

        static ICssStyleSheet[] GetDefaultSheets(IBrowsingContext context)
        {
            var providers = context?.GetServices<ICssDefaultStyleSheetProvider>() ?? Enumerable.Empty<ICssDefaultStyleSheetProvider>();
            return providers.Select(static m => m.Default).Where(static m => m != null).ToArray();
        }

        static CssPropertyRegistry Collect(IDocument document, IRenderDevice device, ICssStyleSheet[] defaults)
        {
            var collection = new StyleCollection(defaults, document.GetEffectiveStyleSheets(), device, null, document);
            return collection.GetRegistrations();
        }

        static Gate[] GetGates(IEnumerable<ICssStyleSheet> sheets)
        {
            var gates = new List<Gate>();

            foreach (var sheet in sheets)
            {
                if (!CollectGates(sheet.Rules, gates) || sheet.Media.Length == 0)
                {
                    continue;
                }

                var media = sheet.Media;
                gates.Add(new Gate(device => media.Validate(device)));
            }

            return gates.ToArray();
        }

        static Boolean CollectGates(ICssRuleList rules, List<Gate> gates)
        {
            var found = false;

            foreach (var rule in rules)
            {
                switch (rule)
                {
                    case ICssPropertyRule:
                        found = true;
                        break;
                    case ICssMediaRule media when CollectGates(media.Rules, gates):
                        gates.Add(new Gate(device => media.IsValid(device)));
                        found = true;
                        break;
                    case ICssSupportsRule supports when CollectGates(supports.Rules, gates):
                        gates.Add(new Gate(device => supports.IsValid(device)));
                        found = true;
                        break;
                    case ICssLayerRule { IsStatement: false } layer when CollectGates(layer.Rules, gates):
                        found = true;
                        break;
                }
            }

            return found;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Mutable box kept in the weak table so the entry can be swapped in place; volatile access
        /// orders publication of a fully built Entry against readers on other threads.
        /// </summary>
        sealed class Holder
        {
            Entry _entry;

            public Entry Entry
            {
                get => Volatile.Read(ref _entry);
                set => Volatile.Write(ref _entry, value);
            }
        }

        /// <summary>
        /// A condition paired with its recorded outcome. An unevaluated gate has a null result, so
        /// IsUnchanged reports false for it, which is why Entry evaluates every gate on
        /// construction.
        /// </summary>
        readonly struct Gate
        {
            readonly Func<IRenderDevice, Boolean> _evaluate;
            readonly Boolean? _result;

            public Gate(Func<IRenderDevice, Boolean> evaluate)
            {
                _evaluate = evaluate;
                _result = null;
            }

            Gate(Func<IRenderDevice, Boolean> evaluate, Boolean result)
            {
                _evaluate = evaluate;
                _result = result;
            }

            public Boolean? Result => _result;

            public Gate Evaluate(IRenderDevice device)
            {
                return new Gate(_evaluate, _evaluate(device));
            }

            public Boolean IsUnchanged(IRenderDevice device)
            {
                // For example, a media rule that recorded true for a wide device and now evaluates
                // false for a narrower one makes the entry stale.
                return _evaluate(device) == _result;
            }
        }

        /// <summary>
        /// Snapshot of a collected registry and its inputs; positions in the owner and adopted
        /// arrays line up with their recorded sheets and disabled flags.
        /// </summary>
        sealed class Entry
        {
            readonly Int64 _version;
            readonly Int64 _mutationVersion;
            readonly IRenderDevice _device;
            readonly ICssStyleSheet[] _defaults;
            readonly CssPropertyRegistry _scripted;
            readonly ILinkStyle[] _owners;
            readonly IStyleSheet?[] _ownerSheets;
            readonly Boolean[] _ownerDisabled;
            readonly ICssStyleSheet[] _adopted;
            readonly Boolean[] _adoptedDisabled;
            readonly Gate[] _gates;

            public Entry(
                Int64 version,
                Int64 mutationVersion,
                IRenderDevice device,
                ICssStyleSheet[] defaults,
                CssPropertyRegistry scripted,
                ILinkStyle[] owners,
                IStyleSheet?[] ownerSheets,
                ICssStyleSheet[] adopted,
                Gate[] gates,
                CssPropertyRegistry registry)
            {
                _version = version;
                _mutationVersion = mutationVersion;
                _device = device;
                _defaults = defaults;
                _scripted = scripted;
                _owners = owners;
                _ownerSheets = ownerSheets;
                // A missing sheet counts as not disabled, matching the comparison in IsCurrent.
                _ownerDisabled = Array.ConvertAll(ownerSheets, static m => m?.IsDisabled == true);
                _adopted = adopted;
                _adoptedDisabled = Array.ConvertAll(adopted, static m => m.IsDisabled);
                // Gates are evaluated against the device the registry was collected for, fixing
                // the baseline results.
                _gates = Array.ConvertAll(gates, m => m.Evaluate(device));
                Registry = registry;
            }

            public CssPropertyRegistry Registry { get; }

            /// <summary>
            /// Cheap scalar and reference checks come first, and the per-sheet walks and gate
            /// re-evaluations run only when all of them pass. Any mismatch returns false, and Get
            /// then rebuilds.
            /// </summary>
            public Boolean IsCurrent(Document document, IRenderDevice device, ICssStyleSheet[] defaults, CssPropertyRegistry scripted)
            {
                if (_version != Interlocked.Read(in CssPropertyRegistryCache._version) || _mutationVersion != document.MutationVersion ||
                    !ReferenceEquals(_device, device) || !ReferenceEquals(_scripted, scripted) ||
                    !SameSheets(_defaults, defaults))
                {
                    return false;
                }

                // Only the owners captured in the snapshot are rechecked; added or removed owners
                // are detected solely through the mutation version compared above.
                for (var i = 0; i < _owners.Length; i++)
                {
                    var sheet = _owners[i].Sheet;

                    if (!ReferenceEquals(sheet, _ownerSheets[i]) || (sheet?.IsDisabled == true) != _ownerDisabled[i])
                    {
                        return false;
                    }
                }

                var adopted = document.GetAdoptedStyleSheets();

                // Order matters as well as count, since each position is then compared by
                // reference.
                if (adopted.Count != _adopted.Length)
                {
                    return false;
                }

                for (var i = 0; i < _adopted.Length; i++)
                {
                    if (!ReferenceEquals(adopted[i], _adopted[i]) || _adopted[i].IsDisabled != _adoptedDisabled[i])
                    {
                        return false;
                    }
                }

                foreach (var gate in _gates)
                {
                    if (!gate.IsUnchanged(device))
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Order-sensitive reference comparison: the same sheets in a different order count as
            /// different.
            /// </summary>
            static Boolean SameSheets(ICssStyleSheet[] a, ICssStyleSheet[] b)
            {
                if (a.Length != b.Length)
                {
                    return false;
                }

                for (var i = 0; i < a.Length; i++)
                {
                    if (!ReferenceEquals(a[i], b[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        #endregion
    }
}
