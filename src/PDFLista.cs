/*
 * Renders the rows of a grid on a transfer-list form into a PdfSharpCore document, saves it as a
 * PDF under a folder in the working directory, and opens it. The title and period are drawn
 * centred at the top, followed by two lines built from the form's text boxes. Each grid row then
 * becomes one text line, and the column header is drawn before the first row and again whenever
 * the layout helper reports newPagePre. Errors from saving or opening are shown in a message box,
 * with a friendlier text for one recognised message prefix.
 */
using System;
using System.Windows.Forms;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace utalasFileExport
{
    class PDFLista
    {

        /// <summary>
        /// Reads dataGridUtalasLista and three text boxes straight from formULE, so the form must
        /// already be filled; fejlecText serves as both the page title and the file name prefix.
        /// </summary>
        public void ListaGen(FormUtalasListaElonezet formULE, DateTimePicker dateTimePickerPeriodFrom, DateTimePicker dateTimePickerPeriodTo, String fejlecText)
        {
            PdfDocument document = new PdfDocument();
            XFont fejlecFont = new XFont("Arial", 13, XFontStyle.Bold);
            XFont fejlecSmallFont = new XFont("Arial", 9, XFontStyle.Bold);
            XFont txtFont = new XFont("Arial", 9, XFontStyle.Regular);

            // Every vertical position below comes from this helper's GetLinePosition calls, so
            // items are drawn strictly in the order they should appear on the page.
            LayoutHelper helper = new LayoutHelper(document, XUnit.FromCentimeter(2.5), XUnit.FromCentimeter(19.5), 0, txtFont);

            DataGridViewRowCollection dgvr=formULE.dataGridUtalasLista.Rows;

            
            // Horizontal position is half the page width with TopCenter alignment, so the title is
            // centred regardless of its length.
            XUnit i = helper.GetLinePosition(18, 13, true);
            helper.Gfx.DrawString(fejlecText, fejlecFont, XBrushes.Black, helper.Page.Width / 2, i, XStringFormats.TopCenter);
            i = helper.GetLinePosition(39, 9, true);
            helper.Gfx.DrawString(dateTimePickerPeriodFrom.Value.ToString("yyyy.MM.dd") + " - " + dateTimePickerPeriodTo.Value.ToString("yyyy.MM.dd"), fejlecSmallFont, XBrushes.Black, helper.Page.Width / 2, i, XStringFormats.TopCenter);
            
            i = helper.GetLinePosition(19, 9, true);
            helper.Gfx.DrawString("Utaló neve:", txtFont, XBrushes.Black, XUnit.FromMillimeter(20), i, XStringFormats.TopLeft);
            helper.Gfx.DrawString(formULE.textBoxUtaloNeve.Text, txtFont, XBrushes.Black, XUnit.FromMillimeter(50), i, XStringFormats.TopLeft);
            helper.Gfx.DrawString("Értéknap:  " + formULE.textBoxErteknap.Text, txtFont, XBrushes.Black, XUnit.FromMillimeter(275), i, XStringFormats.TopRight);
            i = helper.GetLinePosition(19, 9, true);
            helper.Gfx.DrawString("Utaló számlaszáma:", txtFont, XBrushes.Black, XUnit.FromMillimeter(20), i, XStringFormats.TopLeft);
            helper.Gfx.DrawString(formULE.textBoxUtaloBSzama.Text, txtFont, XBrushes.Black, XUnit.FromMillimeter(50), i, XStringFormats.TopLeft);


            for (int dgvr_i = 0; dgvr_i < dgvr.Count; dgvr_i++)
            {
                // The header block draws the column titles and then a rule from 20 mm to 276 mm;
                // it runs for row zero and whenever the helper flags a new page, so each page
                // starts with the titles.
                if (dgvr_i == 0 || (helper.newPagePre == true)) {
                    i = helper.GetLinePosition(17, 9, false);
                    helper.Gfx.DrawString("Jogosult számlaszáma", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(20), i, XStringFormats.TopLeft);
                    helper.Gfx.DrawString("Összeg", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(100), i, XStringFormats.TopRight);
                    helper.Gfx.DrawString("Deviza", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(107), i, XStringFormats.TopCenter);
                    helper.Gfx.DrawString("Közlemény", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(115), i, XStringFormats.TopLeft);
                    helper.Gfx.DrawString("Jogosult neve", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(173), i, XStringFormats.TopLeft);
                    helper.Gfx.DrawString("Fizetési határidő", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(225), i, XStringFormats.TopLeft);
                    helper.Gfx.DrawString("Bizonylatkód", fejlecSmallFont, XBrushes.Black, XUnit.FromMillimeter(256), i, XStringFormats.TopLeft);
                    i = helper.GetLinePosition(14, 9, false);
                    helper.Gfx.DrawLine(XPens.Black, XUnit.FromMillimeter(20), i, XUnit.FromMillimeter(276), i);
                }
                i = helper.GetLinePosition(14, 9, false);

                // Grid cells 1, 5, 3, 0, 4 and 7 feed the PDF columns in the order of the header
                // titles, so the grid's own column order does not carry over.
                helper.Gfx.DrawString(dgvr[dgvr_i].Cells[1].FormattedValue.ToString(), txtFont, XBrushes.Black, XUnit.FromMillimeter(20), i, XStringFormats.TopLeft);
                helper.Gfx.DrawString(dgvr[dgvr_i].Cells[5].FormattedValue.ToString(), txtFont, XBrushes.Black, XUnit.FromMillimeter(100), i, XStringFormats.TopRight);
                // The currency column always prints the literal HUF, whatever the row contains.
                helper.Gfx.DrawString("HUF", txtFont, XBrushes.Black, XUnit.FromMillimeter(107), i, XStringFormats.TopCenter);
                String cellaSzoveg = dgvr[dgvr_i].Cells[3].FormattedValue.ToString();
                // Longer text is cut without a marker, so a 45-character text keeps only its first
                // 30 characters.
                if (cellaSzoveg.Length > 30)
                {
                    cellaSzoveg = cellaSzoveg.Substring(0, 30);
                }
                helper.Gfx.DrawString(cellaSzoveg, txtFont, XBrushes.Black, XUnit.FromMillimeter(115), i, XStringFormats.TopLeft);
                cellaSzoveg = dgvr[dgvr_i].Cells[0].FormattedValue.ToString();
                // Text over 30 characters becomes 26 characters plus "...", so a 35-character
                // value prints as 29 characters, while exactly 30 prints unchanged.
                if (cellaSzoveg.Length > 30)
                {
                    cellaSzoveg = cellaSzoveg.Substring(0, 26)+ "...";
                }
                helper.Gfx.DrawString(cellaSzoveg, txtFont, XBrushes.Black, XUnit.FromMillimeter(173), i, XStringFormats.TopLeft);
                helper.Gfx.DrawString(dgvr[dgvr_i].Cells[4].FormattedValue.ToString(), txtFont, XBrushes.Black, XUnit.FromMillimeter(230), i, XStringFormats.TopLeft);
                helper.Gfx.DrawString(dgvr[dgvr_i].Cells[7].FormattedValue.ToString(), txtFont, XBrushes.Black, XUnit.FromMillimeter(260), i, XStringFormats.TopLeft);
                
            }

            String exportFileName=null;
            try
            {
                // The relative path puts the folder under the current working directory; if
                // creation fails, the exception is shown and execution still goes on to the save
                // attempt.
                System.IO.Directory.CreateDirectory("Utalás Fájl Export pdfs");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Figyelmeztetés", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            
            // Name is folder, fejlecText, a space and the start date in yyyy.MM.dd form plus .pdf;
            // fejlecText is used unfiltered, and the same title and start date overwrite the
            // earlier file.
            exportFileName = "Utalás Fájl Export pdfs\\" + fejlecText + " " + dateTimePickerPeriodFrom.Value.ToString("yyyy.MM.dd")+".pdf";
            try
            {          
                document.Save(exportFileName);
                // Runs only if Save did not throw, handing the saved file's path to Process.Start.
                System.Diagnostics.Process.Start(exportFileName);
            }
            catch (Exception e)
            {
                String hibauzenet;
                // Only the first 40 characters are compared, and the first case label is exactly
                // 40 characters long, so it can match the start of a longer message; shorter
                // messages are compared whole.
                switch (e.Message.Length >= 40 ? e.Message.Substring(0, 40) : e.Message)
                {
                    case "A folyamat nem éri el a következő fájlt,":
                        hibauzenet = "A lista már meg van nyitva a PDF megjelenítőben. Zárja be, és kérje le újra.";
                        break;
                    case "y":
                        hibauzenet = "";
                        break;                    
                    default:
                        hibauzenet = e.Message;
                        break;
                }
                // The full original message is always appended, so in the default case the same
                // text appears twice.
                MessageBox.Show(hibauzenet+"\r\n\nRészletes leírás:\r\n" + e.Message, "Figyelmeztetés", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
