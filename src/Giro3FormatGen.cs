using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace utalasFileExport
{
    /// <summary>
    /// Builds the whole file in one string: an "01" header, one "02" record per grid row and a
    /// closing "03" record, written once at the end in code page 852. Nothing is written to the
    /// file if any row throws.
    /// </summary>
    class Giro3FormatGen
    {
        /// <summary>
        /// kezdAzon is cut or space-padded to 13 characters. utalJogcim is inserted unpadded, so
        /// its length shifts every header field after it.
        /// </summary>
        public void formatGen(TextWriter tw, string destinationFile, FormUtalasListaElonezet formULE, RadioButton radioButtonErteknapNincs, RadioButton radioButtonErteknapEgyeni, RadioButton radioButtonErteknapFizhat, DateTimePicker dateTimePickerErteknap, String kezdAzon, String utalJogcim)
        {
            try
            {

                /*
                Egyes mezők helyével kapcsolatos információk:
                    A mezők helyzete fixpozíciós, azaz minden mezőt a meghatározott pozícióhoz képest kell betölteni. 
                    Ahol nem szerepel "Kitöltendő", ott a mezőt a pozíció téglalapot tartalmazó sor végéig üresen kell hagyni.
	            */
                UtilFunctions utilFunctions = new UtilFunctions();

                // The passed-in writer is discarded and the target file is overwritten.
                tw = new StreamWriter(destinationFile, false, Encoding.GetEncoding(852));
                String tempText = "";

                #region Fájl fejrész
                tempText = "";
                tempText += "01"; //Rekordazonosító
                tempText += "ATUTAL"; //Rekord azonos.
                tempText += "0"; //Idege feladó fájltípusa

                if (kezdAzon.Length > 13)
                {
                    tempText += kezdAzon.Substring(0, 13);
                }
                else
                {
                    tempText += kezdAzon;
                    tempText += utilFunctions.karakterGen(13 - kezdAzon.Length, " ");
                }
                
                
                // The date (yyyyMMdd) is followed by the minutes and seconds of the current time,
                // giving 12 characters. For example, 14:07:09 contributes "0709".
                tempText += (DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.ToString("mmss")); //Fájl létrehozásának dátuma, Idege feladó fájlazonosító,
                string numberOnlyAccount = new string((formULE.textBoxUtaloBSzama.Text).Where(char.IsDigit).ToArray());
                // Same rule as the Erste format: a 24-digit account ending in eight zeros keeps
                // only its first 16 digits.
                if (numberOnlyAccount.Length == 24 && numberOnlyAccount.Substring(16, 8) == "00000000")
                {
                    numberOnlyAccount = numberOnlyAccount.Substring(0, 16);
                }
                tempText += numberOnlyAccount; //Utaló bankszámlaszám
                tempText += utilFunctions.karakterGen(24 - numberOnlyAccount.Length, " "); //Utaló számlavezető bank, Utaló IBAN bankszámlaszám, 

                // If no option is checked, the 8-character date field is missing and the later
                // header fields move left.
                if (radioButtonErteknapNincs.Checked) //mezőügyfélként nincs
                {
                    tempText += utilFunctions.karakterGen(8, " ");
                }
                if (radioButtonErteknapEgyeni.Checked) //0 - kell illeszteni a mezőbe amit user megad - Már  hozza az érré a beállított dátumot!!! Ne belivel csak beolvasással!!!!
                {
                    tempText +=  dateTimePickerErteknap.Value.ToString("yyyyMMdd");
                }
                if (radioButtonErteknapFizhat.Checked)
                {
                    // This takes the due date of the first row for the whole file, so an empty
                    // grid throws here.
                    tempText += DateTime.Parse(formULE.dataGridUtalasLista.Rows[0].Cells[4].Value.ToString()).ToString("yyyyMMdd");
                }
                
                tempText += utalJogcim;
                if (formULE.textBoxUtaloNeve.Text.Length > 35)
                {
                    tempText += formULE.textBoxUtaloNeve.Text.Substring(0, 35);
                }
                else
                {
                    tempText += formULE.textBoxUtaloNeve.Text;
                    tempText += utilFunctions.karakterGen(35 - formULE.textBoxUtaloNeve.Text.Length, " ");
                } // mezőfelhasználás helye //Egyedi utalásjogcím bankszámlatulajdonosnak

                tempText += utilFunctions.karakterGen(70, " "); //Üres rész
                tempText += "\r\n";
                #endregion

                // Whole-unit running total of all items, written into the footer.
                int osszeg = 0;
                for (int i = 0; i < formULE.dataGridUtalasLista.Rows.Count; i++)
                {
                    
                    #region Tétel tipús rekord
                    tempText += "02"; //0-1.pozíció
                    tempText += utilFunctions.karakterGen(6 - ((i + 1).ToString().Length), "0"); //2-7.pozíció - Tételazonosító (nullákkal balról jobbra kitöltve, legyen 000001-től kezdődően)
                    tempText += (i + 1).ToString();
                    tempText += utilFunctions.karakterGen(24, " "); //8-31. pozíció - Üres
                    // decimal.ToInt32 truncates toward zero, so 1234.99 counts as 1234. Values
                    // outside the int range throw OverflowException.
                    osszeg += decimal.ToInt32(Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value)); //32-41.pozíció - Tétel és a fájl összeg közötti kapcsolat miatt.

                    string osszegSzoveg =
                        (decimal.ToInt32(Convert.ToDecimal(formULE.dataGridUtalasLista.Rows[i].Cells[5].Value)).ToString());
                    // The item amount is right-aligned and zero-padded to 10, so 1234 becomes
                    // "0000001234". Longer values keep their leading 10 characters.
                    if (!(osszegSzoveg.Length > 10))
                    {
                        tempText += utilFunctions.karakterGen(10 - osszegSzoveg.Length, "0"); //32-41.pozíció - Tétel összege(nullákkal balról jobbra kitöltve) 
                        tempText += osszegSzoveg;
                    }
                    else
                    {
                        tempText += osszegSzoveg.Substring(0, 10); //32-41.pozíció - Tétel összege(nullákkal balról jobbra kitöltve) 
                    }
                    tempText += new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray()); //42-65.pozíció - Utaló bankszámlaszám (nullákkal balról jobbra kitöltve)
                    tempText += (utilFunctions.karakterGen(24 - (new string((formULE.dataGridUtalasLista.Rows[i].Cells[1].FormattedValue.ToString()).Where(char.IsDigit).ToArray())).Length, " ")); //66-89.pozíció - Utaló bankszámlaszám (szóközzel betöltve, jobbra igazítva)
                    // Cells[8] is written as is, then space-padded to 24. A null cell throws.
                    tempText += (formULE.dataGridUtalasLista.Rows[i].Cells[8].Value.ToString()); //90-113.pozíció - Kedvezményezett IBAN azonosítója (üres, ha nem IBAN a számlaszám)
                    tempText += (utilFunctions.karakterGen(24 - formULE.dataGridUtalasLista.Rows[i].Cells[8].Value.ToString().Length, " ")); //90-113.pozíció - Kedvezményezett IBAN azonosítója (üres, ha nem IBAN a számlaszám)
                                                                                                                                      //Kedvezményezett neve
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length > 35)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Substring(0, 35);
                    }
                    else
                    {
                        tempText += (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString());
                        tempText += (utilFunctions.karakterGen(35 - formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length, " ")); //114 - 148.pozíció - Kedvezményezett teljes neve
                    }
                    tempText += (utilFunctions.karakterGen(35, " ")); //149-183.pozíció  - Utalásindító teljes neve (üres, ha nincs megadva utalásindító)
                                                                      //Kedvezményezett címe
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length > 35)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Substring(0, 35);
                    }
                    else
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString();
                        tempText += (utilFunctions.karakterGen(35 - formULE.dataGridUtalasLista.Rows[i].Cells[0].Value.ToString().Length, " "));  //184–218.pozíció  - Kedvezményezett teljes címe
                    }
                    // Cells[3] is cut or padded to exactly 70 characters.
                    if (formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length > 70)
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Substring(0, 70); //219-288.pozíció - Utalásjogcím
                    }
                    else
                    {
                        tempText += formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString();
                        tempText += utilFunctions.karakterGen(70 - formULE.dataGridUtalasLista.Rows[i].Cells[3].Value.ToString().Length, " "); //219-288.pozíció - Utalásjogcím
                    }

                    #endregion

                    // Only item lines get CRLF here. The header added its own, and the footer ends
                    // without one.
                    tempText += "\r\n";

                }
                #region Lábléc tipús rekord
                tempText += "03"; //0-1.pozíció
                // The row count is zero-padded to 6, so 12 rows becomes "000012".
                string record = (formULE.dataGridUtalasLista.Rows.Count).ToString();
                tempText += (utilFunctions.karakterGen(6 - record.Length, "0")); //2-7.pozíció - fájlon lévő tételek db száma(nullákkal balról jobbra kitöltve)
                tempText += record;
                // The footer total is zero-padded to 16 digits and built from the truncated
                // whole-unit amounts, not the decimal values.
                tempText += utilFunctions.karakterGen(16 - osszeg.ToString().Length, "0"); //8-23.pozíció - fájlon előállítás előírásainak megfelelően összeadhatóvá tett összeg
                tempText += osszeg.ToString();
                tw.Write(tempText);
                #endregion
            }
            finally
            {
                // Runs even after an exception, and closes the file created above.
                tw?.Close();
            }
        }
    }

}
