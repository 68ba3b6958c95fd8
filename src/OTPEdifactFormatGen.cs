/*
 * Writes one fixed-width PAYORD line per row of the preview form's transfer grid into
 * destinationFile, through a new code page 1252 StreamWriter that replaces the tw argument and is
 * closed in finally. Every line carries the same reference stamp taken from the clock before the
 * loop, then the payer's account and name, the beneficiary's account, name and cell 3 text, a
 * two-decimal amount and a value date chosen by the radio buttons, with karakterGen padding blocks
 * between them.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace utalasFileExport
{
    class OTPEdifactFormatGen
    {
        public void formatGen(TextWriter tw, String destinationFile, FormUtalasListaElonezet formULE, RadioButton radioButtonErteknapNincs,
            RadioButton radioButtonErteknapEgyeni, RadioButton radioButtonErteknapFizhat, DateTimePicker dateTimePickerErteknap)
        {

            UtilFunctions util = new UtilFunctions();
            tw = new StreamWriter(destinationFile, false, Encoding.GetEncoding(1252));
            try
            {

                String osszeiro = "";
                DateTime now = DateTime.Now;
                // Taken once before the loop, so every line of one file gets the same
                // yyyyMMddHHmmss stamp after "DO".
                DateTime referenciaszam = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

                //sorok ciklusa
                for (int i = 0; i < formULE.dataGridUtalasLista.Rows.Count; i++)
                {

                    osszeiro = "";
                    //utaló rekord azonosítója, PAYORD-nak kell lennie
                    osszeiro += "PAYORD";

                    //levonó azonosító jel
                    osszeiro += "DO";
                    osszeiro += referenciaszam.ToString("yyyyMMddHHmmss");

                    string bszam = new string(formULE.textBoxUtaloBSzama.Text.Where(Char.IsDigit).ToArray());

                    // A 24-digit account whose last 8 digits are zeros is shortened to its first
                    // 16, e.g. "123456781234567800000000" becomes "1234567812345678".
                    if (bszam.Length == 24 && bszam.Substring(16, 8) == "00000000")
                    {
                        bszam = bszam.Substring(0, 16);
                    }

                    //levonó számlaszáma
                    osszeiro += bszam;
                    // The account and its padding share 47 positions: 16 digits get a pad count of
                    // 31, 24 digits get 23.
                    osszeiro += (util.karakterGen(47 - bszam.Length, " "));
                    //Utaló számlatulajdonosa
                    osszeiro += "0";
                    osszeiro += (formULE.textBoxUtaloNeve.Text.Length > 32 ? formULE.textBoxUtaloNeve.Text.Substring(0, 32) : formULE.textBoxUtaloNeve.Text);
                    // A payer name longer than 32 characters is cut; its pad count is then negative
                    // and adds nothing.
                    osszeiro += (util.karakterGen(32 - formULE.textBoxUtaloNeve.Text.Length, " "));


                    osszeiro += (util.karakterGen(117, " "));
                    //készpénzfizetési fiók vagy pénzforgalmi számlaszám (kedv.fiz.aj.)
                    osszeiro += new string(formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString().Where(Char.IsDigit).ToArray());
                    // Same 47-position layout for the beneficiary account, taken from the digits
                    // of cell 1's displayed text.
                    osszeiro += (util.karakterGen(47 - new string(formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString().Where(Char.IsDigit).ToArray()).Length, " "));
                    osszeiro += "0";

                    osszeiro += (util.karakterGen(64, " "));

                    //kedvezményezett nevének megadása
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length > 32)
                    {
                        // Beneficiary names over 32 characters are cut; shorter ones get 32 minus
                        // their length as pad count.
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Substring(0, 32));
                    }
                    else
                    {
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString());
                        osszeiro += (util.karakterGen(32 - formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length, " "));
                    }

                    osszeiro += (util.karakterGen(229, " "));

                    //kedvezményezett címének megadása
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length > 96)
                    {
                        // Cell 3 here fills a 96-position block: longer text is cut, shorter text
                        // is followed by 96 minus its length.
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Substring(0, 96));
                    }
                    else
                    {
                        osszeiro += (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString());
                        osszeiro += (util.karakterGen(96 - formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length, " "));
                    }


                    osszeiro += (util.karakterGen(6, " "));
                    osszeiro += (util.karakterGen(111, " "));



                    //utaló összege pénzneme
                    osszeiro += "HUF";
                    //utaló összegének számformátuma
                    osszeiro += "2";

                    //utalás összege 
                    if (!(new string(Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00").Where(Char.IsDigit).ToArray()).Length > 13))
                    {
                        // Written with two decimals, every digit kept and left-padded with zeros to
                        // 13, so "1 234,5" becomes "0000000123450", which fits the implied-decimals
                        // flag "2" written before it.
                        osszeiro += (util.karakterGen(13 - new string(Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00").Where(Char.IsDigit).ToArray()).Length, "0"));
                        osszeiro += new string(Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00").Where(Char.IsDigit).ToArray());
                    }
                    else
                    {
                        // From 100 000 000 000 upward the two-decimal text has 14 or more digits;
                        // then its first 13 characters, with the current culture's decimal
                        // separator and spaces removed, are written and the last digits are lost.
                        osszeiro += (Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00").Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "").Replace(" ", "").Substring(0, 13));
                    }
                    osszeiro += (util.karakterGen(12, " "));

                    //banki értéknap
                    if (radioButtonErteknapNincs.Checked)//nincs banki értéknap
                    {
                        // Each option writes 9 characters: 9 spaces, or a yyyyMMdd date followed
                        // by W, so the fields after it keep their positions.
                        osszeiro += (util.karakterGen(9, " "));
                    }

                    if (radioButtonErteknapEgyeni.Checked)//egyéni megadása
                    {
                        osszeiro += dateTimePickerErteknap.Value.ToString("yyyyMMdd") + "W";
                    }
                    if (radioButtonErteknapFizhat.Checked)//Kedvezményezett fizetési határideje
                    {
                        // DateTime.Parse reads cell 4 under the current culture; unparsable text
                        // throws and the finally block closes the file with the earlier lines.
                        osszeiro += DateTime.Parse(formULE.dataGridUtalasLista.Rows[i].Cells[4].Value.ToString()).ToString("yyyyMMdd") + "W";
                    }

                    osszeiro += (util.karakterGen(94, " "));

                    // With every field within its width, the line is 939 characters before the
                    // CRLF.
                    osszeiro += "00";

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
