using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BelteDex.Controls
{
    /// <summary>
    /// Lays another paginator's pages out on pages of pageSize with a margin on every side: the
    /// wrapped paginator gets the page size less the margins, and each of its pages is shifted
    /// by the margin.
    /// </summary>
    public class DocumentPaginatorWrapper : DocumentPaginator
    {
        private readonly DocumentPaginator m_Paginator;
        private readonly Size m_Margin;
        private Size m_PageSize;

        public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin)
        {
            m_Paginator = paginator;
            m_Margin = margin;
            PageSize = pageSize;
        }

        private Rect Move(Rect rect)
        {
            if (rect.IsEmpty) return rect;
            return new Rect(rect.Left + m_Margin.Width, rect.Top + m_Margin.Height, rect.Width, rect.Height);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            DocumentPage page = m_Paginator.GetPage(pageNumber);
            ContainerVisual newPage = new ContainerVisual();
            newPage.Children.Add(page.Visual);
            newPage.Transform = new TranslateTransform(m_Margin.Width, m_Margin.Height);
            return new DocumentPage(newPage, m_PageSize, Move(page.BleedBox), Move(page.ContentBox));
        }

        public override bool IsPageCountValid => m_Paginator.IsPageCountValid;

        public override int PageCount => m_Paginator.PageCount;

        public override Size PageSize
        {
            get { return m_PageSize; }
            set
            {
                m_PageSize = value;
                m_Paginator.PageSize = new Size(value.Width - m_Margin.Width * 2, value.Height - m_Margin.Height * 2);
            }
        }

        public override IDocumentPaginatorSource Source => m_Paginator.Source;
    }
}
