using PdfSharpCore;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace utalasFileExport
{
    /// <summary>
    /// Keeps the vertical position of the PDF list and opens new A4 landscape pages. A line that
    /// may break (ujOldalNelkul == false) and leaves no room for one more line of its size sets
    /// newPagePre, and the next such line opens a new page, so the caller can draw the column
    /// header first on every page.
    /// </summary>
    class LayoutHelper
    {
        private PdfDocument document;
        private XUnit felsoPozicio;
        private XUnit alsoPozicio;
        private XUnit aktualisPozicio;

        public PdfPage Page;
        public XGraphics Gfx;
        public bool newPagePre = false;

        // The page number and the font of the caller are not needed for the layout.
        public LayoutHelper(PdfDocument document, XUnit felsoPozicio, XUnit alsoPozicio, int oldalszam, XFont font)
        {
            this.document = document;
            this.felsoPozicio = felsoPozicio;
            this.alsoPozicio = alsoPozicio;
        }

        /// <summary>
        /// Moves the position down by lepes points and returns it. With ujOldalNelkul == false a
        /// new page is opened first when newPagePre is set or the line of magassag points would
        /// pass the bottom.
        /// </summary>
        public XUnit GetLinePosition(double lepes, double magassag, bool ujOldalNelkul)
        {
            if (Page == null || (!ujOldalNelkul && (newPagePre || aktualisPozicio + lepes + magassag > alsoPozicio)))
            {
                Page = document.AddPage();
                Page.Size = PageSize.A4;
                Page.Orientation = PageOrientation.Landscape;
                Gfx = XGraphics.FromPdfPage(Page);
                aktualisPozicio = felsoPozicio;
            }
            aktualisPozicio += lepes;
            newPagePre = !ujOldalNelkul && aktualisPozicio + lepes + magassag > alsoPozicio;
            return aktualisPozicio;
        }
    }
}
