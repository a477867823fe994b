using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace BelteDex.JamLogic.PythonWorkflowsUI.PythonTextEditor;

/// <summary>
/// The script editor: a monospace text box that edits a TextDocument, with completion on
/// Ctrl+Space or after a dot from the CompletionProvider, and the selected entry's doc text as the
/// list's tooltip.
/// </summary>
public class PythonTextEditor : TextBox
{
    public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
        nameof(Document), typeof(TextDocument), typeof(PythonTextEditor), new PropertyMetadata(null, OnDocumentChanged));

    /// <summary>
    /// StaysOpen false closes the list on any click outside it; RelativePoint places it at the
    /// offsets set in ShowCompletion, measured from this box.
    /// </summary>
    private readonly Popup _popup = new() { StaysOpen = false, Placement = PlacementMode.RelativePoint };
    private readonly ListBox _completionList = new() { MaxHeight = 200, MinWidth = 200, DisplayMemberPath = nameof(PythonCompletionData.Text) };
    /// <summary>
    /// Never shown. It gives completion entries a TextArea on the bound document to write into.
    /// </summary>
    private readonly TextArea _textArea = new();
    private bool _updating;

    public PythonTextEditor()
    {
        AcceptsReturn = true;
        AcceptsTab = true;
        FontFamily = new FontFamily("Consolas, Courier New");
        HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        _popup.PlacementTarget = this;
        _popup.Child = _completionList;
        _completionList.MouseDoubleClick += (_, _) => CompleteSelected();
        _completionList.KeyDown += (_, e) =>
        {
            // Handled keeps the Enter or Tab from being acted on after the entry is inserted.
            if (e.Key is Key.Enter or Key.Tab) { CompleteSelected(); e.Handled = true; }
            else if (e.Key == Key.Escape) { _popup.IsOpen = false; Focus(); }
        };
        // The tooltip follows the selection, so arrowing through the list shows each entry's text.
        _completionList.SelectionChanged += (_, _) => ShowDescription();
    }

    public TextDocument Document
    {
        get => (TextDocument)GetValue(DocumentProperty);
        set => SetValue(DocumentProperty, value);
    }

    public PythonCompletionDataProvider CompletionProvider { get; set; }

    /// <summary>
    /// The caret's column in its line, from 1.
    /// </summary>
    public int CurrentChar => CaretIndex - GetLineStart() + 1;

    public string CurrentText => Text;

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);
        if (Document != null && !_updating)
        {
            // Both handlers write to the other side, and setting Text raises OnTextChanged again.
            // The flag stops that echo from writing the same text straight back.
            _updating = true;
            Document.Text = Text;
            _updating = false;
        }
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.Space && Keyboard.Modifiers == ModifierKeys.Control)
        {
            ShowCompletion();
            e.Handled = true;
            return;
        }

        // Down passes focus into the open list, so the arrows pick entries and its KeyDown handles
        // Enter, Tab and Escape.
        if (e.Key == Key.Down && _popup.IsOpen)
        {
            _completionList.Focus();
            e.Handled = true;
            return;
        }

        base.OnPreviewKeyDown(e);
    }

    protected override void OnTextInput(TextCompositionEventArgs e)
    {
        base.OnTextInput(e);
        // Runs after base, so the dot is already in Text when the line is read up to the caret.
        if (e.Text == ".")
        {
            ShowCompletion();
        }
    }

    private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (PythonTextEditor)d;
        if (e.OldValue is TextDocument oldDocument)
        {
            oldDocument.PropertyChanged -= editor.OnDocumentTextChanged;
        }

        if (e.NewValue is TextDocument newDocument)
        {
            newDocument.PropertyChanged += editor.OnDocumentTextChanged;
            editor._textArea.Document = newDocument;
            // Loads the new document's text into the box at once. The null args are fine because
            // the handler never reads them.
            editor.OnDocumentTextChanged(newDocument, null);
        }
    }

    private void OnDocumentTextChanged(object sender, PropertyChangedEventArgs e)
    {
        // Also covers property changes that leave the text as it was.
        if (_updating || Text == Document.Text)
        {
            return;
        }

        _updating = true;
        var caret = CaretIndex;
        Text = Document.Text;
        // The new text may be shorter than the old, so the caret is clamped to its end.
        CaretIndex = Math.Min(caret, Text.Length);
        _updating = false;
    }

    private int GetLineStart()
    {
        // The check is needed because LastIndexOf with a start of -1 would throw. For "ab\ncd"
        // with caret 4, the newline is at 2, so the line starts at 3 and CurrentChar is 2.
        return CaretIndex == 0 ? 0 : Text.LastIndexOf('\n', CaretIndex - 1) + 1;
    }

    private void ShowCompletion()
    {
        // No new list opens while the provider is still completing.
        if (CompletionProvider == null || CompletionProvider.AutocompletionInProgress)
        {
            return;
        }

        var line = Text.Substring(GetLineStart(), CaretIndex - GetLineStart());
        var items = CompletionProvider.GenerateCompletionData(line);
        if (items.Length == 0)
        {
            return;
        }

        _completionList.ItemsSource = items.OrderBy(t => t.Text).ToList();
        var caret = GetRectFromCharacterIndex(CaretIndex);
        _popup.HorizontalOffset = caret.Left;
        _popup.VerticalOffset = caret.Bottom;
        _popup.IsOpen = true;
    }

    private void ShowDescription()
    {
        if (_completionList.SelectedItem is PythonCompletionData item)
        {
            // The description arrives through the callback. Empty text clears the tooltip instead
            // of showing an empty one.
            CompletionProvider.GenerateDescription(item.Stub, item.Text, text => _completionList.ToolTip = string.IsNullOrEmpty(text) ? null : text, item.IsInstance);
        }
    }

    /// <summary>
    /// Replaces the word typed before the caret (after the last dot or space) with the entry.
    /// </summary>
    private void CompleteSelected()
    {
        // Document is required because the entry writes through _textArea, whose document is the
        // bound one.
        if (_completionList.SelectedItem is not PythonCompletionData item || Document == null)
        {
            return;
        }

        var start = CaretIndex;
        // Only letters, digits and '_' count as the word, so any other character ends it, not just
        // a dot or space.
        while (start > 0 && (char.IsLetterOrDigit(Text[start - 1]) || Text[start - 1] == '_'))
        {
            start--;
        }

        var end = start + item.Text.Length;
        item.Complete(_textArea, new Segment(start, CaretIndex - start), EventArgs.Empty);
        _popup.IsOpen = false;
        Focus();
        // Sets the caret to where the entry's text would end, clamped in case the text came out
        // shorter.
        CaretIndex = Math.Min(end, Text.Length);
    }

    private sealed class Segment : ISegment
    {
        public Segment(int offset, int length)
        {
            Offset = offset;
            Length = length;
        }

        public int Offset { get; }

        public int Length { get; }
    }
}
