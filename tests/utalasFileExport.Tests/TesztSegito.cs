using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

// The forms are created and driven one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace utalasFileExport.Tests
{
    /// <summary>
    /// Builds the main form and its shown preview and types the rows in cell by cell, as a user
    /// does after Új tétel.
    /// </summary>
    static class TesztSegito
    {
        // 0 payee name, 1 payee account, 2 date, 3 remittance text, 4 due date, 5 amount,
        // 6 currency (kept), 7 document code, 8 payee IBAN
        public static readonly string[] Elso = { "Alfa Beszállító Kft", "1177301611111018", "2026-12-01", "Számla 2026/1", "20261215", "1234,5", null, "B-001", "" };
        public static readonly string[] Masodik = { "Második Szolgáltató Zrt.", "10400005-12345670", "2026.12.02", "Közlemény", "2026.12.20", "99", null, "B-002", "" };

        /// <summary>
        /// erteknap: 0 none, 1 the chosen date 2026.12.24, 2 each payee's due date.
        /// </summary>
        public static FormUtalasFileExport FoAblak(int formatum, int erteknap, string utaloBankszamlaszam = "11773016-11111018", string utaloNeve = "Teszt Kft")
        {
            FormUtalasFileExport fo = new FormUtalasFileExport(utaloNeve, utaloBankszamlaszam, "A12345678", "");
            fo.comboBoxFormatum.SelectedIndex = formatum;
            new[] { fo.radioButtonErteknapNincs, fo.radioButtonErteknapEgyeni, fo.radioButtonErteknapFizhat }[erteknap].Checked = true;
            fo.dateTimePickerErteknap.Value = new DateTime(2026, 12, 24);
            fo.textBoxUtalJogcim.Text = "KOZ";
            return fo;
        }

        public static FormUtalasListaElonezet Elonezet(FormUtalasFileExport fo, params string[][] sorok)
        {
            FormUtalasListaElonezet formULE = fo.elonezetFeltolt();
            formULE.Show();
            foreach (string[] sor in sorok)
            {
                formULE.buttonUjTetel.PerformClick();
                for (int oszlop = 0; oszlop < sor.Length; oszlop++)
                {
                    if (sor[oszlop] != null)
                    {
                        CellaIr(formULE, formULE.dataGridUtalasLista.RowCount - 1, oszlop, sor[oszlop]);
                    }
                }
            }
            return formULE;
        }

        public static void CellaIr(FormUtalasListaElonezet formULE, int sor, int oszlop, string szoveg)
        {
            DataGridView dgv = formULE.dataGridUtalasLista;
            dgv.CurrentCell = dgv[oszlop, sor];
            dgv.BeginEdit(false);
            dgv.EditingControl.Text = szoveg;
            dgv.EndEdit();
        }

        /// <summary>
        /// Exports through the main form twice into the same file, the second export replacing
        /// the first, and returns its records.
        /// </summary>
        public static string[] Export(FormUtalasFileExport fo, FormUtalasListaElonezet formULE, int kodlap)
        {
            string fajl = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            fo.exportKeszit(formULE, fajl);
            fo.exportKeszit(formULE, fajl);
            string szoveg = File.ReadAllText(fajl, Encoding.GetEncoding(kodlap));
            File.Delete(fajl);
            return szoveg.Split(new[] { "\r\n" }, StringSplitOptions.None);
        }
    }
}
