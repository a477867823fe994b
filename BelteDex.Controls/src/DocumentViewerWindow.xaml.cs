/*
 * Shows a FlowDocument as fixed pages. When the window loads, the document is paginated into a
 * temporary XPS file, and that file is reopened read-only to feed the DocViewer control.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace BelteDex.Controls
{
    /// <summary>
    /// Interaction logic for DocumentViewerWindow.xaml
    /// </summary>
    public partial class DocumentViewerWindow : Window
    {
        FlowDocument m_Doc;
        public DocumentViewerWindow()
        {
            InitializeComponent();
            // Takes the current culture's name so that language-dependent text formatting in the
            // window follows the user's locale.
            this.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.Name);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
        public DocumentViewerWindow(FlowDocument DocumentToDisplay)
            : this()
        {
            m_Doc = DocumentToDisplay;
            // Sets the column width on the passed document object itself, so the caller's
            // FlowDocument is changed too.
            m_Doc.ColumnWidth = 720;
        }

        private string GetTempFileName()
        {
            var s = Path.GetTempFileName();
            File.Delete(s);
            return Path.GetFileNameWithoutExtension(s);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var fileName = Path.GetTempFileName();
            var xpsDoc = new XpsDocument(fileName, FileAccess.ReadWrite);
            var writer = XpsDocument.CreateXpsDocumentWriter(xpsDoc);
            // Needs the document from the other constructor; with the parameterless one, m_Doc is
            // null and reading the paginator fails.
            var paginator = ((IDocumentPaginatorSource)m_Doc).DocumentPaginator;
            paginator = new DocumentPaginatorWrapper(paginator, new Size(816, 1056), new Size(48, 48)); 
            writer.Write(paginator);
            // Closing after the write flushes the package before the same file is reopened for
            // reading.
            xpsDoc.Close();
            var doc = new XpsDocument(fileName, FileAccess.Read);
            DocViewer.Document = doc.GetFixedDocumentSequence();
            xpsDoc.Close();
        }
    }
}
