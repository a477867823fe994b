/*
 * Dialog that shows plain text, or XML reformatted with indentation, in a rich text box, and caps
 * what it shows at MaximumBuffer characters. ShowXml parses and re-indents the XML through a
 * memory stream, then hands the result to SetText. SetText replaces the document with a single
 * paragraph. IsReadOnly switches both the editor and the Cancel button's visibility.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace BelteDex.Controls;

/// <summary>
/// Interaction logic for TextWindow.xaml
/// </summary>
public partial class TextWindow
{
    /// <summary>
    /// Character limit for displayed text; for example, a 600000-character string keeps only its
    /// first 500000 characters.
    /// </summary>
    private const int MaximumBuffer = 500000;

    private bool m_IsReadOnly;

    public bool IsReadOnly
    {
        get
        {
            return m_IsReadOnly;
        }
        set
        {
            m_IsReadOnly = value;
            // In read-only mode there is nothing to discard, so Cancel is collapsed.
            btnCancel.Visibility = m_IsReadOnly ? Visibility.Collapsed : Visibility.Visible;
            richTextBox1.IsReadOnly = m_IsReadOnly;
        }
    }

    public void SetText(string text)
    {
        if (text.Length > MaximumBuffer)
        {
            text = text.Substring(0, MaximumBuffer);
        }
        // Clearing first makes each call replace the content instead of appending to it.
        richTextBox1.Document.Blocks.Clear();
        Run run = new(text);
        richTextBox1.Document.Blocks.Add(new Paragraph(run));
    }

    public void ShowXml(string text)
    {
        XmlDocument xmlDocument = new();
        // Malformed XML throws here, before the text box is touched.
        xmlDocument.LoadXml(text);
        MemoryStream stream = new();
        XmlTextWriter writer = new(stream, Encoding.UTF8)
        {
            Indentation = 4,
            IndentChar = ' ',
            Formatting = Formatting.Indented
        };
        xmlDocument.Save(writer);
        writer.Flush();
        stream.Flush();
        // The writer leaves the stream at its end, so without rewinding the reader would return an
        // empty string.
        stream.Position = 0;
        StreamReader reader = new(stream);
        string s = reader.ReadToEnd();
        if (s.Length > MaximumBuffer)
        {
            s = s.Substring(0, MaximumBuffer);
        }
        SetText(s);
    }

    public RichTextBox RichTextBox
    {
        get
        {
            return richTextBox1;
        }
    }

    public FlowDocument Document
    {
        get
        {
            return richTextBox1.Document;
        }
        set
        {
            richTextBox1.Document = value;
        }
    }

    public TextWindow()
    {
        InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }
}
