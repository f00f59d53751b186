/*
 * Holds an ordered, non-empty list of transform components with no null entries. It counts as
 * two-dimensional only when every component is. ToMatrix multiplies the component matrices from
 * left to right, and ToString joins the component texts with single spaces. The indexer both
 * replaces components and appends one at the position just past the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Attributes;
using AngleSharp.Css.Values;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a single, computed transform made out of a list of components.
    /// </summary>
    [DomName("CSSTransformValue")]
    public sealed class CssTransformValue : CssStyleValue, IReadOnlyList<CssTransformComponent>
    {
        #region Fields

        private readonly List<CssTransformComponent> _transforms;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new transform from the provided components.
        /// </summary>
        /// <param name="transforms">The transformations to combine.</param>
        [DomConstructor]
        public CssTransformValue(IEnumerable<CssTransformComponent> transforms)
        {
            // The components are copied into a private list, so later changes to the source
            // sequence do not affect this value.
            _transforms = (transforms ?? throw new ArgumentNullException(nameof(transforms))).ToList();

            // ToMatrix depends on this check, because Aggregate without a seed throws on an empty
            // sequence.
            if (_transforms.Count == 0)
            {
                throw new ArgumentException("At least one transformation is required.", nameof(transforms));
            }

            if (_transforms.Any(m => m is null))
            {
                throw new ArgumentNullException(nameof(transforms));
            }
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        [DomName("item")]
        public CssTransformComponent this[Int32 index]
        {
            get => _transforms[index];
            set
            {
                if (value is null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Writing at the index equal to Length appends. With two components, setting [2]
                // appends, while setting [3] lets the list indexer throw.
                if (index == _transforms.Count)
                {
                    _transforms.Add(value);
                    return;
                }

                _transforms[index] = value;
            }
        }

        /// <summary>
        /// Gets the number of components.
        /// </summary>
        [DomName("length")]
        public Int32 Length => _transforms.Count;

        int IReadOnlyCollection<CssTransformComponent>.Count => _transforms.Count;

        /// <inheritdoc />
        [DomName("is2D")]
        public Boolean Is2D => _transforms.All(m => m.Is2D);

        #endregion

        #region Methods

        /// <inheritdoc />
        [DomName("toMatrix")]
        public TransformMatrix ToMatrix()
        {
            // For components a, b, c this computes Multiply(Multiply(a, b), c), keeping the order
            // they were written in.
            return _transforms.Select(m => m.ToMatrix()).Aggregate(CssTransformComponent.Multiply);
        }

        /// <inheritdoc />
        public IEnumerator<CssTransformComponent> GetEnumerator()
        {
            return _transforms.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <inheritdoc />
        public override string ToString()
        {
            return String.Join(" ", _transforms.Select(m => m.ToString()));
        }

        #endregion
    }
}
