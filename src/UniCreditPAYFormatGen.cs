/*
 * Builds a code page 852 file of 256-character lines: a header with the payer account and creation
 * date, one item line per grid row, and a footer. The footer holds the row count, a sum of the
 * beneficiary account numbers and the sum of all amounts. Both sums are accumulated while the
 * items are built, so the footer depends on the loop having seen every row. All lines are
 * collected in one string and written by a single call at the end, so once the file is opened, an
 * exception in any row leaves it empty.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace utalasFileExport
{
    class UniCreditPAYFormatGen
    {
        /// <summary>
        /// Grid cells are read by index: 0 name, 1 account, 3 purpose, 4 due date, 5 amount. tw is
        /// replaced by a writer that overwrites destinationFile.
        /// </summary>
        public void formatGen(TextWriter tw, string destinationFile, FormUtalasListaElonezet formULE, RadioButton radioButtonErteknapNincs, RadioButton radioButtonErteknapEgyeni, RadioButton radioButtonErteknapFizhat, DateTimePicker dateTimePickerErteknap)
        {
            try
            {
                UtilFunctions utilFunctions = new UtilFunctions();

                tw = new StreamWriter(destinationFile, false, Encoding.GetEncoding(852));
                String tempText = "";

                #region Fejléc tipús rekord
                tempText = "";

                tempText += "23"; //0-1. pozíció
                // All digits are kept, with no removal of trailing zero groups, so a 24-digit
                // account fills its field with no padding.
                string numberOnlyAccount = new string((formULE.textBoxUtaloBSzama.Text).Where(char.IsDigit).ToArray());
                tempText += numberOnlyAccount; //2-25.pozíció - Utaló számlaszám
                tempText += (utilFunctions.karakterGen(24 - numberOnlyAccount.Length, " ")); //2-25.pozíció - (szóközzel kitöltve)
                tempText += "HUF"; // 26-28.pozíció
                tempText += "1"; //29. pozíció
                tempText += "0"; //30. pozíció
                tempText += DateTime.Now.ToString("yyyyMMdd"); //31-38. pozíció - Fájl létrehozási dátuma
                // The 2+24+3+1+1+8 characters so far, plus these 217 spaces, make the
                // 256-character header.
                tempText += utilFunctions.karakterGen(217,  " "); //39-255. pozíció - *
                tempText += "\r\n";
                #endregion

                #region Végösszeg
                // Running totals for the footer: the amounts, and the beneficiary accounts read as
                // 24-digit numbers.
                decimal fajlOsszeg = 0;
                decimal szamlaszamokOsszege = 0;
                #endregion

                for (int i = 0; i < formULE.dataGridUtalasLista.Rows.Count; i++)
                {
                    
                    #region Tétel tipús rekord
                    tempText += "43"; //0-1.pozíció
                    // Sequence number zero-padded to six digits, so row 0 becomes 000001; past
                    // 999999 the count goes negative and the number simply grows.
                    tempText += utilFunctions.karakterGen(6-((i + 1).ToString().Length),"0"); //2-7.pozíció - Tételazonosító (nullákkal balról jobbra kitöltve, legyen 000001-től kezdődően)
                    tempText +=(i+1).ToString();
                    // Account digits are right-padded with zeros to 24 before summing, so
                    // 1111111122222222 becomes 111111112222222200000000; an empty cell gives 24
                    // zeros and adds 0.
                    string szamlaszamNullakkal = new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray());
                    szamlaszamNullakkal += utilFunctions.karakterGen(24 - (new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray())).Length, "0"); //Számlaszám (nullákkal jobbra kitöltve)
                    szamlaszamokOsszege += decimal.Parse(szamlaszamNullakkal);
                    // The record itself pads the same digits with spaces rather than zeros.
                    tempText += new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray()) + utilFunctions.karakterGen(24 - (new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray())).Length, " "); //8-31.pozíció - Számlaszám (szóközzel kitöltve)
                    //Kedvezményezett neve

                    if (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length > 32)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Substring(0, 32); //32-63.pozíció - Kedvezményezett neve 
                    }
                    else
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString();
                        tempText += utilFunctions.karakterGen(32 - formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length, " "); //32-63.pozíció - Kedvezményezett neve 
                    }

                    tempText += utilFunctions.karakterGen(6, " "); //64-69.pozíció - * (szóközzel kitöltve) 
                    //Jogcím
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length > 32)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Substring(0, 32); //70-101.pozíció - Utalás jogcíme
                    }
                    else
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString();
                        tempText += utilFunctions.karakterGen(32 - formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length, " "); //70-101.pozíció - Utalás jogcíme
                    }

                    tempText += utilFunctions.karakterGen(64, " "); //102-165.pozíció - (szóközzel kitöltve) 
                    #endregion
                    

                    // The amount is added to the file total before formatting, so the footer sum
                    // keeps full precision; the value is also echoed to the console.
                    fajlOsszeg += Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value);
                    Console.WriteLine(Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString());
                    // Two-decimal text with the culture's decimal separator removed: 1234.5 gives
                    // 123450, padded to 000000000123450.
                    string osszegSzoveg =
                        Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value).ToString("0.00")
                        .Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "");
                    if (!(osszegSzoveg.Length > 15))
                    {
                        tempText += utilFunctions.karakterGen(15-osszegSzoveg.Length, "0"); //166-180.pozíció - Összeg (nullákkal balról kitöltve) 
                        tempText += osszegSzoveg;
                    }else
                    {
                        // Over 15 characters, only the leading 15 are kept, which drops the
                        // low-order digits.
                        tempText += osszegSzoveg.Substring(0, 15); //166-180.pozíció - Összeg 
                    }

                    tempText += "HUF"; //181-183.pozíció - *

                    #region ÉrtéknapDátuma
                    // Each checked option adds 8 characters, either spaces or a yyyyMMdd date with
                    // no suffix; with none checked the field is missing and the line is 8
                    // characters short.
                    if (radioButtonErteknapNincs.Checked)
                    {
                        tempText += utilFunctions.karakterGen(8, " "); //184-191.pozíció - *(szóközzel kitöltve) 
                    }
                    if (radioButtonErteknapEgyeni.Checked) //0 - kell illeszteni a mezőbe amit user megad - Már  hozza az érré a beállított dátumot!!! Ne belivel csak beolvasással!!!!
                    {
                        tempText = tempText + dateTimePickerErteknap.Value.ToString("yyyyMMdd");
                    }
                    if (radioButtonErteknapFizhat.Checked)
                    {
                        // The due date is parsed from cell 4 with the current culture; an
                        // unparsable value throws and nothing is written.
                        tempText = tempText + DateTime.Parse(formULE.dataGridUtalasLista.Rows[i].Cells[4].Value.ToString()).ToString("yyyyMMdd");
                    }
                    #endregion
                    #region Üres részek

                    tempText += utilFunctions.karakterGen(3, " "); //192-194 * Banki használatra / ezt a részt mellőzhetjük
                    tempText += utilFunctions.karakterGen(2, " "); //195-196 * Banki használatra / ezt a részt mellőzhetjük
                    tempText += utilFunctions.karakterGen(7, " "); //197-203 * Banki használatra / ezt a részt mellőzhetjük
                    tempText += utilFunctions.karakterGen(3, "0"); //204-206 * Banki használatra / ezt a részt mellőzhetjük
                    tempText += utilFunctions.karakterGen(3, "0"); //207-209 * Banki használatra / ezt a részt mellőzhetjük 

                    tempText += utilFunctions.karakterGen(46, " "); //210-255 *
                    #endregion
                    // Item width: 2+6+24+32+6+32+64+15+3+8+12+6+46 = 256 characters before the
                    // CRLF.
                    tempText += "\r\n";
                }

                #region Lábléc tipús rekord
                // The footer line gets no CRLF, so the file ends without a line break.
                tempText += "63"; //0-1. pozíció    
                string record = (formULE.dataGridUtalasLista.Rows.Count).ToString();
                // Row count padded to six digits by the same rule as the item sequence numbers, so
                // it equals the last item's number.
                tempText += (utilFunctions.karakterGen(6 - record.Length, "0")) + record; //2-7.pozíció - fájlon lévő tételek db száma(nullákkal balról jobbra kitöltve)
                // The integer sum is left-padded to 24 digits and only the last 24 are kept, so a
                // total that reaches 25 digits loses its leading digit.
                string szamlaszamokOsszegeSzoveg = szamlaszamokOsszege.ToString().PadLeft(24, '0');
                tempText += szamlaszamokOsszegeSzoveg.Substring(szamlaszamokOsszegeSzoveg.Length - 24, 24); //8-31.pozíció - Számlaszámok összege
                tempText += utilFunctions.karakterGen(134, " "); //32-165 -* Banki használatra / ezt a részt mellőzhetjük

                // Total of all amounts, formatted and fitted to 15 characters by the same rule as
                // each item amount.
                string fajlOsszegSzoveg =
                    fajlOsszeg.ToString("0.00")
                    .Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "");
                if (!(fajlOsszegSzoveg.Length > 15))
                {
                    tempText += utilFunctions.karakterGen(15 - fajlOsszegSzoveg.Length, "0"); //166-180.pozíció - Tételek összege(nullákkal balról jobbra kitöltve) 
                    tempText += fajlOsszegSzoveg;
                }
                else
                {
                    tempText += fajlOsszegSzoveg.Substring(0, 15); //166-180.pozíció - Tételek összege(nullákkal balról jobbra kitöltve) 
                }
                // 2+6+24+134+15+75 gives the same 256-character width as the other lines.
                tempText += utilFunctions.karakterGen(75, " "); //181-255 * Banki használatra / ezt a részt mellőzhetjük

                tw.Write(tempText);
                #endregion
            }
            finally
            {
                // Closes and flushes the writer; when the StreamWriter constructor throws, tw
                // still holds the caller's writer, which is closed instead.
                tw?.Close();
            }
        }
    }
}
