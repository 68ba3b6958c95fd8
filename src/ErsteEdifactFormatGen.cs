/*
 * Writes one fixed-width line per row of the preview grid to a code page 1252 file. Each line
 * combines the payer account and name from two text boxes with that row's beneficiary name,
 * account, purpose, due date and amount. Text fields are cut to their width or padded with
 * UtilFunctions.karakterGen, whose loop adds nothing for a zero or negative count, so a value that
 * already fills its field is left as is. The value-date text depends on three radio buttons, read
 * for every row. Each line is written as soon as it is built, and the writer is closed in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace utalasFileExport
{
    class ErsteEdifactFormatGen
    {
        /// <summary>
        /// Replaces tw with a new writer that overwrites destinationFile. Grid cells are read by
        /// index: 0 name, 1 account, 3 purpose, 4 due date, 5 amount.
        /// </summary>
        public void formatGen(TextWriter tw,string destinationFile, FormUtalasListaElonezet formULE, RadioButton radioButtonErteknapNincs, RadioButton radioButtonErteknapEgyeni, RadioButton radioButtonErteknapFizhat, DateTimePicker dateTimePickerErteknap) {
            try
            {
                UtilFunctions utilFunctions = new UtilFunctions();

                tw = new StreamWriter(destinationFile, false, Encoding.GetEncoding(1252));
                String tempText = "";

                DateTime now = DateTime.Now;
                // Current time without milliseconds, taken once before the loop, so every line
                // carries the same 14-digit reference.
                DateTime referenciaszam = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);



                for (int i = 0; i < formULE.dataGridUtalasLista.Rows.Count; i++)
                {
                    tempText = "";

                    #region Ügylet azonosító
                    tempText += "PAYORD"; //0-3. pozíció - Rögzített érték(PAYORD)
                    tempText += "DO"; //7-8.pozíció - Rögzített érték(DO)
                    tempText += referenciaszam.ToString("yyyyMMddHHmmss"); //9-23.pozíció - UGYFÉLREFERENCIA SZÁM(MEGADOTT STRUKTÚRÁBAN kötelező pl: ÉÉÉÉHHNNÓÓPP99999999999)w
                    // Keeps only digits; a 24-digit account ending in eight zeros is cut to 16, so
                    // 11111111-22222222-00000000 becomes 1111111122222222.
                    string numberOnlyAccount = new string((formULE.textBoxUtaloBSzama.Text).Where(char.IsDigit).ToArray());
                    if (numberOnlyAccount.Length == 24 && numberOnlyAccount.Substring(16, 8) == "00000000")
                    {
                        numberOnlyAccount = numberOnlyAccount.Substring(0, 16);
                    }
                    tempText += numberOnlyAccount; //24-39.pozíció - Utaló fiók(kötelező)
                    // Account plus spaces fills 47 characters: 16 digits get 31 spaces, and 24
                    // digits get 23.
                    tempText += (utilFunctions.karakterGen(47 - numberOnlyAccount.Length, " ")); //40-55.pozíció - Rögzített érték(sztring)

                    tempText += "0"; // 37.pozíció - Rögzített érték(0)
                    tempText += formULE.textBoxUtaloNeve.Text.Length > 32 ? formULE.textBoxUtaloNeve.Text.Substring(0, 32) : formULE.textBoxUtaloNeve.Text; //39-70.pozíció - utaló neve(kötelező)
                    // Padding uses the untruncated length, so a name over 32 characters gives a
                    // negative count, no padding, and a field of exactly 32.
                    tempText += (utilFunctions.karakterGen(32 - formULE.textBoxUtaloNeve.Text.Length, " ")); //71-118.pozíció - Rögzített érték(sztring)
                    tempText += utilFunctions.karakterGen(117, " ");

                    // The beneficiary account comes from the cell's display text, reduced to
                    // digits and padded to 47 like the payer account.
                    tempText += new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray());
                    tempText += (utilFunctions.karakterGen(47 - (new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray())).Length, " ")); // 40-55.pozíció - Rögzített érték(sztring)
                    tempText += "0"; // 56.pozíció - Rögzített érték(0)
                    tempText += utilFunctions.karakterGen(64, " "); // ()57-92 Rögzített érték(sztring)

                    //kedvezményezett neve
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length > 32)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Substring(0, 32); //93-124.pozíció - Kedvezményezett neve(kötelező)
                    }
                    else
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString();
                        tempText += (utilFunctions.karakterGen(32 - formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length, " "));
                    }

                    tempText += utilFunctions.karakterGen(229, " "); //125-356.pozíció Rögzített érték(sztring)
                    
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length > 96)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Substring(0, 96); //357 - 452.pozíció - jogcím 
                    }
                    else
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString();
                        tempText += (utilFunctions.karakterGen(96 - formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length, " "));
                    }

                    tempText += utilFunctions.karakterGen(6, " "); //453-458 Rögzített érték(sztring)
                    tempText += utilFunctions.karakterGen(111, " "); //459-569.pozíció - Rögzített érték(sztring)
                    

                    tempText += "HUF";  //570-572.pozíció - Rögzített érték(HUF)

                    tempText += "2"; //578. pozíció - Rögzített érték(2)

                    // Amount in hundredths: 12345.6 formats as 12345.60, its digits give 1234560,
                    // and six leading zeros make 0000001234560 for the 13-character field.
                    if (!((new string((Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00")).Where(char.IsDigit).ToArray())).Length > 13))
                    {
                        tempText += utilFunctions.karakterGen(13 - (new string((Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00")).Where(char.IsDigit).ToArray())).Length, "0");
                        tempText += new string((Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00")).Where(char.IsDigit).ToArray()); //579-591.pozíció - Összeg (nulla kitöltéssel jobbra igazított) 
                    }
                    else
                    {
                        // Over 13 digits, the culture's decimal separator and spaces are removed
                        // and only the first 13 characters are kept, which drops the low-order
                        // digits.
                        tempText += Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00").Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "").Replace(" ", "").Substring(0, 13); //579-591.pozíció - Összeg (nulla kitöltéssel jobbra igazított) 
                    }

                    tempText += utilFunctions.karakterGen(12, " "); //592 - 603.pozíció - Számlaszám(szóközzel jobbra igazítva) 

                    #endregion

                    #region ÉrtéknapDátuma
                    // Each checked option adds its own text, either 9 spaces or an 8-digit date
                    // plus W; with none checked nothing is added and the later fields move left.
                    if (radioButtonErteknapNincs.Checked)
                    {
                        tempText += utilFunctions.karakterGen(9, " "); //613-621.pozíció - (szóközzel kitöltve) 
                    }
                    if (radioButtonErteknapEgyeni.Checked) //0 - kell illeszteni a mezőbe amit user megad - Már  hozza az érré a beállított dátumot!!! Ne belivel csak beolvasással!!!!
                    {
                        tempText = tempText + dateTimePickerErteknap.Value.ToString("yyyyMMdd") + "W"; //613-621.pozíció - (szóközzel kitöltve) 
                    }
                    if (radioButtonErteknapFizhat.Checked)
                    {
                        // Cell 4 is parsed with the current culture; an unparsable value throws,
                        // which ends the export after the lines already written.
                        tempText = tempText + DateTime.Parse(formULE.dataGridUtalasLista.Rows[i].Cells[4].Value.ToString()).ToString("yyyyMMdd") + "W"; //613-621.pozíció - (szóközzel kitöltve) 
                    }

                    #endregion

                    #region Üres részek

                    tempText += utilFunctions.karakterGen(94, " "); //623-712 
                    tempText += "00"; //713-714.pozíció - Rögzített érték(00) 
                    #endregion

                    // With every field at its width, a line is 939 characters before the CRLF.
                    tempText += "\r\n";
                    tw.Write(tempText);
                }
            }
            finally
            {
                // Runs on both success and failure; if the StreamWriter constructor throws, tw is
                // still the caller's writer, and that writer is closed.
                tw?.Close();
            }
        }
    }
}
