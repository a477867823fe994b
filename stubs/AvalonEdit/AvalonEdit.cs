// Plain stand-in for the AvalonEdit package (not served): only the members this repository calls
// (011 WorkflowEditorViewModel holds the script in a TextDocument; PythonCompletionData implements
// ICompletionData and replaces a segment of the document through the TextArea).
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Document
{
    public interface ISegment
    {
        int Offset { get; }
        int Length { get; }
    }

    /// <summary>
    /// The text of an editor. Every change raises PropertyChanged for Text, so bindings and
    /// observers of Text follow edits.
    /// </summary>
    public class TextDocument : INotifyPropertyChanged
    {
        private string _text = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get => _text;
            set
            {
                ArgumentNullException.ThrowIfNull(value);
                if (_text == value) return;
                _text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            }
        }

        /// <summary>
        /// Replaces the Length characters at Offset with text.
        /// </summary>
        public void Replace(ISegment segment, string text)
        {
            ArgumentNullException.ThrowIfNull(segment);
            Text = _text.Remove(segment.Offset, segment.Length).Insert(segment.Offset, text ?? string.Empty);
        }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea : Control
    {
        public TextDocument Document { get; set; }
    }
}

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// One entry of a completion list: what it shows and how it completes the typed segment.
    /// </summary>
    public interface ICompletionData
    {
        ImageSource Image { get; }
        string Text { get; }
        object Content { get; }
        object Description { get; }
        double Priority { get; }
        void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs);
    }
}
