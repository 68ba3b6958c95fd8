/*
 * Builds one fixed-width text line per row of the preview form's transfer grid and writes the
 * lines to destinationFile. The tw argument is replaced by a new StreamWriter over that path,
 * which is closed in finally even if a row throws. Each line is assembled in osszeiro in a fixed
 * field order: the payer's account and name from the form's text boxes, the beneficiary's data
 * from grid cells 0, 1, 3 and 5, and a value date chosen by the three radio buttons.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace utalasFileExport
{
    class BBFormatGen
    {
        public void formatGen(TextWriter tw, String destinationFile, FormUtalasListaElonezet formULE, RadioButton radioButtonErteknapNincs,
            RadioButton radioButtonErteknapEgyeni, RadioButton radioButtonErteknapFizhat, DateTimePicker dateTimePickerErteknap)
        {

            UtilFunctions util = new UtilFunctions();
            // Replaces an existing file, and encodes in code page 1252, so characters outside
            // that page are replaced on write.
            tw = new StreamWriter(destinationFile, false, Encoding.GetEncoding(1252));
            try
            {

                String osszeiro = "";

                //sorok ciklusa
                for (int i = 0; i < formULE.dataGridUtalasLista.Rows.Count; i++)
                {

                    // Cleared per row. Cells 0, 3 and 5 need non-null Values, since ToString is
                    // called on them directly.
                    osszeiro = "";

                    //levonó azonosító jel
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length > 20)
                    {
                        // Values over 20 characters keep their first 20; shorter ones are followed
                        // by karakterGen with 20 minus their length, so a 12-character value gets
                        // 8.
                        osszeiro += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Substring(0, 20);
                    }
                    else
                    {
                        osszeiro += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString();
                        osszeiro += (util.karakterGen(20 - formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length, " "));
                    }
                    //utaló rekord azonosítója, 410-nek kell lennie
                    osszeiro += "410";
                    //levonó számlaszáma
                    string bszam = new string(formULE.textBoxUtaloBSzama.Text.Where(Char.IsDigit).ToArray());
                    // Only the digits of the payer's account are kept: "12345678-12345678" gives
                    // 16 digits and a pad count of 24 - 16 = 8.
                    osszeiro += bszam;
                    osszeiro += (util.karakterGen(24 - bszam.Length, " "));
                    //Utaló számlatulajdonosa
                    osszeiro += (formULE.textBoxUtaloNeve.Text.Length > 32 ? formULE.textBoxUtaloNeve.Text.Substring(0, 32) : formULE.textBoxUtaloNeve.Text);
                    // A payer name of more than 32 characters is cut; its pad count is then
                    // negative and adds nothing.
                    osszeiro += (util.karakterGen(32 - formULE.textBoxUtaloNeve.Text.Length, " "));
                    osszeiro += (util.karakterGen(4, " "));

                    //készpénzfizetési fiók vagy pénzforgalmi számlaszám (kedv.fiz.aj.)
                    osszeiro += new string(formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString().Where(Char.IsDigit).ToArray());
                    // The beneficiary account is the digits of cell 1's displayed text; its pad
                    // count is 24 minus that digit count.
                    osszeiro += (util.karakterGen(24 - new string(formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString().Where(Char.IsDigit).ToArray()).Length, " "));

                    //kedvezményezett nevének megadása
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length > 32)
                    {
                        // Beneficiary names over 32 characters are cut to 32; shorter ones get 32
                        // minus their length as pad count.
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Substring(0, 32));
                    }
                    else
                    {
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString());
                        osszeiro += (util.karakterGen(32 - formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length, " "));
                    }

                    //banki értéknap
                    if (radioButtonErteknapNincs.Checked)//nincs banki értéknap
                    {
                        // Each of the three options writes 8 characters: 8 spaces, or a yyyyMMdd
                        // date.
                        osszeiro += (util.karakterGen(8, " "));
                    }

                    if (radioButtonErteknapEgyeni.Checked)//egyéni megadása
                    {
                        osszeiro += dateTimePickerErteknap.Value.ToString("yyyyMMdd");
                    }
                    if (radioButtonErteknapFizhat.Checked)//Kedvezményezett fizetési határideje
                    {
                        // DateTime.Parse reads cell 4 under the current culture; unparsable text
                        // throws, and finally closes the file with the earlier lines.
                        osszeiro += DateTime.Parse(formULE.dataGridUtalasLista.Rows[i].Cells[4].Value.ToString()).ToString("yyyyMMdd");
                    }

                    //utalás összege
                    string osszeg100Nelkul = formULE.dataGridUtalasLista.Rows[i].Cells[5].Value.ToString();
                    // Only the text before the first comma is kept, so "12 345,67" becomes "12
                    // 345".
                    osszeg100Nelkul = osszeg100Nelkul.Split(',')[0];

                    if (!(new string(osszeg100Nelkul.Where(Char.IsDigit).ToArray()).Length > 15))
                    {
                        // Up to 15 digits are right-aligned: "12 345" gives digits "12345", a pad
                        // count of 15 - 5 = 10, then the digits.
                        osszeiro += (util.karakterGen(15 - new string(osszeg100Nelkul.Where(Char.IsDigit).ToArray()).Length, " "));
                        osszeiro += new string(osszeg100Nelkul.Where(Char.IsDigit).ToArray());
                    }
                    else
                    {
                        // Over 15 digits, the first 15 characters of the whole cell text with
                        // spaces removed are written, taken before the comma split above.
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[5].Value.ToString().Replace(" ", "").Substring(0, 15));
                    }


                    //utalás pénzneme
                    osszeiro += "HUF";

                    //kedvezményezett bank neve
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length > 32)
                    {
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Substring(0, 32));
                    }
                    else
                    {
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString());
                        osszeiro += (util.karakterGen(32 - formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length, " "));
                    }

                    // With every field within its width, the counts
                    // 20+3+24+32+4+24+32+8+15+3+32+94 give 291 characters before the CRLF.
                    osszeiro += (util.karakterGen(94, " "));

                    osszeiro += "\r\n";

                    //sor kiírása
                    tw.Write(osszeiro);
                }//elemek ciklus vége
            }
            finally
            {
                //fájl lezárása
                tw.Close();
            }
        }
    }
}
