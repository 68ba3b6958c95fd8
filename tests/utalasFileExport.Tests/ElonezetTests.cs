/*
 * Drives the preview window through its buttons and cell edits and checks what the grid shows. The
 * checks cover added and deleted rows, the formatting and cutting of typed values, the red marking
 * of bad accounts, the single message for a bad date, and the refusal of an export.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static utalasFileExport.Tests.TesztSegito;

namespace utalasFileExport.Tests
{
    public class ElonezetTests
    {
        const string HibasSzamla = "Hibás bankszámlaszám! Javítsa a pirossal jelölt számlaszámot.";

        [Fact]
        public void UjTetelMaiDatummalKivalasztvaEsTetelTorol()
        {
            FormUtalasListaElonezet formULE = Elonezet(FoAblak(0, 0), Elso, Masodik);
            DataGridView dgv = formULE.dataGridUtalasLista;

            // The new row is added after the two given rows and is selected. Both of its date
            // columns hold today's date in yyyy.MM.dd form.
            formULE.buttonUjTetel.PerformClick();
            Assert.Equal(3, dgv.RowCount);
            Assert.True(dgv.Rows[2].Selected);
            Assert.Equal(DateTime.Today.ToString("yyyy.MM.dd"), dgv[2, 2].Value);
            Assert.Equal(DateTime.Today.ToString("yyyy.MM.dd"), dgv[4, 2].Value);

            // Deleting the first row moves the second row up and leaves the new, empty row last.
            dgv.CurrentCell = dgv[3, 0];
            formULE.buttonTorol.PerformClick();
            Assert.Equal(2, dgv.RowCount);
            Assert.Equal("Második Szolgáltató Zrt.", dgv[0, 0].Value);
            Assert.Equal("", dgv[0, 1].Value);
        }

        [Fact]
        public void CellakFormazasaEsVagasa()
        {
            // The second row is typed raw. The name is cut to 32 characters and the IBAN becomes
            // three groups of eight digits. Both date forms become yyyy.MM.dd, the notice is cut
            // to 96 characters, and 0,5 gets two decimals.
            FormUtalasListaElonezet formULE = Elonezet(FoAblak(0, 0), Elso,
                new[] { new string('N', 40), "HU42 1177 3016 1111 1018 0000 0000", "20261231", new string('K', 100), "2026.1231", "0,5" });
            DataGridView dgv = formULE.dataGridUtalasLista;

            Assert.Equal(new object[] { "Alfa Beszállító Kft", "11773016-11111018-00000000", "2026.12.01", "Számla 2026/1", "2026.12.15", "1\u00A0234,50" },
                new[] { dgv[0, 0].Value, dgv[1, 0].Value, dgv[2, 0].Value, dgv[3, 0].Value, dgv[4, 0].Value, dgv[5, 0].Value });
            Assert.Equal(new string('N', 32), dgv[0, 1].Value);
            Assert.Equal("11773016-11111018-00000000", dgv[1, 1].Value);
            Assert.Equal("2026.12.31", dgv[2, 1].Value);
            Assert.Equal(new string('K', 96), dgv[3, 1].Value);
            Assert.Equal("2026.12.31", dgv[4, 1].Value);
            Assert.Equal("0,50", dgv[5, 1].Value);

            // A 16-digit account is padded with eight zeros but fails the check, so it is shown
            // red with a tooltip. A 10-digit value stays as typed and red. A valid account turns
            // black again with an empty tooltip.
            CellaIr(formULE, 1, 1, "11773016-11111019");
            Assert.Equal("11773016-11111019-00000000", dgv[1, 1].Value);
            Assert.Equal(Color.Red, dgv[1, 1].Style.ForeColor);
            Assert.Equal("Hibás bankszámlaszám!", dgv[1, 1].ToolTipText);
            CellaIr(formULE, 1, 1, "1177301611");
            Assert.Equal("1177301611", dgv[1, 1].Value);
            Assert.Equal(Color.Red, dgv[1, 1].Style.ForeColor);
            CellaIr(formULE, 1, 1, "10400005-12345670");
            Assert.Equal(Color.Black, dgv[1, 1].Style.ForeColor);
            Assert.Equal("", dgv[1, 1].ToolTipText);
        }

        [Fact]
        public void HibasDatumEgyUzenetEsVisszaall()
        {
            FormUtalasListaElonezet formULE = Elonezet(FoAblak(0, 0), Elso, Masodik);
            int uzenetek = 0;
            // Every 200 ms the timer closes each window titled Hiba and counts it.
            // Application.DoEvents below lets the edit's messages run.
            Timer zaro = new Timer { Interval = 200 };
            zaro.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Hiba").ToList())
                {
                    uzenetek++;
                    f.Close();
                }
                // More than one message: hide the list so that its paints open no more.
                formULE.Visible = uzenetek < 2;
            };
            zaro.Start();
            CellaIr(formULE, 0, 4, "2026.13.45");
            Application.DoEvents();
            zaro.Stop();

            Assert.Equal(1, uzenetek);
            // The bad date is answered exactly once, and the cell goes back to its stored
            // 2026.12.15.
            Assert.Equal("2026.12.15", formULE.dataGridUtalasLista[4, 0].Value);
            // A stored date that does not read is shown as it is, not as the date saved above.
            ((DataTable)formULE.dataGridUtalasLista.DataSource).Rows[1][4] = "";
            Assert.Equal("", formULE.dataGridUtalasLista[4, 1].FormattedValue);
        }

        [Fact]
        public void ExportMegtagadasaHibasSzamlaraEsUresListara()
        {
            FormUtalasFileExport fo = FoAblak(0, 0);
            Assert.Equal("Az utalási lista üres.", fo.exportHiba(Elonezet(fo)));

            // The bad account is not in the last row, which is formatted last.
            FormUtalasListaElonezet formULE = Elonezet(fo, Elso, new[] { "Hibás", "11773016-11111019" }, Masodik);
            Assert.Equal(HibasSzamla, fo.exportHiba(formULE));
            // After the bad middle row is corrected, the export is allowed.
            CellaIr(formULE, 1, 1, "10400005-12345670");
            Assert.Null(fo.exportHiba(formULE));

            // A bad payer account from the settings is padded, flagged and shown red. It refuses
            // the export even with a valid row.
            fo = FoAblak(0, 0, "11773016-11111019");
            formULE = Elonezet(fo, Elso);
            Assert.Equal("11773016-11111019-00000000", formULE.textBoxUtaloBSzama.Text);
            Assert.True(formULE.utbsz_hibajelzo);
            Assert.Equal(Color.Red, formULE.textBoxUtaloBSzama.ForeColor);
            Assert.Equal(HibasSzamla, fo.exportHiba(formULE));
        }
    }
}
