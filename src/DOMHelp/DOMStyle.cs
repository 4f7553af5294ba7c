/*
 * Wraps one HtmlElement and exposes its inline style as string properties, one for each style
 * name. Each getter calls GetStyleAttribute and each setter calls SetStyleAttribute on the wrapped
 * element, using a fixed name string that equals the property's own name. Because nothing is
 * cached here, every read reflects the element's current style, including changes made elsewhere.
 * The only state is the element reference given to the constructor. Values pass through unchanged
 * in both directions, so units and formats are whatever the caller writes, such as "12px" or
 * "red".
 */
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using Microsoft.Scripting.Hosting;

namespace DLRScript.DOMHelp
{
    /// <summary>
    /// Holds no style values of its own. Two DomStyle objects built over the same element read and
    /// change the same style, since both forward every access to that element.
    /// </summary>
    public class DomStyle
    {
        /// <summary>
        /// The element that every property reads and writes. It is assigned only in the
        /// constructor, so one DomStyle stays bound to one element for its whole lifetime.
        /// </summary>
        private HtmlElement node;
        /// <summary>
        /// There is no null check here. A null htmlNode is stored as it is and fails with a
        /// NullReferenceException only on the first property get or set, not at construction.
        /// </summary>
        public DomStyle(HtmlElement htmlNode)
        {
            node = htmlNode;
        }


        /// <summary>
        /// Every accessor pair in this class follows this same pattern. The literal passed to
        /// GetStyleAttribute and to SetStyleAttribute is the property's own camelCase name.
        /// Renaming a property therefore means editing both strings too, or the C# name and the
        /// style name it forwards to will no longer match.
        /// </summary>
        public string captionSide
        {
            get { return node.GetStyleAttribute("captionSide"); }
            set { node.SetStyleAttribute("captionSide", value); }
        }
        /// <summary>
        /// No parsing or validation happens here. For example, setting color to "#ff0000" hands
        /// exactly that text to the element, and reading it back returns whatever string the
        /// element reports.
        /// </summary>
        public string color
        {
            get { return node.GetStyleAttribute("color"); }
            set { node.SetStyleAttribute("color", value); }
        }
        public string content
        {
            get { return node.GetStyleAttribute("content"); }
            set { node.SetStyleAttribute("content", value); }
        }
        /// <summary>
        /// counterIncrement and counterReset are forwarded independently; this class does not
        /// relate one to the other.
        /// </summary>
        public string counterIncrement
        {
            get { return node.GetStyleAttribute("counterIncrement"); }
            set { node.SetStyleAttribute("counterIncrement", value); }
        }
        public string counterReset
        {
            get { return node.GetStyleAttribute("counterReset"); }
            set { node.SetStyleAttribute("counterReset", value); }
        }
        /// <summary>
        /// The background properties that follow are separate names. Writing one of them does not
        /// touch the others from this side; any interaction between them comes from the element,
        /// not from this class.
        /// </summary>
        public string backgroundAttachment
        {
            get { return node.GetStyleAttribute("backgroundAttachment"); }
            set { node.SetStyleAttribute("backgroundAttachment", value); }
        }
        public string backgroundColor
        {
            get { return node.GetStyleAttribute("backgroundColor"); }
            set { node.SetStyleAttribute("backgroundColor", value); }
        }
        /// <summary>
        /// Takes the full CSS value text, e.g. "url(a.png)" or "none"; no URL resolution is done
        /// here.
        /// </summary>
        public string backgroundImage
        {
            get { return node.GetStyleAttribute("backgroundImage"); }
            set { node.SetStyleAttribute("backgroundImage", value); }
        }
        /// <summary>
        /// backgroundPositionX and backgroundPositionY below are forwarded as their own names,
        /// independently of backgroundPosition. This class does not keep the three in step, so a
        /// caller that writes one and reads another gets whatever the element reports.
        /// </summary>
        public string backgroundPosition
        {
            get { return node.GetStyleAttribute("backgroundPosition"); }
            set { node.SetStyleAttribute("backgroundPosition", value); }
        }
        public string backgroundPositionX
        {
            get { return node.GetStyleAttribute("backgroundPositionX"); }
            set { node.SetStyleAttribute("backgroundPositionX", value); }
        }
        public string backgroundPositionY
        {
            get { return node.GetStyleAttribute("backgroundPositionY"); }
            set { node.SetStyleAttribute("backgroundPositionY", value); }
        }
        public string backgroundRepeat
        {
            get { return node.GetStyleAttribute("backgroundRepeat"); }
            set { node.SetStyleAttribute("backgroundRepeat", value); }
        }
        /// <summary>
        /// border is a CSS shorthand for the color, style and width of all four sides. Under CSS
        /// rules, writing border after, say, borderLeftColor replaces that side's color. The order
        /// of writes through these properties therefore matters.
        /// </summary>
        public string border
        {
            get { return node.GetStyleAttribute("border"); }
            set { node.SetStyleAttribute("border", value); }
        }
        /// <summary>
        /// This per-side shorthand covers borderBottomColor, borderBottomStyle and
        /// borderBottomWidth for the bottom edge only. The Left, Right and Top groups below follow
        /// the same shape.
        /// </summary>
        public string borderBottom
        {
            get { return node.GetStyleAttribute("borderBottom"); }
            set { node.SetStyleAttribute("borderBottom", value); }
        }
        public string borderBottomColor
        {
            get { return node.GetStyleAttribute("borderBottomColor"); }
            set { node.SetStyleAttribute("borderBottomColor", value); }
        }
        public string borderBottomStyle
        {
            get { return node.GetStyleAttribute("borderBottomStyle"); }
            set { node.SetStyleAttribute("borderBottomStyle", value); }
        }
        public string borderBottomWidth
        {
            get { return node.GetStyleAttribute("borderBottomWidth"); }
            set { node.SetStyleAttribute("borderBottomWidth", value); }
        }
        /// <summary>
        /// This is a table property. Under CSS, "collapse" merges adjacent cell borders, and
        /// borderSpacing then has no effect.
        /// </summary>
        public string borderCollapse
        {
            get { return node.GetStyleAttribute("borderCollapse"); }
            set { node.SetStyleAttribute("borderCollapse", value); }
        }
        /// <summary>
        /// Sets colors for all four sides at once. Under CSS, "red blue" gives red top and bottom
        /// and blue left and right.
        /// </summary>
        public string borderColor
        {
            get { return node.GetStyleAttribute("borderColor"); }
            set { node.SetStyleAttribute("borderColor", value); }
        }
        public string borderLeft
        {
            get { return node.GetStyleAttribute("borderLeft"); }
            set { node.SetStyleAttribute("borderLeft", value); }
        }
        public string borderLeftColor
        {
            get { return node.GetStyleAttribute("borderLeftColor"); }
            set { node.SetStyleAttribute("borderLeftColor", value); }
        }
        public string borderLeftStyle
        {
            get { return node.GetStyleAttribute("borderLeftStyle"); }
            set { node.SetStyleAttribute("borderLeftStyle", value); }
        }
        public string borderLeftWidth
        {
            get { return node.GetStyleAttribute("borderLeftWidth"); }
            set { node.SetStyleAttribute("borderLeftWidth", value); }
        }
        public string borderRight
        {
            get { return node.GetStyleAttribute("borderRight"); }
            set { node.SetStyleAttribute("borderRight", value); }
        }
        public string borderRightColor
        {
            get { return node.GetStyleAttribute("borderRightColor"); }
            set { node.SetStyleAttribute("borderRightColor", value); }
        }
        public string borderRightStyle
        {
            get { return node.GetStyleAttribute("borderRightStyle"); }
            set { node.SetStyleAttribute("borderRightStyle", value); }
        }
        public string borderRightWidth
        {
            get { return node.GetStyleAttribute("borderRightWidth"); }
            set { node.SetStyleAttribute("borderRightWidth", value); }
        }
        /// <summary>
        /// Applies to tables whose borders are not collapsed. Under CSS, one length such as "2px"
        /// sets both the horizontal and vertical gap.
        /// </summary>
        public string borderSpacing
        {
            get { return node.GetStyleAttribute("borderSpacing"); }
            set { node.SetStyleAttribute("borderSpacing", value); }
        }
        /// <summary>
        /// Under CSS a border is drawn only when its style is not "none", so setting borderWidth or
        /// borderColor alone may show nothing.
        /// </summary>
        public string borderStyle
        {
            get { return node.GetStyleAttribute("borderStyle"); }
            set { node.SetStyleAttribute("borderStyle", value); }
        }
        public string borderTop
        {
            get { return node.GetStyleAttribute("borderTop"); }
            set { node.SetStyleAttribute("borderTop", value); }
        }
        public string borderTopColor
        {
            get { return node.GetStyleAttribute("borderTopColor"); }
            set { node.SetStyleAttribute("borderTopColor", value); }
        }
        public string borderTopStyle
        {
            get { return node.GetStyleAttribute("borderTopStyle"); }
            set { node.SetStyleAttribute("borderTopStyle", value); }
        }
        public string borderTopWidth
        {
            get { return node.GetStyleAttribute("borderTopWidth"); }
            set { node.SetStyleAttribute("borderTopWidth", value); }
        }
        /// <summary>
        /// Takes one to four widths in CSS side order, e.g. "1px 0" for 1px top and bottom and 0
        /// left and right.
        /// </summary>
        public string borderWidth
        {
            get { return node.GetStyleAttribute("borderWidth"); }
            set { node.SetStyleAttribute("borderWidth", value); }
        }
        /// <summary>
        /// bottom, left, right and top are offsets. Under CSS they take effect only on elements
        /// whose position is something other than "static".
        /// </summary>
        public string bottom
        {
            get { return node.GetStyleAttribute("bottom"); }
            set { node.SetStyleAttribute("bottom", value); }
        }
        public string clear
        {
            get { return node.GetStyleAttribute("clear"); }
            set { node.SetStyleAttribute("clear", value); }
        }
        /// <summary>
        /// Under CSS, clip applies only to absolutely positioned elements.
        /// </summary>
        public string clip
        {
            get { return node.GetStyleAttribute("clip"); }
            set { node.SetStyleAttribute("clip", value); }
        }
        /// <summary>
        /// Text direction such as "ltr" or "rtl", forwarded as a style name like every other.
        /// </summary>
        public string direction
        {
            get { return node.GetStyleAttribute("direction"); }
            set { node.SetStyleAttribute("direction", value); }
        }
        public string emptyCells
        {
            get { return node.GetStyleAttribute("emptyCells"); }
            set { node.SetStyleAttribute("emptyCells", value); }
        }
        public string left
        {
            get { return node.GetStyleAttribute("left"); }
            set { node.SetStyleAttribute("left", value); }
        }
        public string right
        {
            get { return node.GetStyleAttribute("right"); }
            set { node.SetStyleAttribute("right", value); }
        }
        public string top
        {
            get { return node.GetStyleAttribute("top"); }
            set { node.SetStyleAttribute("top", value); }
        }
        /// <summary>
        /// This property is named cssFloat rather than float because float is a C# keyword. The
        /// string passed is also "cssFloat", which is the DOM script name for the float property.
        /// </summary>
        public string cssFloat
        {
            get { return node.GetStyleAttribute("cssFloat"); }
            set { node.SetStyleAttribute("cssFloat", value); }
        }
        public string cursor
        {
            get { return node.GetStyleAttribute("cursor"); }
            set { node.SetStyleAttribute("cursor", value); }
        }
        /// <summary>
        /// Under CSS, "none" removes the element from layout, whereas visibility "hidden" keeps its
        /// space.
        /// </summary>
        public string display
        {
            get { return node.GetStyleAttribute("display"); }
            set { node.SetStyleAttribute("display", value); }
        }
        /// <summary>
        /// font is a CSS shorthand that can set fontStyle, fontVariant, fontWeight, fontSize,
        /// lineHeight and fontFamily in one string, e.g. "bold 12px serif". Writing it after any of
        /// those longhands can overwrite them.
        /// </summary>
        public string font
        {
            get { return node.GetStyleAttribute("font"); }
            set { node.SetStyleAttribute("font", value); }
        }
        public string fontFamily
        {
            get { return node.GetStyleAttribute("fontFamily"); }
            set { node.SetStyleAttribute("fontFamily", value); }
        }
        public string fontSize
        {
            get { return node.GetStyleAttribute("fontSize"); }
            set { node.SetStyleAttribute("fontSize", value); }
        }
        public string fontSizeAdjust
        {
            get { return node.GetStyleAttribute("fontSizeAdjust"); }
            set { node.SetStyleAttribute("fontSizeAdjust", value); }
        }
        public string fontStrength
        {
            get { return node.GetStyleAttribute("fontStrength"); }
            set { node.SetStyleAttribute("fontStrength", value); }
        }
        public string fontStyle
        {
            get { return node.GetStyleAttribute("fontStyle"); }
            set { node.SetStyleAttribute("fontStyle", value); }
        }
        public string fontVariant
        {
            get { return node.GetStyleAttribute("fontVariant"); }
            set { node.SetStyleAttribute("fontVariant", value); }
        }
        public string fontWeight
        {
            get { return node.GetStyleAttribute("fontWeight"); }
            set { node.SetStyleAttribute("fontWeight", value); }
        }
        /// <summary>
        /// Needs a unit for lengths under CSS, e.g. "50px" or "10%"; the string is passed on
        /// without adding one.
        /// </summary>
        public string height
        {
            get { return node.GetStyleAttribute("height"); }
            set { node.SetStyleAttribute("height", value); }
        }
        public string letterSpacing
        {
            get { return node.GetStyleAttribute("letterSpacing"); }
            set { node.SetStyleAttribute("letterSpacing", value); }
        }
        public string lineBreak
        {
            get { return node.GetStyleAttribute("lineBreak"); }
            set { node.SetStyleAttribute("lineBreak", value); }
        }
        /// <summary>
        /// Under CSS a unitless value such as "1.5" is a multiple of the font size, whereas "1.5px"
        /// is a fixed length.
        /// </summary>
        public string lineHeight
        {
            get { return node.GetStyleAttribute("lineHeight"); }
            set { node.SetStyleAttribute("lineHeight", value); }
        }
        /// <summary>
        /// This is a CSS shorthand for listStyleType, listStylePosition and listStyleImage, which
        /// follow as separate properties.
        /// </summary>
        public string listStyle
        {
            get { return node.GetStyleAttribute("listStyle"); }
            set { node.SetStyleAttribute("listStyle", value); }
        }
        public string listStyleImage
        {
            get { return node.GetStyleAttribute("listStyleImage"); }
            set { node.SetStyleAttribute("listStyleImage", value); }
        }
        public string listStylePosition
        {
            get { return node.GetStyleAttribute("listStylePosition"); }
            set { node.SetStyleAttribute("listStylePosition", value); }
        }
        public string listStyleType
        {
            get { return node.GetStyleAttribute("listStyleType"); }
            set { node.SetStyleAttribute("listStyleType", value); }
        }
        /// <summary>
        /// margin is a CSS shorthand for the four sides that follow. For example, "1px 2px" gives
        /// 1px top and bottom and 2px left and right. Writing it replaces any side set earlier.
        /// </summary>
        public string margin
        {
            get { return node.GetStyleAttribute("margin"); }
            set { node.SetStyleAttribute("margin", value); }
        }
        public string marginBottom
        {
            get { return node.GetStyleAttribute("marginBottom"); }
            set { node.SetStyleAttribute("marginBottom", value); }
        }
        public string marginLeft
        {
            get { return node.GetStyleAttribute("marginLeft"); }
            set { node.SetStyleAttribute("marginLeft", value); }
        }
        public string marginRight
        {
            get { return node.GetStyleAttribute("marginRight"); }
            set { node.SetStyleAttribute("marginRight", value); }
        }
        public string marginTop
        {
            get { return node.GetStyleAttribute("marginTop"); }
            set { node.SetStyleAttribute("marginTop", value); }
        }
        public string markerOffset
        {
            get { return node.GetStyleAttribute("markerOffset"); }
            set { node.SetStyleAttribute("markerOffset", value); }
        }
        public string marks
        {
            get { return node.GetStyleAttribute("marks"); }
            set { node.SetStyleAttribute("marks", value); }
        }
        /// <summary>
        /// maxHeight, maxWidth, minHeight and minWidth bound height and width under CSS. Each is
        /// still a plain string here.
        /// </summary>
        public string maxHeight
        {
            get { return node.GetStyleAttribute("maxHeight"); }
            set { node.SetStyleAttribute("maxHeight", value); }
        }
        public string maxWidth
        {
            get { return node.GetStyleAttribute("maxWidth"); }
            set { node.SetStyleAttribute("maxWidth", value); }
        }
        public string minHeight
        {
            get { return node.GetStyleAttribute("minHeight"); }
            set { node.SetStyleAttribute("minHeight", value); }
        }
        public string minWidth
        {
            get { return node.GetStyleAttribute("minWidth"); }
            set { node.SetStyleAttribute("minWidth", value); }
        }
        /// <summary>
        /// orphans is numeric in meaning but typed as string, so a count is written as text, e.g.
        /// "2". The same holds for widows and zIndex.
        /// </summary>
        public string orphans
        {
            get { return node.GetStyleAttribute("orphans"); }
            set { node.SetStyleAttribute("orphans", value); }
        }
        /// <summary>
        /// outline is a CSS shorthand for outlineColor, outlineStyle and outlineWidth. Unlike a
        /// border, an outline takes no layout space under CSS.
        /// </summary>
        public string outline
        {
            get { return node.GetStyleAttribute("outline"); }
            set { node.SetStyleAttribute("outline", value); }
        }
        public string outlineColor
        {
            get { return node.GetStyleAttribute("outlineColor"); }
            set { node.SetStyleAttribute("outlineColor", value); }
        }
        public string outlineStyle
        {
            get { return node.GetStyleAttribute("outlineStyle"); }
            set { node.SetStyleAttribute("outlineStyle", value); }
        }
        public string outlineWidth
        {
            get { return node.GetStyleAttribute("outlineWidth"); }
            set { node.SetStyleAttribute("outlineWidth", value); }
        }
        /// <summary>
        /// overflow sets both axes under CSS. overflowX and overflowY are forwarded as separate
        /// names and are not kept in step with it here.
        /// </summary>
        public string overflow
        {
            get { return node.GetStyleAttribute("overflow"); }
            set { node.SetStyleAttribute("overflow", value); }
        }
        public string overflowX
        {
            get { return node.GetStyleAttribute("overflowX"); }
            set { node.SetStyleAttribute("overflowX", value); }
        }
        public string overflowY
        {
            get { return node.GetStyleAttribute("overflowY"); }
            set { node.SetStyleAttribute("overflowY", value); }
        }
        /// <summary>
        /// padding is a CSS shorthand for the four sides that follow, with the same value order as
        /// margin.
        /// </summary>
        public string padding
        {
            get { return node.GetStyleAttribute("padding"); }
            set { node.SetStyleAttribute("padding", value); }
        }
        public string paddingBottom
        {
            get { return node.GetStyleAttribute("paddingBottom"); }
            set { node.SetStyleAttribute("paddingBottom", value); }
        }
        public string paddingLeft
        {
            get { return node.GetStyleAttribute("paddingLeft"); }
            set { node.SetStyleAttribute("paddingLeft", value); }
        }
        public string paddingRight
        {
            get { return node.GetStyleAttribute("paddingRight"); }
            set { node.SetStyleAttribute("paddingRight", value); }
        }
        public string paddingTop
        {
            get { return node.GetStyleAttribute("paddingTop"); }
            set { node.SetStyleAttribute("paddingTop", value); }
        }
        public string page
        {
            get { return node.GetStyleAttribute("page"); }
            set { node.SetStyleAttribute("page", value); }
        }
        /// <summary>
        /// The page-break properties that follow are forwarded independently; this class relates
        /// none of them to the others.
        /// </summary>
        public string pageBreakAfter
        {
            get { return node.GetStyleAttribute("pageBreakAfter"); }
            set { node.SetStyleAttribute("pageBreakAfter", value); }
        }
        public string pageBreakBefore
        {
            get { return node.GetStyleAttribute("pageBreakBefore"); }
            set { node.SetStyleAttribute("pageBreakBefore", value); }
        }
        public string pageBreakInsert
        {
            get { return node.GetStyleAttribute("pageBreakInsert"); }
            set { node.SetStyleAttribute("pageBreakInsert", value); }
        }
        public string pageBreakInside
        {
            get { return node.GetStyleAttribute("pageBreakInside"); }
            set { node.SetStyleAttribute("pageBreakInside", value); }
        }
        /// <summary>
        /// The pixel and pos properties that follow are forwarded by name like all the others.
        /// Their C# type stays string, so a number must be written as text, e.g. "40" rather than
        /// the int 40.
        /// </summary>
        public string pixelBottom
        {
            get { return node.GetStyleAttribute("pixelBottom"); }
            set { node.SetStyleAttribute("pixelBottom", value); }
        }
        public string pixelHeight
        {
            get { return node.GetStyleAttribute("pixelHeight"); }
            set { node.SetStyleAttribute("pixelHeight", value); }
        }
        public string pixelLeft
        {
            get { return node.GetStyleAttribute("pixelLeft"); }
            set { node.SetStyleAttribute("pixelLeft", value); }
        }
        public string pixelRight
        {
            get { return node.GetStyleAttribute("pixelRight"); }
            set { node.SetStyleAttribute("pixelRight", value); }
        }
        public string pixelTop
        {
            get { return node.GetStyleAttribute("pixelTop"); }
            set { node.SetStyleAttribute("pixelTop", value); }
        }
        public string pixelWidth
        {
            get { return node.GetStyleAttribute("pixelWidth"); }
            set { node.SetStyleAttribute("pixelWidth", value); }
        }
        public string posBottom
        {
            get { return node.GetStyleAttribute("posBottom"); }
            set { node.SetStyleAttribute("posBottom", value); }
        }
        public string posHeight
        {
            get { return node.GetStyleAttribute("posHeight"); }
            set { node.SetStyleAttribute("posHeight", value); }
        }
        public string posLeft
        {
            get { return node.GetStyleAttribute("posLeft"); }
            set { node.SetStyleAttribute("posLeft", value); }
        }
        /// <summary>
        /// Decides whether the top, left, right and bottom offsets apply. Under CSS, values such as
        /// "absolute" or "relative" enable them, while "static" ignores them.
        /// </summary>
        public string position
        {
            get { return node.GetStyleAttribute("position"); }
            set { node.SetStyleAttribute("position", value); }
        }
        public string posRight
        {
            get { return node.GetStyleAttribute("posRight"); }
            set { node.SetStyleAttribute("posRight", value); }
        }
        public string posTop
        {
            get { return node.GetStyleAttribute("posTop"); }
            set { node.SetStyleAttribute("posTop", value); }
        }
        public string posWidth
        {
            get { return node.GetStyleAttribute("posWidth"); }
            set { node.SetStyleAttribute("posWidth", value); }
        }
        /// <summary>
        /// The value is the full CSS text of quote pairs, passed on without escaping.
        /// </summary>
        public string quotes
        {
            get { return node.GetStyleAttribute("quotes"); }
            set { node.SetStyleAttribute("quotes", value); }
        }
        /// <summary>
        /// Under CSS, "fixed" sizes columns from the first row rather than from all cell contents.
        /// </summary>
        public string tableLayout
        {
            get { return node.GetStyleAttribute("tableLayout"); }
            set { node.SetStyleAttribute("tableLayout", value); }
        }
        /// <summary>
        /// cssText goes through the same pass-through as any single property. In the DOM,
        /// style.cssText is the whole inline declaration text, so writing it can replace values set
        /// through the other properties here.
        /// </summary>
        public string cssText
        {
            get { return node.GetStyleAttribute("cssText"); }
            set { node.SetStyleAttribute("cssText", value); }
        }
        /// <summary>
        /// Aligns inline content inside the element, e.g. "center"; this does not move the element
        /// itself.
        /// </summary>
        public string textAlign
        {
            get { return node.GetStyleAttribute("textAlign"); }
            set { node.SetStyleAttribute("textAlign", value); }
        }
        public string textDecoration
        {
            get { return node.GetStyleAttribute("textDecoration"); }
            set { node.SetStyleAttribute("textDecoration", value); }
        }
        public string textIndent
        {
            get { return node.GetStyleAttribute("textIndent"); }
            set { node.SetStyleAttribute("textIndent", value); }
        }
        public string textShadow
        {
            get { return node.GetStyleAttribute("textShadow"); }
            set { node.SetStyleAttribute("textShadow", value); }
        }
        public string textTransform
        {
            get { return node.GetStyleAttribute("textTransform"); }
            set { node.SetStyleAttribute("textTransform", value); }
        }
        public string unicodeBidi
        {
            get { return node.GetStyleAttribute("unicodeBidi"); }
            set { node.SetStyleAttribute("unicodeBidi", value); }
        }
        public string verticalAlign
        {
            get { return node.GetStyleAttribute("verticalAlign"); }
            set { node.SetStyleAttribute("verticalAlign", value); }
        }
        /// <summary>
        /// Under CSS, "hidden" keeps the element's layout space, unlike display "none".
        /// </summary>
        public string visibility
        {
            get { return node.GetStyleAttribute("visibility"); }
            set { node.SetStyleAttribute("visibility", value); }
        }
        /// <summary>
        /// Under CSS, "nowrap" prevents line wrapping and "pre" keeps spaces and line breaks.
        /// </summary>
        public string whiteSpace
        {
            get { return node.GetStyleAttribute("whiteSpace"); }
            set { node.SetStyleAttribute("whiteSpace", value); }
        }
        public string wordSpacing
        {
            get { return node.GetStyleAttribute("wordSpacing"); }
            set { node.SetStyleAttribute("wordSpacing", value); }
        }
        public string widows
        {
            get { return node.GetStyleAttribute("widows"); }
            set { node.SetStyleAttribute("widows", value); }
        }
        /// <summary>
        /// Same rule as height: include a unit for lengths, e.g. "200px".
        /// </summary>
        public string width
        {
            get { return node.GetStyleAttribute("width"); }
            set { node.SetStyleAttribute("width", value); }
        }
        /// <summary>
        /// dir, lang and title also go through GetStyleAttribute and SetStyleAttribute, not through
        /// the element's attribute methods, because every property in this class uses the style
        /// accessors.
        /// </summary>
        public string dir
        {
            get { return node.GetStyleAttribute("dir"); }
            set { node.SetStyleAttribute("dir", value); }
        }
        public string lang
        {
            get { return node.GetStyleAttribute("lang"); }
            set { node.SetStyleAttribute("lang", value); }
        }
        public string title
        {
            get { return node.GetStyleAttribute("title"); }
            set { node.SetStyleAttribute("title", value); }
        }
        /// <summary>
        /// This is a stacking order written as text, e.g. "10". Under CSS it applies only to
        /// positioned elements.
        /// </summary>
        public string zIndex
        {
            get { return node.GetStyleAttribute("zIndex"); }
            set { node.SetStyleAttribute("zIndex", value); }
        }
    }
}
