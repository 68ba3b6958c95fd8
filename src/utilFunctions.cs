/*
 * Gathers helpers for the export code. karakterGen supplies the padding that the format generators
 * append to fixed-width fields. The other helpers convert to and from Base64, read optional XML
 * child values, append to a log file, start Excel located through the registry, and check a
 * 70-character key. The key check maps letters back to hex digits with replaceHexaNumbFunc, turns
 * the hex pairs into characters and a checksum, and splits the result with GetFirmName into name
 * and key parts that are compared.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace utalasFileExport
{
    class UtilFunctions
    {


        StreamWriter log;
        /// <summary>
        /// Each byte of the default-encoding text is followed by a zero byte, and the result is
        /// Base64 encoded: AB gives bytes 41 42, then the hex text 41 00 42 00, then those four
        /// bytes. An empty string yields the text " 00", whose empty first piece makes byte.Parse
        /// throw.
        /// </summary>
        public string MinoVelPSWEncoder(string decString)
        {
            byte[] bytes = Encoding.Default.GetBytes(decString);

            string hexString = BitConverter.ToString(bytes);
            hexString = hexString.Replace("-", " 00 ") + " 00";
            return HexStringToHex(hexString);
        }

        private string HexStringToHex(string inputHex)
        {
            string[] hexValuesSplit = inputHex.Split(' ');
            byte[] bytes = new byte[hexValuesSplit.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hexValuesSplit[i], System.Globalization.NumberStyles.AllowHexSpecifier);

            }

            return Convert.ToBase64String(bytes);
        }

        public string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Reads the decoded bytes as UTF-16 little-endian, two bytes per character; input that is
        /// not valid Base64 throws FormatException.
        /// </summary>
        public string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.Unicode.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Looks only at direct children and returns the first match's text, or defaultValue when
        /// no such child exists.
        /// </summary>
        public string TryGetElementValue(XElement parentEl, string elementName, string defaultValue = null)
        {
            XElement el = parentEl.Element(elementName);
            return el != null ? el.Value : defaultValue;
        }

        /// <summary>
        /// Opens the file in append mode, creating it if absent, and closes it after one line, so
        /// each entry is on disk before the call returns.
        /// </summary>
        public void logWrite(string file, string text)
        {
            log = new StreamWriter(file, true);
            log.WriteLine(text);
            log.Close();
        }
        
        /// <summary>
        /// Concatenates kar count times, so karakterGen(3, "0") gives 000. A zero or negative count
        /// gives an empty string, which the format generators rely on when a value already fills
        /// its field.
        /// </summary>
        public string karakterGen(int count, string kar)
        {
            string returnString = "";
            for (int i=0; i < count; i++)
            {
                returnString += kar;
            }
            return returnString;
        }
        
        public void OpenInExcel(string filename)
        {
            string appPath = string.Empty;

            using (RegistryKey LocalKey = Registry.LocalMachine)
            {
                using (RegistryKey key = LocalKey.OpenSubKey("SOFTWARE\\MicroSoft\\Office"))
                {
                    if (key != null)
                    {
                        // An Office subkey such as 16.0 parses to 16, and the lookup then opens
                        // 16.0\Excel\InstallRoot. Names below 9 or not numeric are skipped, and
                        // the first subkey that has an InstallRoot wins.
                        foreach (string subKey_name in key.GetSubKeyNames())
                        {
                            int minOfficeVersion = 9;
                            double temp;

                            if (double.TryParse(subKey_name, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)
                                && temp >= minOfficeVersion)
                            {
                                using (RegistryKey subKey = key.OpenSubKey(temp.ToString() + ".0\\Excel\\InstallRoot"))
                                {
                                    if (subKey != null)
                                    {
                                       // The first value under InstallRoot is taken as the folder;
                                       // Excel.exe is appended directly, so the stored path has to
                                       // end with a separator.
                                       appPath = subKey.GetValue(subKey.GetValueNames()[0]).ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (appPath != "")
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = appPath + "Excel.exe";
                startInfo.Arguments = "\"" + filename + "\"";
                startInfo.UseShellExecute = false;

                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    try
                    {
                        process.Start();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("\n\nCould not start Excel process.");
                        Console.WriteLine(ex);
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Nincs Excel telepítve, így a fájl nem nyitható meg. Itt megtalálod: " + filename);
            }
        }
        /// <summary>
        /// Accepts only a 70-character key, which is 35 hex pairs once its letters are mapped back
        /// to digits. The last three pairs, shifted by selectedApp, must form a number equal to a
        /// checksum of the first 32 pairs, and every key-part character must occur in the name
        /// part. Returns the name part on success, and the text false on any failure.
        /// </summary>
        public string KulcsDecodeFunc(string text, int selectedApp)
        {
            string returnResult = "";
            if (text.Length == 70)
            {
                try
                {
                    text = replaceHexaNumbFunc(text,"from");
                    string utol3jegyHexa = "";
                    //UTHOLSÓ 3 jegyet lesz felhasználva a megoldásból
                    for (int i = 64; i < text.Length; i += 2)
                    {
                        // Pairs 64, 66 and 68 become three characters; if they do not parse as an
                        // integer, the expected checksum becomes 0.
                        utol3jegyHexa += ((Char)(Int16.Parse(text.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier) + selectedApp)).ToString();
                    }
                    int utol3jegy;
                    try
                    {
                        utol3jegy = int.Parse(utol3jegyHexa);
                    }
                    catch
                    {
                        utol3jegy = 0;
                    }
                    int checj3jegy = 0;
                    //64ig vesszük figyelembe
                    for (int i = 0; i < text.Length - 6; i += 2)
                    {
                        //hexaHoz hozzá adjuk az egyes elemek függvényében fel és lefele számolva
                        returnResult += ((Char)(Int16.Parse(text.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier) + selectedApp)).ToString();
                        checj3jegy += Int16.Parse(text.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    }
                    // The checksum adds raw byte values without selectedApp, at most 8160 for 32
                    // bytes. This line keeps digits two to four, so 4567 gives 567; a sum under
                    // 1000 has too few digits, Substring throws, and the catch returns false.
                    checj3jegy = int.Parse(checj3jegy.ToString().Substring(1, 3));

                    //Kulcs szétválasztása
                    string name = "";

                    string prefName = returnResult.Substring(0, 1);

                    string nameKey = returnResult.Substring(1, 31);

                    name = GetFirmName(nameKey, "namePart");
                    string keyP = prefName + GetFirmName(nameKey, "keyPart");

                    // Splitting on an empty pattern yields every character plus empty strings at
                    // the ends; an empty string is always contained in name, so only real
                    // characters can set result.
                    string[] keyCharsArr = Regex.Split(keyP, string.Empty);
                    bool result = false;
                    foreach (string ch in keyCharsArr)
                    {
                        if (!name.Contains(ch))
                        {
                            result = true;
                        }
                    }

                    if (checj3jegy == utol3jegy && !result)
                    {
                        returnResult = name;
                    }
                    else
                    {
                        returnResult = "false";
                    }

                }
                catch (Exception)
                {
                    returnResult = "false";
                }
            }
            else
            {
                returnResult = "false";
            }
            return returnResult;
        }

        private string GetFirmName(string text, string mode)
        {
            // Tries each separator in turn, and a later separator that occurs overrides an earlier
            // match; with none present, the result is the text false. For ABC%xyz, namePart gives
            // ABC and keyPart gives xyz.
            string output = "false";
            char[] chArr = { '%', '/', '=', '{', '}' };
            foreach (char ch in chArr)
            {
                if (text.Split(ch).Length > 1)
                {
                    if (mode == "namePart") output = text.Split(ch)[0];
                    if (mode == "keyPart") output = text.Substring(text.Split(ch)[0].Length).Replace(ch.ToString(), "");
                }
            }
            return output;
        }

        /// <summary>
        /// Swaps digits with the letters Z W U O N M Q L K H in either direction. None of these
        /// letters is a hex digit, so "to" and "from" undo each other on hex text; any other mode
        /// returns the input unchanged.
        /// </summary>
        private string replaceHexaNumbFunc(string output, string mode)
        {
            if (mode == "to")
            {
                output = output.Replace("1", "Z");
                output = output.Replace("2", "W");
                output = output.Replace("3", "U");
                output = output.Replace("4", "O");
                output = output.Replace("5", "N");
                output = output.Replace("6", "M");
                output = output.Replace("7", "Q");
                output = output.Replace("8", "L");
                output = output.Replace("9", "K");
                output = output.Replace("0", "H");
            }
            else if (mode == "from")
            {
                output = output.Replace("Z", "1");
                output = output.Replace("W", "2");
                output = output.Replace("U", "3");
                output = output.Replace("O", "4");
                output = output.Replace("N", "5");
                output = output.Replace("M", "6");
                output = output.Replace("Q", "7");
                output = output.Replace("L", "8");
                output = output.Replace("K", "9");
                output = output.Replace("H", "0");
            }
            return output;
        }
    }
}
