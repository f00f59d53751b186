/*
 * Option bags for scrolling, exposed under DOM names: ScrollOptions holds only the scroll
 * behavior, and ScrollToOptions adds left and top coordinates that default to zero.
 */
using AngleSharp.Attributes;

namespace AngleSharp.Css.Dom
{
    [DomName("ScrollToOptions")]
    public class ScrollToOptions : ScrollOptions
    {
        [DomName("left")]
        public double Left { get; set; }

        [DomName("top")]
        public double Top { get; set; }
    }

    [DomName("ScrollOptions")]
    public class ScrollOptions
    {
        [DomName("behavior")]
        public ScrollBehavior Behavior { get; set; }
    }
}
