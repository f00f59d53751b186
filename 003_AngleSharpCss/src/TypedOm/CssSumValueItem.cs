/*
 * Represents one summand of a sum as a coefficient times unit exponents kept in an ordinally
 * sorted map, with a plain number stored as an empty map. Items whose exponent maps are equal are
 * merged by adding their coefficients. Multiply adds exponents and drops those that cancel to
 * zero. GetComparableItems reports whether several numeric values each reduce to one summand with
 * identical units.
 */
using System;
using System.Collections.Generic;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// One additive summand of a calculation, i.e. <c>value * unit₁^p₁ *
    /// unit₂^p₂ *</c>, with the factors sorted by their unit name.
    /// </summary>
    internal sealed class CssSumValueItem
    {
        public CssSumValueItem(double value, SortedDictionary<string, int> units)
        {
            Value = value;
            Units = units;
        }

        public double Value { get; set; }

        public SortedDictionary<string, int> Units { get; }

        public static CssSumValueItem Create(double value, string unit)
        {
            var units = new SortedDictionary<string, int>(StringComparer.Ordinal);

            // A plain number gets no entry: 5 is {5, {}} while 5px is {5, {px: 1}}.
            if (unit != "number")
            {
                units[unit] = 1;
            }

            return new CssSumValueItem(value, units);
        }

        public CssSumValueItem Clone()
        {
            // The unit map is copied, so changing the clone's units leaves the original untouched.
            return new CssSumValueItem(Value, new SortedDictionary<string, int>(Units, StringComparer.Ordinal));
        }

        public bool HasSameUnits(CssSumValueItem other)
        {
            // Comparing counts first, then each key and power, proves the two maps are equal.
            if (Units.Count != other.Units.Count)
            {
                return false;
            }

            foreach (var pair in Units)
            {
                if (!other.Units.TryGetValue(pair.Key, out var power) || power != pair.Value)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The single unit of the value, "number" when it has none, or null
        /// when it is product of several units.
        /// </summary>
        public string? GetSingleUnit()
        {
            if (Units.Count == 0)
            {
                return "number";
            }

            // Only a single unit with power 1 counts. px² yields null, and so do several units.
            if (Units.Count == 1)
            {
                foreach (var pair in Units)
                {
                    if (pair.Value == 1)
                    {
                        return pair.Key;
                    }
                }
            }

            return null;
        }

        public static void AddTo(List<CssSumValueItem> items, CssSumValueItem item)
        {
            // A matching candidate is updated in place and the new item is not stored. So [3px]
            // plus 2px gives [5px], while 2em is appended as a new entry.
            foreach (var candidate in items)
            {
                if (candidate.HasSameUnits(item))
                {
                    candidate.Value += item.Value;
                    return;
                }
            }

            items.Add(item);
        }

        public static CssSumValueItem Multiply(CssSumValueItem a, CssSumValueItem b)
        {
            var units = new SortedDictionary<string, int>(a.Units, StringComparer.Ordinal);

            foreach (var pair in b.Units)
            {
                // A missing key reads as power 0. px times px⁻¹ removes px entirely, and 2px times
                // 3em gives 6 with {em: 1, px: 1}.
                units.TryGetValue(pair.Key, out var power);
                power += pair.Value;

                if (power == 0)
                {
                    units.Remove(pair.Key);
                }
                else
                {
                    units[pair.Key] = power;
                }
            }

            return new CssSumValueItem(a.Value * b.Value, units);
        }

        /// <summary>
        /// Collects the single summand of each value. Nothing when any value
        /// has more than a single summand or when their units differ.
        /// </summary>
        public static List<CssSumValueItem>? GetComparableItems(IEnumerable<CssNumericValue> values)
        {
            var items = new List<CssSumValueItem>();

            foreach (var value in values)
            {
                var sum = value.ToSumValue();

                // A value rejects everything when it has no sum form, several summands, or units
                // that differ from the first item's. An empty input gives an empty list, not null.
                if (sum is null || sum.Count != 1 || items.Count > 0 && !items[0].HasSameUnits(sum[0]))
                {
                    return null;
                }

                items.Add(sum[0]);
            }

            return items;
        }
    }
}
