/*
 * Prints a 42-row transfer list to PDF and checks its pages through the pdftotext tool's text
 * output. A main form is set up with format 0 and the chosen value date. Its preview gets two
 * typed rows and 40 new blank items. The list button then writes the PDF, and its text is split
 * into pages by form feeds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static utalasFileExport.Tests.TesztSegito;

namespace utalasFileExport.Tests
{
    public class PDFListaTests
    {
        [Fact]
        public void ListaOldalankentFejleccel()
        {
            string mappa = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(mappa);
            // The PDF is then looked for in a subfolder of this folder, so the list is written
            // relative to the current directory.
            Directory.SetCurrentDirectory(mappa);
            FormUtalasFileExport fo = FoAblak(0, 1);
            fo.dateTimePickerPeriodFrom.Value = new DateTime(2026, 12, 1);
            fo.dateTimePickerPeriodTo.Value = new DateTime(2026, 12, 31);
            FormUtalasListaElonezet formULE = Elonezet(fo, Elso, Masodik);
            // The 40 blank items plus the two typed rows give 42 rows, enough to run past the
            // first page.
            for (int i = 0; i < 40; i++)
            {
                formULE.buttonUjTetel.PerformClick();
            }

            // With no PDF viewer here, PDFLista shows the failed open in a MessageBox: close it.
            Timer zaro = new Timer { Interval = 200 };
            // Tick fires inside the blocking MessageBox's modal loop, which is what lets
            // PerformClick return.
            zaro.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != formULE).ToList().ForEach(f => f.Close());
            zaro.Start();
            formULE.buttonLista.PerformClick();
            zaro.Stop();

            // The file name carries the period's start date, 2026.12.01.
            string pdf = Path.Combine(mappa, "Utalás Fájl Export pdfs", "Utalási lista 2026.12.01.pdf");
            // pdftotext must be on PATH; "-layout" keeps columns on their lines and "-" sends the
            // text to standard output.
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
            string szoveg = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            // Empty pieces, such as the one after the last form feed, are dropped.
            string[] oldalak = szoveg.Split('\f').Where(o => o.Trim() != "").ToArray();

            Assert.Equal(2, oldalak.Length);
            // "1234,5" is expected as "1 234,50", and "1177301611111018" as
            // 11773016-11111018-00000000.
            Assert.Matches(@"^\s*Utalási lista\s+2026\.12\.01 - 2026\.12\.31\s+Utaló neve:\s+Teszt Kft\s+Értéknap:\s+2026\.12\.24\s+Utaló számlaszáma:\s+11773016-11111018-00000000\s+Jogosult számlaszáma\s+Összeg\s+Deviza\s+Közlemény\s+Jogosult neve\s+Fizetési határidő\s+Bizonylatkód\s+11773016-11111018-00000000\s+1 234,50\s+HUF\s+Számla 2026/1\s+Alfa Beszállító Kft\s+2026\.12\.15\s+B-001\s+10400005-12345670-00000000\s+99,00\s+HUF\s+Közlemény\s+Második Szolgáltató Zrt\.\s+2026\.12\.20\s+B-002\s", oldalak[0]);
            // The column header repeats on the second page.
            Assert.StartsWith("Jogosult számlaszáma", oldalak[1].TrimStart());
            // One HUF per row: 2 typed plus 40 blank rows is 42.
            Assert.Equal(42, Regex.Matches(szoveg, "HUF").Count);
        }
    }
}
