// SQL Server stand-in for the connection check of utalasFileExport: not a database server.
// It listens on 127.0.0.1 at the port given on its command line, answers the TDS pre-login
// (no encryption) and the login of the one user and password given on its command line with
// its own version, and refuses any other login with error 18456, so that SqlConnection.Open
// throws. It runs no query.
// Start: mono SqlServerStub.exe <port> <user> <password>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStub
{
    public static class Program
    {
        // 15.00.2000: major, minor, build high and low byte
        static readonly byte[] verzio = { 15, 0, 2000 >> 8, 2000 & 0xFF };

        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in: 127.0.0.1," + args[0]);
            while (true)
            {
                TcpClient kliens = listener.AcceptTcpClient();
                new Thread(() => Kiszolgal(kliens, args[1], args[2])) { IsBackground = true }.Start();
            }
        }

        static void Kiszolgal(TcpClient kliens, string user, string password)
        {
            using (kliens)
            {
                NetworkStream stream = kliens.GetStream();
                try
                {
                    UzenetOlvas(stream); // PRELOGIN
                    CsomagIr(stream, PreloginValasz());
                    byte[] login = UzenetOlvas(stream); // LOGIN7
                    string loginUser = MezoOlvas(login, 40, false);
                    string adatbazis = MezoOlvas(login, 68, false);
                    MemoryStream tokenek = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(tokenek);
                    if (loginUser != user || MezoOlvas(login, 44, true) != password)
                    {
                        string uzenet = "Login failed for user '" + loginUser + "'.";
                        w.Write((byte)0xAA); // ERROR
                        w.Write((ushort)(4 + 1 + 1 + 2 + uzenet.Length * 2 + 1 + 1 + 4));
                        w.Write(18456);
                        w.Write((byte)1); // state
                        w.Write((byte)14); // class
                        w.Write((ushort)uzenet.Length);
                        w.Write(Encoding.Unicode.GetBytes(uzenet));
                        w.Write((byte)0); // server name
                        w.Write((byte)0); // procedure name
                        w.Write(0); // line number
                        Done(w, 0x02);
                        CsomagIr(stream, tokenek.ToArray());
                        return;
                    }
                    EnvChange(w, 1, adatbazis == "" ? "master" : adatbazis, "master");
                    w.Write((byte)0xAD); // LOGINACK
                    w.Write((ushort)(1 + 4 + 1 + "SQL Server stand-in".Length * 2 + 4));
                    w.Write((byte)1); // interface: T-SQL
                    w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                    BVarchar(w, "SQL Server stand-in");
                    w.Write(verzio);
                    EnvChange(w, 4, "4096", "4096");
                    Done(w, 0x00);
                    CsomagIr(stream, tokenek.ToArray());
                    // No query is answered: the connection stays until the client closes it.
                    while (UzenetOlvas(stream) != null)
                    {
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Options VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID and MARS, then their data.
        /// </summary>
        static byte[] PreloginValasz()
        {
            byte[][] adatok = { new byte[] { verzio[0], verzio[1], verzio[2], verzio[3], 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            MemoryStream valasz = new MemoryStream();
            int eltolas = adatok.Length * 5 + 1;
            for (int i = 0; i < adatok.Length; i++)
            {
                valasz.Write(new byte[] { (byte)i, (byte)(eltolas >> 8), (byte)eltolas, 0, (byte)adatok[i].Length }, 0, 5);
                eltolas += adatok[i].Length;
            }
            valasz.WriteByte(0xFF);
            foreach (byte[] adat in adatok)
            {
                valasz.Write(adat, 0, adat.Length);
            }
            return valasz.ToArray();
        }

        /// <summary>
        /// Reads the packets of one message up to the one marked end of message; null when the
        /// client has closed the connection.
        /// </summary>
        static byte[] UzenetOlvas(NetworkStream stream)
        {
            MemoryStream uzenet = new MemoryStream();
            byte[] fej = new byte[8];
            do
            {
                if (!Olvas(stream, fej))
                {
                    return null;
                }
                byte[] adat = new byte[((fej[2] << 8) | fej[3]) - 8];
                if (!Olvas(stream, adat))
                {
                    return null;
                }
                uzenet.Write(adat, 0, adat.Length);
            } while ((fej[1] & 0x01) == 0);
            return uzenet.ToArray();
        }

        static bool Olvas(NetworkStream stream, byte[] puffer)
        {
            for (int olvasott = 0, n; olvasott < puffer.Length; olvasott += n)
            {
                n = stream.Read(puffer, olvasott, puffer.Length - olvasott);
                if (n == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one tabular result packet (type 4) marked end of message.
        /// </summary>
        static void CsomagIr(NetworkStream stream, byte[] adat)
        {
            int hossz = adat.Length + 8;
            stream.Write(new byte[] { 0x04, 0x01, (byte)(hossz >> 8), (byte)hossz, 0, 0, 1, 0 }, 0, 8);
            stream.Write(adat, 0, adat.Length);
        }

        /// <summary>
        /// A LOGIN7 field given by its offset and length in characters at pozicio. The password is
        /// stored with each byte's nibbles swapped and then XORed with 0xA5, and is decoded here.
        /// </summary>
        static string MezoOlvas(byte[] login, int pozicio, bool jelszo)
        {
            int kezdet = BitConverter.ToUInt16(login, pozicio);
            byte[] mezo = new byte[BitConverter.ToUInt16(login, pozicio + 2) * 2];
            Array.Copy(login, kezdet, mezo, 0, mezo.Length);
            for (int i = 0; jelszo && i < mezo.Length; i++)
            {
                int b = mezo[i] ^ 0xA5;
                mezo[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
            return Encoding.Unicode.GetString(mezo);
        }

        static void BVarchar(BinaryWriter w, string szoveg)
        {
            w.Write((byte)szoveg.Length);
            w.Write(Encoding.Unicode.GetBytes(szoveg));
        }

        static void EnvChange(BinaryWriter w, byte tipus, string uj, string regi)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + uj.Length * 2 + 1 + regi.Length * 2));
            w.Write(tipus);
            BVarchar(w, uj);
            BVarchar(w, regi);
        }

        static void Done(BinaryWriter w, ushort allapot)
        {
            w.Write((byte)0xFD);
            w.Write(allapot);
            w.Write((ushort)0); // current command
            w.Write(0L); // row count
        }
    }
}
