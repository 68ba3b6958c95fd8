/*
 * Exports typed rows through the main window in each bank format and checks the written records at
 * fixed positions. Besides the value-date options, it checks three more things: a long payer name
 * is cut to 32 characters, an amount stored with one decimal is still written with two, and a
 * failing export leaves its file closed.
 */
using System;
using System.Data;
using System.IO;
using Xunit;
using static utalasFileExport.Tests.TesztSegito;

namespace utalasFileExport.Tests
{
    /// <summary>
    /// Each bank format exported from two typed rows, for the three value-date options (none,
    /// the chosen 2026.12.24, each payee's due date).
    /// </summary>
    public class FormatumTests
    {
        /// <summary>
        /// The payer account in its 24-digit form, as the formats write it.
        /// </summary>
        const string Utalo = "117730161111101800000000";

        [Theory]
        [InlineData(0, "        ", "        ")]
        [InlineData(1, "20261224", "20261224")]
        [InlineData(2, "20261215", "20261220")]
        public void BB410Rekord(int erteknap, string elsoErteknap, string masodikErteknap)
        {
            FormUtalasFileExport fo = FoAblak(0, erteknap);
            // The result is two records and an empty entry after the last line break. Each BB410
            // record is 291 characters, and the amount is written without decimals, so 1 234,50
            // becomes 1234.
            string[] rekordok = Export(fo, Elonezet(fo, Elso, Masodik), 1252);

            Assert.Equal(3, rekordok.Length);
            Assert.Equal("", rekordok[2]);
            string r = rekordok[0];
            Assert.Equal(291, r.Length);
            Assert.Equal("Számla 2026/1       410" + Utalo + "Teszt Kft".PadRight(32) + "    " + Utalo + "Alfa Beszállító Kft".PadRight(32), r.Substring(0, 139));
            Assert.Equal(elsoErteknap + "           1234HUF" + "Számla 2026/1".PadRight(32), r.Substring(139, 58));
            Assert.Equal("104000051234567000000000Második Szolgáltató Zrt.".PadRight(56) + masodikErteknap + "             99HUF", rekordok[1].Substring(83, 82));
        }

        [Theory]
        [InlineData(0, "        ")]
        [InlineData(1, "20261224")]
        [InlineData(2, "20261215")]
        public void Giro3FejTetelekLabrekord(int erteknap, string fejErteknap)
        {
            FormUtalasFileExport fo = FoAblak(1, erteknap);
            string[] rekordok = Export(fo, Elonezet(fo, Elso, Masodik), 852);

            Assert.Equal(4, rekordok.Length);
            string fej = rekordok[0];
            // The header carries today's date. With the due-date option it carries the first row's
            // due date, 20261215.
            Assert.Equal("01ATUTAL0A12345678    " + DateTime.Today.ToString("yyyyMMdd"), fej.Substring(0, 30));
            Assert.Equal("1177301611111018        " + fejErteknap + "KOZ" + "Teszt Kft".PadRight(35), fej.Substring(34, 70));
            Assert.Equal("02000001" + new string(' ', 24) + "0000001234" + Utalo + new string(' ', 24) + "Alfa Beszállító Kft".PadRight(35) + new string(' ', 35) + "Alfa Beszállító Kft".PadRight(35) + "Számla 2026/1".PadRight(70), rekordok[1]);
            Assert.Equal("02000002" + new string(' ', 24) + "0000000099104000051234567000000000", rekordok[2].Substring(0, 66));
            // The footer holds the count 000002 and the sum of the whole amounts: 1234 + 99 =
            // 1333.
            Assert.Equal("030000020000000000001333", rekordok[3]);
        }

        /// <summary>
        /// Erste and OTP write the same PAYORD layout.
        /// </summary>
        [Theory]
        [InlineData(2, 0, "         ", "         ")]
        [InlineData(2, 1, "20261224W", "20261224W")]
        [InlineData(2, 2, "20261215W", "20261220W")]
        [InlineData(3, 0, "         ", "         ")]
        [InlineData(3, 1, "20261224W", "20261224W")]
        [InlineData(3, 2, "20261215W", "20261220W")]
        public void ErsteEsOTPPayordRekord(int formatum, int erteknap, string elsoErteknap, string masodikErteknap)
        {
            FormUtalasFileExport fo = FoAblak(formatum, erteknap);
            string[] rekordok = Export(fo, Elonezet(fo, Elso, Masodik), 1252);

            Assert.Equal(3, rekordok.Length);
            string r = rekordok[0];
            Assert.Equal(939, r.Length);
            // The format writes one PAYORD record per row, 939 characters long, with the amount in
            // hundredths: 1 234,50 is written as 123450.
            Assert.Matches("^PAYORDDO[0-9]{14}1177301611111018 {31}0Teszt Kft {23} {117}117730161111101800000000 {23}0 {64}Alfa Beszállító Kft {13} {229}Számla 2026/1 {83} {117}HUF20000000123450 {12}$", r.Substring(0, 834));
            // A set value date is followed by W. Without one, all nine characters are blank.
            Assert.Equal(elsoErteknap + new string(' ', 94) + "00", r.Substring(834));
            Assert.Equal("0000000009900" + new string(' ', 12) + masodikErteknap, rekordok[1].Substring(809, 34));
        }

        [Theory]
        [InlineData(0, "        ", "        ")]
        [InlineData(1, "20261224", "20261224")]
        [InlineData(2, "20261215", "20261220")]
        public void UniCreditFejTetelekLabrekord(int erteknap, string elsoErteknap, string masodikErteknap)
        {
            FormUtalasFileExport fo = FoAblak(4, erteknap);
            string[] rekordok = Export(fo, Elonezet(fo, Elso, Masodik), 852);

            Assert.Equal(4, rekordok.Length);
            Assert.Equal("23" + Utalo + "HUF10" + DateTime.Today.ToString("yyyyMMdd") + new string(' ', 217), rekordok[0]);
            // Item records are numbered from 000001 and carry the amount as 15 digits of
            // hundredths.
            Assert.Equal("43000001" + Utalo + "Alfa Beszállító Kft".PadRight(38) + "Számla 2026/1".PadRight(96) + "000000000123450HUF" + elsoErteknap + new string(' ', 12) + "000000" + new string(' ', 46), rekordok[1]);
            Assert.Equal("000000000009900HUF" + masodikErteknap, rekordok[2].Substring(166, 26));
            // The footer count is 000002, and its total 133350 is 1 234,50 + 99,00 in hundredths.
            Assert.Equal("63000002221730212345668800000000" + new string(' ', 134) + "000000000133350" + new string(' ', 75), rekordok[3]);
        }

        [Theory]
        [InlineData(0, 47, 291)]
        [InlineData(2, 70, 939)]
        [InlineData(3, 70, 939)]
        public void HosszuUtaloNevLevagva(int formatum, int nevHelye, int hossz)
        {
            // This payer name has 45 characters. It must appear cut to its first 32 at the
            // format's name position, with the record length unchanged.
            FormUtalasFileExport fo = FoAblak(formatum, 0, utaloNeve: "Kovács és Társa Beszállító és Szolgáltató Kft");
            string r = Export(fo, Elonezet(fo, Elso), 1252)[0];

            Assert.Equal(hossz, r.Length);
            Assert.Equal("Kovács és Társa Beszállító és Sz", r.Substring(nevHelye, 32));
        }

        /// <summary>
        /// An amount that the preview did not format, with one decimal, is still written with two.
        /// </summary>
        [Theory]
        [InlineData(2, 1252, 0, 809, "0000000123450")]
        [InlineData(3, 1252, 0, 809, "0000000123450")]
        [InlineData(4, 852, 1, 166, "000000000123450")]
        public void OsszegKetTizedessel(int formatum, int kodlap, int rekord, int helye, string osszeg)
        {
            FormUtalasFileExport fo = FoAblak(formatum, 0);
            FormUtalasListaElonezet formULE = Elonezet(fo, Elso);
            ((DataTable)formULE.dataGridUtalasLista.DataSource).Rows[0][5] = "1234,5";

            Assert.Equal(osszeg, Export(fo, formULE, kodlap)[rekord].Substring(helye, osszeg.Length));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void HibanalFajlLezarva(int formatum)
        {
            FormUtalasFileExport fo = FoAblak(formatum, 2);
            FormUtalasListaElonezet formULE = Elonezet(fo, Elso);
            ((DataTable)formULE.dataGridUtalasLista.DataSource).Rows[0][4] = "";
            string fajl = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

            Assert.Throws<FormatException>(() => fo.exportKeszit(formULE, fajl));
            // Opening the file for exclusive access succeeds only when the file exists and the
            // failed export has closed it.
            File.Open(fajl, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            File.Delete(fajl);
        }
    }
}
