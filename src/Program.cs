/*
 * Starts the program. It loads beallitasok.xml from the program's directory and decodes the
 * licence key with this program's code into the payer's name. It then opens the export window with
 * that name and with the account, starting identifier and connection string from the settings. A
 * missing setting becomes an empty string.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace utalasFileExport
{
    static class Program
    {
        /// <summary>
        /// The code of this program in the licence key.
        /// </summary>
        public const int programKod = 7;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            UtilFunctions util = new UtilFunctions();
            XElement beallitasok = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beallitasok.xml"));
            string cegNev = util.KulcsDecodeFunc(util.TryGetElementValue(beallitasok, "kulcs", ""), programKod);
            // For a key that is not valid the decoder returns the text "false". In that case only
            // a message is shown and no window opens.
            if (cegNev == "false")
            {
                MessageBox.Show("Érvénytelen licenckulcs! A program nem indítható.", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new FormUtalasFileExport(cegNev,
                util.TryGetElementValue(beallitasok, "utaloBankszamlaszam", ""),
                util.TryGetElementValue(beallitasok, "kezdAzon", ""),
                util.TryGetElementValue(beallitasok, "sqlConnectionString", "")));
        }
    }
}
