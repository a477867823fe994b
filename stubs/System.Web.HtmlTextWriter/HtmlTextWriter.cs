// Working replacement for System.Web.UI.HtmlTextWriter and its Tag/Attribute/Style enums, which
// exist only in .NET Framework and no registry serves: only the members this repository calls
// (005 TldReport). Attributes and styles queued by AddAttribute/AddStyleAttribute go on the next
// RenderBeginTag; values and text given to WriteEncodedText are HTML-encoded, Write/WriteLine pass
// markup through as given. No indentation is added, so pre-line paragraphs keep only the caller's
// line breaks.
using System.Globalization;
using System.Net;
using System.Text;

namespace System.Web.UI;

public enum HtmlTextWriterTag
{
    A,
    Body,
    Div,
    H1,
    Head,
    Hr,
    Html,
    Img,
    Meta,
    P,
    Span,
    Title
}

public enum HtmlTextWriterAttribute
{
    Alt,
    Content,
    Href,
    Src
}

public enum HtmlTextWriterStyle
{
    BackgroundColor,
    BorderStyle,
    Color,
    Display,
    FontFamily,
    FontSize,
    FontWeight,
    Margin,
    Padding,
    TextAlign,
    Top,
    VerticalAlign,
    WhiteSpace,
    Width
}

public class HtmlTextWriter : TextWriter
{
    private readonly TextWriter _writer;
    private readonly List<KeyValuePair<string, string>> _attributes = new();
    private readonly List<KeyValuePair<string, string>> _styles = new();
    private readonly Stack<string> _endTags = new();

    // Formatted Write/WriteLine calls use the invariant culture, as the original writer does.
    public HtmlTextWriter(TextWriter writer) : base(CultureInfo.InvariantCulture)
    {
        _writer = writer;
        NewLine = writer.NewLine;
    }

    public override Encoding Encoding => _writer.Encoding;

    public override void Write(char value) => _writer.Write(value);

    public override void Write(string value) => _writer.Write(value);

    public override void Flush() => _writer.Flush();

    public void AddAttribute(string name, string value)
    {
        _attributes.Add(new KeyValuePair<string, string>(name, value));
    }

    public void AddAttribute(HtmlTextWriterAttribute key, string value)
    {
        // Like the original, URLs get their spaces escaped before the attribute encoding.
        if (key is HtmlTextWriterAttribute.Href or HtmlTextWriterAttribute.Src && value != null)
            value = value.Replace(" ", "%20");
        _attributes.Add(new KeyValuePair<string, string>(key.ToString().ToLowerInvariant(), value));
    }

    public void AddStyleAttribute(HtmlTextWriterStyle key, string value)
    {
        _styles.Add(new KeyValuePair<string, string>(StyleName(key), value));
    }

    /// <summary>
    /// Writes the start tag with the queued attributes and styles, then clears them. Void elements
    /// (img, meta, hr) are closed at once and their RenderEndTag writes nothing.
    /// </summary>
    public void RenderBeginTag(HtmlTextWriterTag tag)
    {
        var name = tag.ToString().ToLowerInvariant();
        var sb = new StringBuilder();
        sb.Append('<').Append(name);
        foreach (var attribute in _attributes)
        {
            sb.Append(' ').Append(attribute.Key);
            if (attribute.Value != null)
                sb.Append("=\"").Append(WebUtility.HtmlEncode(attribute.Value)).Append('"');
        }

        if (_styles.Count > 0)
        {
            sb.Append(" style=\"");
            foreach (var style in _styles)
                sb.Append(style.Key).Append(':').Append(WebUtility.HtmlEncode(style.Value)).Append(';');
            sb.Append('"');
        }

        _attributes.Clear();
        _styles.Clear();

        bool isVoid = tag is HtmlTextWriterTag.Img or HtmlTextWriterTag.Meta or HtmlTextWriterTag.Hr;
        sb.Append(isVoid ? " />" : ">");
        _writer.Write(sb.ToString());
        _endTags.Push(isVoid ? null : "</" + name + ">");
    }

    public void RenderEndTag()
    {
        if (_endTags.Count == 0)
            throw new InvalidOperationException("RenderEndTag was called without a matching RenderBeginTag.");
        var endTag = _endTags.Pop();
        if (endTag != null)
            _writer.Write(endTag);
    }

    public void WriteEncodedText(string text)
    {
        _writer.Write(WebUtility.HtmlEncode(text));
    }

    private static string StyleName(HtmlTextWriterStyle key)
    {
        // BackgroundColor -> background-color.
        var name = key.ToString();
        var sb = new StringBuilder();
        for (int i = 0; i < name.Length; i++)
        {
            if (char.IsUpper(name[i]) && i > 0)
                sb.Append('-');
            sb.Append(char.ToLowerInvariant(name[i]));
        }
        return sb.ToString();
    }
}
