/*
 * Decides whether the application may run and which module bits it may use, by combining a signed
 * licence file, a per-computer code and a trial stamp. Evaluate caches the result of Compute for
 * 45 seconds. Compute first loads the trial stamp, then tries the main licence text through
 * Verify, and falls back to the trial when there is no licence or it fails. Verify checks an RSA
 * signature and requires the payload to name the code returned by MachineId. The trial stamp is
 * sealed with keys derived from that same code and kept in two hidden files plus one registry
 * value, and LoadStamp merges every readable copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Globalization;
using System.Text;
using Microsoft.Win32;

namespace Ppf2Xml
{
    /// <summary>
    /// Sistema di licenze di InkLink.
    ///
    /// Come funziona:
    ///  1. a ogni computer viene assegnato un Codice Macchina ricavato da un
    ///     identificativo hardware stabile (UUID scheda madre, ultima spiaggia
    ///     il GUID Windows);
    ///  2. la licenza e' un file firmato digitalmente con la chiave privata RSA;
    ///  3. l'applicazione include la sola chiave pubblica e verifica la firma
    ///     e che il codice macchina corrisponda.
    ///
    /// Il periodo di prova usa anche un contrassegno cifrato, replicato in due file
    /// e nel registro; le copie mancanti vengono ripristinate.
    /// </summary>
    public class LicenseInfo
    {
        /// <summary>
        /// Only Licensed and Trial count as valid; Expired and ClockTampered make Has return false
        /// for every module.
        /// </summary>
        public bool Valid { get { return State == LicState.Licensed || State == LicState.Trial; } }
        /// <summary>
        /// Every bit of the mask must be present: with Mods 15, Has(8) is true, Has(16) is false,
        /// and Has(24) is false because bit 16 is missing.
        /// </summary>
        public bool Has(int module) { return Valid && (Mods & module) == module; }
        public LicState State;
        public string Customer = "";
        public DateTime? Expiry;
        public int Mods;
        public string Message = "";
        public int DaysLeft;
        public string Note = ""; // dettaglio tecnico per la diagnostica
    }

    /// <summary>Stato della licenza: solo Licensed e Trial permettono di lavorare.</summary>
    public enum LicState { Licensed, Trial, Expired, ClockTampered }

    /// <summary>Nomi dei moduli di una licenza.</summary>
    public static class Modules
    {
        /// <summary>Nomi dei moduli presenti nella maschera <paramref name="mods"/>, separati da virgole.</summary>
        public static string Text(int mods)
        {
            // Example: mods 9 gives "Modulo 1, Letture"; bits above 128 are never listed.
            var names = new List<string>();
            // Bits in ascending order; only bit 8 has a name of its own.
            for (int bit = 1; bit <= 128; bit <<= 1)
                if ((mods & bit) != 0) names.Add(bit == 8 ? "Letture" : "Modulo " + bit);
            return string.Join(", ", names.ToArray());
        }
    }

    public static class Licensing
    {
        /// <summary>
        /// Besides the trial length, the code also uses this value as the number of hash bytes
        /// encoded into the Machine Code.
        /// </summary>
        public const int TrialDays = 10;
        /// <summary>Moduli abilitati nella versione di prova.</summary>
        public const int TrialMods = 15;
        /// <summary>
        /// Folder name under the application-data roots and part of the hashed machine string.
        /// </summary>
        const string Product = "InkLink";

        /// <summary>
        /// Cached result of the separate Letture licence check, guarded by sync; MinValue forces a
        /// read on the first call and after Install.
        /// </summary>
        static bool letVal; static DateTime letAt = DateTime.MinValue;

        public static bool Has(int module)
        {
            // Module 8 follows a separate path that also accepts the dedicated Letture licence;
            // every other module depends only on the main evaluation.
            if (module == 8) return HasLetture();
            return Evaluate(false).Has(module);
        }

        /// <summary>Il modulo Letture si puo' sbloccare anche con una licenza propria
        /// che contenga il solo modulo Letture.</summary>
        static bool HasLetture()
        {
            var lic = Evaluate(false);
            // The main licence or the trial (TrialMods includes bit 8) is enough, so the dedicated
            // file is read only when neither grants Letture.
            if (lic.Valid && (lic.Mods & 8) != 0) return true;
            lock (sync)
            {
                // Il file di licenza Letture si rilegge al massimo ogni 45 secondi.
                if ((DateTime.UtcNow - letAt).TotalSeconds < 45) return letVal;
                letVal = LettureLicenseValid(); letAt = DateTime.UtcNow;
                return letVal;
            }
        }
        static string[] LettureLicensePaths()
        {
            string pd = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string ud = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return new string[] { Path.Combine(Path.Combine(pd, Product), "inklink.rd.lic"),
                                  Path.Combine(Path.Combine(ud, Product), "rd.lic") };
        }
        static bool LettureLicenseValid()
        {
            string text = null;
            // The first path that exists and can be read wins; a read error moves on to the next
            // path.
            foreach (string p in LettureLicensePaths()) { try { if (File.Exists(p)) { text = File.ReadAllText(p, Encoding.ASCII); break; } } catch { } }
            if (text == null) return false;
            string cust; DateTime? exp; int mods; string err;
            if (!Verify(text, out cust, out exp, out mods, out err)) return false;
            if ((mods & 8) == 0) return false;
            var today = DateTime.Now.Date;
            var s = LoadStamp(today);
            // Same clock rule as Compute: a date more than one day before the last recorded use
            // rejects the licence.
            if (today < s.Last.AddDays(-1)) return false;
            // A licence with no expiry never expires; otherwise the expiry day itself is still
            // accepted.
            return !exp.HasValue || today <= exp.Value.Date;
        }

        /// <summary>Codice Macchina leggibile, es. ABCD-EFGH-IJKL-MNOP.</summary>
        public static string MachineId() { Init(); return machineId; }

        /// <summary>Da dove proviene il codice (utile per assistenza).</summary>
        public static string MachineIdSource() { Init(); return idSource; }

        static string machineId;
        static string idSource;

        static void Init()
        {
            // Computed lazily on first use and then reused, so the code stays stable for the whole
            // process.
            if (machineId != null) return;
            string raw = Wmi("SELECT UUID FROM Win32_ComputerSystemProduct", "UUID");
            string from = "UUID scheda madre";
            // The fallback order is motherboard UUID, then board and BIOS serials if at least one
            // looks real, then the Windows MachineGuid, and finally the computer name.
            if (!GoodId(raw))
            {
                var board = Wmi("SELECT SerialNumber FROM Win32_BaseBoard", "SerialNumber");
                var bios = Wmi("SELECT SerialNumber FROM Win32_BIOS", "SerialNumber");
                if (GoodId(board) || GoodId(bios))
                { raw = "BB:" + board + "|BIOS:" + bios; from = "Seriale scheda madre + BIOS"; }
                else
                {
                    try { raw = (string)Registry.GetValue(
                        @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", ""); }
                    catch { raw = ""; }
                    if (string.IsNullOrEmpty(raw)) raw = Environment.MachineName;
                    from = "Identificativo Windows";
                }
            }
            // The source text is trimmed and upper-cased before hashing, so changes in case or
            // surrounding spaces give the same code.
            byte[] h = SHA256.Create().ComputeHash(
                Encoding.UTF8.GetBytes("InkLink|v1|" + raw.Trim().ToUpperInvariant()));
            // 10 bytes are 80 bits, which gives exactly 16 characters of 5 bits each for the four
            // groups of four.
            machineId = Base32(h, TrialDays);
            idSource = from;
        }

        /// <remarks>Rifiuta i valori "finti" che molte schede madri e BIOS
        /// scrivono come se fossero seriali reali (tutti zeri, "To Be Filled by O.E.M.", ecc.):
        /// su PC con seriali spazzatura si userebbe un valore inutile.
        /// Meglio un identificativo ricavato dal BIOS/scheda madre, o il GUID
        /// di Windows.</remarks>
        static bool GoodId(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            // Removing dashes, zeros and F's catches placeholders such as
            // "00000000-0000-0000-0000-000000000000" or "FFFFFFFF", which leave an empty string.
            string t = s.Trim().ToUpperInvariant().Replace("-", "").Replace("0", "").Replace("F", "");
            if (t.Length == 0) return false;
            string[] bad = { "TO BE FILLED BY O.E.M.", "DEFAULT STRING", "NONE", "NOT APPLICABLE",
                             "SYSTEM SERIAL NUMBER", "03000200-0400-0500-0006-000700080009",
                             "12345678-1234-5678-90AB-CDDEEFAABBCC" };
            // The known placeholders are compared against the whole trimmed, upper-cased value,
            // not the stripped one.
            foreach (string b in bad) if (s.Trim().ToUpperInvariant() == b) return false;
            return true;
        }

        static string Wmi(string query, string prop)
        {
            try
            {
                using (var s = new ManagementObjectSearcher(query))
                {
                    // Returns the first instance whose property is non-empty after trimming; a
                    // failed query or an exception gives an empty string.
                    foreach (ManagementObject o in s.Get())
                    {
                        object v = o[prop];
                        if (v != null && v.ToString().Trim().Length > 0) return v.ToString().Trim();
                    }
                }
            }
            catch { }
            return "";
        }

        /// <summary>Base32 senza caratteri ambigui (niente 0/O, 1/I) cosi' il codice si
        /// puo' leggere a voce al telefono senza fraintendimenti.</summary>
        static string Base32(byte[] d, int bytes)
        {
            const string A = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var sb = new StringBuilder();
            int buffer = 0, bits = 0;
            for (int i = 0; i < bytes; i++)
            {
                // Only the lowest bits still pending (at most 12) are read through the mask, so
                // bits pushed out of the int by repeated shifting never reach the output.
                buffer = (buffer << 8) | d[i];
                bits += 8;
                // Example: after the first byte, one character is taken from its top 5 bits and 3
                // bits stay pending for the next byte.
                while (bits >= 5) { sb.Append(A[(buffer >> (bits - 5)) & 31]); bits -= 5; }
            }
            string s = sb.ToString();
            // Needs at least 16 characters, which the 10-byte input always gives.
            return s.Substring(0, 4) + "-" + s.Substring(4, 4) + "-" + s.Substring(8, 4) + "-" + s.Substring(12, 4);
        }

        static LicenseInfo cache;
        static DateTime cacheAt = DateTime.MinValue;
        static readonly object sync = new object();

        /// <summary>Valuta la licenza. Il risultato resta in memoria per 45 secondi,
        /// salvo che <paramref name="force"/> richieda un nuovo calcolo.</summary>
        public static LicenseInfo Evaluate(bool force)
        {
            lock (sync)
            {
                // A forced call, or an entry older than 45 seconds, recomputes the result and
                // resets the timestamp.
                if (!force && cache != null && (DateTime.UtcNow - cacheAt).TotalSeconds < 45)
                    return cache;
                cache = Compute(); cacheAt = DateTime.UtcNow;
                return cache;
            }
        }

        /// <summary>
        /// Entry check for protected work: throws LicenseException with the user message whenever
        /// the state is neither Licensed nor Trial.
        /// </summary>
        public static void Guard()
        {
            var l = Evaluate(false);
            if (!l.Valid) throw new LicenseException(l.Message);
        }

        static LicenseInfo Compute()
        {
            var r = new LicenseInfo();
            var today = DateTime.Now.Date;
            // LoadStamp may also rewrite the stamp copies, so every evaluation can restore missing
            // copies.
            var stamp = LoadStamp(today);
            // Orologio nel passato rispetto all'ultima volta usata = tentativo di aggirare la prova.
            bool backward = today < stamp.Last.AddDays(-1);

            string text = ReadLicenseText();
            if (text != null)
            {
                string cust; DateTime? exp; int mods; string warn;
                if (Verify(text, out cust, out exp, out mods, out warn))
                {
                    r.Customer = cust; r.Expiry = exp; r.Mods = mods;
                    // A permanent licence returns before the clock check and without updating the
                    // stamp.
                    if (exp == null)
                    {
                        r.State = LicState.Licensed; r.Message = "Licenza definitiva - " + cust + " (" + Modules.Text(mods) + ")";
                        return r;
                    }
                    if (backward)
                    {
                        r.State = LicState.ClockTampered;
                        r.Message = "La data del computer risulta modificata. Ripristina la data corretta per continuare.";
                        return r;
                    }
                    // The expiry day itself is still valid; only the following day expires the
                    // licence.
                    if (today > exp.Value.Date)
                    {
                        r.State = LicState.Expired;
                        r.Message = "Licenza scaduta il " + exp.Value.ToString("dd/MM/yyyy") + ". Richiedi il rinnovo.";
                        Touch(stamp, today); return r;
                    }
                    r.State = LicState.Licensed;
                    // On the expiry day DaysLeft is 0 while the state is still Licensed.
                    r.DaysLeft = (int)(exp.Value.Date - today).TotalDays;
                    r.Message = "Licenza valida fino al " + exp.Value.ToString("dd/MM/yyyy") + " (" + r.DaysLeft + " giorni) - " + cust
                        + " (" + Modules.Text(mods) + ")";
                    Touch(stamp, today); return r;
                }
                // An invalid licence does not block the trial: control falls through to the trial
                // logic, with the reason kept in Note.
                r.Note = warn; // licenza presente ma non valida su questo PC
            }

            if (backward)
            {
                r.State = LicState.ClockTampered;
                r.Message = "La data del computer risulta modificata. Ripristina la data corretta per continuare.";
                return r;
            }

            // Example: trial started on the 1st, today the 4th gives 10 - 3 = 7 days; on the 11th
            // it gives 0, so the trial has expired.
            int left = TrialDays - (int)(today - stamp.First).TotalDays;
            // The last use is recorded before deciding, even when the trial has already expired.
            Touch(stamp, today);
            if (left > 0)
            {
                r.State = LicState.Trial; r.DaysLeft = left; r.Mods = TrialMods;
                r.Message = "Versione di prova: " + left + (left == 1 ? " giorno rimasto" : " giorni rimasti");
            }
            else
            {
                r.State = LicState.Expired;
                r.Message = "Periodo di prova terminato. Inserisci una licenza per continuare.";
            }
            return r;
        }

        static string[] LicensePaths()
        {
            string pd = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string ud = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return new string[] {
                Path.Combine(Path.Combine(pd, Product), "inklink.lic"),
                Path.Combine(Path.Combine(ud, Product), "license.lic") };
        }

        static string ReadLicenseText()
        {
            foreach (string p in LicensePaths())
                try { if (File.Exists(p)) return File.ReadAllText(p, Encoding.ASCII); } catch { }
            return null;
        }

        /// <summary>Verifica un testo di licenza prima di salvarlo e, se valido, lo installa.</summary>
        public static bool Install(string text, out string error)
        {
            string cust; DateTime? exp; int mods;
            if (!Verify(text, out cust, out exp, out mods, out error)) return false;
            // A licence that is authentic but already expired is refused and not saved.
            if (exp != null && DateTime.Now.Date > exp.Value.Date)
            { error = "Questa licenza e' scaduta il " + exp.Value.ToString("dd/MM/yyyy") + "."; return false; }
            bool ok = false;
            // Una licenza con il solo modulo Letture va nei percorsi dedicati a Letture;
            // le altre nei percorsi della licenza di InkLink.
            bool onlyLetture = (mods & ~8) == 0;
            foreach (string p in onlyLetture ? LettureLicensePaths() : LicensePaths())
            {
                // Writes to every path in the chosen set and succeeds if at least one write
                // worked.
                try { Directory.CreateDirectory(Path.GetDirectoryName(p)); File.WriteAllText(p, text.Trim() + "\r\n", Encoding.ASCII); ok = true; }
                catch { }
            }
            if (!ok) { error = "Impossibile salvare la licenza su questo computer."; return false; }
            // Clearing both caches makes the next Evaluate and HasLetture read the new file
            // immediately.
            cache = null; letAt = DateTime.MinValue; error = ""; return true;
        }

        /// <summary>
        /// The text must be two Base64 parts joined by a dot, a payload and its RSA signature, with
        /// whitespace and optional PEM-style lines around it ignored.
        /// </summary>
        public static bool Verify(string text, out string customer, out DateTime? expiry, out int mods, out string error)
        {
            customer = ""; expiry = null; mods = 0; error = "";
            try
            {
                string b = text;
                // accetta anche un file con intestazione/pie' PEM
                int bi = b.IndexOf("-----BEGIN"), ei = b.IndexOf("-----END");
                if (bi >= 0 && ei > bi)
                {
                    int nl = b.IndexOf('\n', bi);
                    // Keeps only what lies between the end of the BEGIN line and the END marker.
                    b = b.Substring(nl + 1, ei - nl - 1);
                }
                var sb = new StringBuilder();
                foreach (char c in b) if (!char.IsWhiteSpace(c)) sb.Append(c);
                string[] halv = sb.ToString().Split('.');
                if (halv.Length != 2) { error = "Formato della licenza non valido."; return false; }
                byte[] payload = Convert.FromBase64String(halv[0]);
                byte[] sig = Convert.FromBase64String(halv[1]);

                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(PublicKeyXml);
                    // The signature covers the raw payload bytes, so any change to a field makes
                    // verification fail.
                    if (!rsa.VerifyData(payload, "SHA1", sig)) { error = "Licenza non autentica."; return false; }
                }

                string[] f = Encoding.UTF8.GetString(payload).Split('|');
                // Fields read here: 0 is the version "v2", 1 the Machine Code, 2 the customer, 3
                // the expiry as yyyyMMdd or "0", and 5 the module mask.
                if (f.Length < 6 || f[0] != "v2") { error = "Versione di licenza non riconosciuta."; return false; }
                int licMods;
                if (!int.TryParse(f[5], out licMods) || licMods < 1 || licMods > 255)
                { error = "Moduli della licenza non validi."; return false; }
                mods = licMods;
                // Compared ignoring case, so a code typed in lower case still matches.
                if (!string.Equals(f[1], MachineId(), StringComparison.OrdinalIgnoreCase))
                { error = "Questa licenza e' stata emessa per un altro computer."; return false; }
                customer = f[2];
                // The value "0" means no expiry, so expiry stays null.
                if (f[3] != "0")
                {
                    DateTime d;
                    if (!DateTime.TryParseExact(f[3], "yyyyMMdd",
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    { error = "Data di scadenza non valida."; return false; }
                    expiry = d;
                }
                return true;
            }
            catch (Exception) { error = "Licenza non leggibile o danneggiata."; return false; }
        }

        /// <summary>
        /// The tag picks a distinct 32-byte value tied to this computer, so a stamp copied from
        /// another machine fails the MAC check.
        /// </summary>
        static byte[] Key(string tag)
        {
            return SHA256.Create().ComputeHash(
                Encoding.UTF8.GetBytes(tag + "|" + MachineId() + "|InkLink"));
        }

        // Contrassegno della prova: cifrato e autenticato, cosi' il file non si modifica a mano.

        class Stamp { public DateTime First, Last; }

        static string Seal(Stamp s)
        {
            // Plain text before encryption, for example "F=20240101;L=20240105".
            string body = "F=" + s.First.ToString("yyyyMMdd") + ";L=" + s.Last.ToString("yyyyMMdd");
            using (RijndaelManaged a = new RijndaelManaged())
            {
                a.Key = Key("k");
                // The IV is the first 16 bytes of the hash derived for the "iv" tag, so the same
                // stamp always seals to the same text.
                byte[] iv = Key("iv"); Array.Resize(ref iv, 16); a.IV = iv;
                byte[] pt = Encoding.ASCII.GetBytes(body);
                byte[] enc = a.CreateEncryptor().TransformFinalBlock(pt, 0, pt.Length);
                // The MAC covers the ciphertext, and Unseal checks it before decrypting anything.
                byte[] mac = new HMACSHA256(Key("m")).ComputeHash(enc);
                return Convert.ToBase64String(enc) + "." + Convert.ToBase64String(mac);
            }
        }

        /// <summary>
        /// Returns null on any problem: a missing dot part, bad Base64, a MAC mismatch, a
        /// decryption error or a malformed date.
        /// </summary>
        static Stamp Unseal(string v)
        {
            try
            {
                string[] p = v.Trim().Split('.');
                byte[] enc = Convert.FromBase64String(p[0]);
                byte[] mac = Convert.FromBase64String(p[1]);
                byte[] exp = new HMACSHA256(Key("m")).ComputeHash(enc);
                if (exp.Length != mac.Length) return null;
                for (int i = 0; i < exp.Length; i++) if (exp[i] != mac[i]) return null;
                using (RijndaelManaged a = new RijndaelManaged())
                {
                    a.Key = Key("k");
                    byte[] iv = Key("iv"); Array.Resize(ref iv, 16); a.IV = iv;
                    string body = Encoding.ASCII.GetString(a.CreateDecryptor().TransformFinalBlock(enc, 0, enc.Length));
                    var f = body.Split(';');
                    return new Stamp {
                        First = DateTime.ParseExact(f[0].Substring(2), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
                        Last = DateTime.ParseExact(f[1].Substring(2), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) };
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// One copy per user (local application data) and one shared by all users; the registry
        /// value is the third copy.
        /// </summary>
        static string[] StampFiles()
        {
            string ud = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string pd = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            return new string[] { Path.Combine(Path.Combine(ud, Product), "cache.dat"),
                                  Path.Combine(Path.Combine(pd, Product), "cache.dat") };
        }

        static Stamp LoadStamp(DateTime today)
        {
            var all = new List<Stamp>();
            foreach (string p in StampFiles())
            {
                try { if (File.Exists(p)) { var s = Unseal(File.ReadAllText(p)); if (s != null) all.Add(s); } }
                catch { }
            }
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\InkLink"))
                    if (k != null)
                    {
                        object v = k.GetValue("c1");
                        if (v != null) { var s = Unseal(v.ToString()); if (s != null) all.Add(s); }
                    }
            }
            catch { }

            // Starts from today and keeps the earliest First and the latest Last, so Last is
            // earlier than today only if no copy is later.
            var r = new Stamp { First = today, Last = today };
            foreach (var s in all)
            {
                if (s.First < r.First) r.First = s.First;
                if (s.Last > r.Last) r.Last = s.Last;
            }
            // Fewer than three readable copies causes all three to be rewritten with the merged
            // values.
            if (all.Count == 0 || all.Count < 3) Save(r); // ripristino di una copia mancante
            return r;
        }

        static void Touch(Stamp s, DateTime today)
        {
            // Saves only when the day moves forward, so repeated evaluations on the same day do
            // not write.
            if (today > s.Last) { s.Last = today; Save(s); }
        }

        static void Save(Stamp s)
        {
            string enc = Seal(s);
            foreach (string p in StampFiles())
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(p));
                    // The Hidden attribute is cleared first because File.WriteAllText refuses to
                    // overwrite a hidden file.
                    if (File.Exists(p)) File.SetAttributes(p, FileAttributes.Normal);
                    File.WriteAllText(p, enc);
                    File.SetAttributes(p, FileAttributes.Hidden);
                }
                catch { }
            }
            try
            {
                // Same sealed text as the files, stored as value c1 under the current user key.
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\InkLink"))
                    k.SetValue("c1", enc);
            }
            catch { }
        }

        /// <summary>Chiave pubblica RSA 2048 usata per verificare le licenze.</summary>
        const string PublicKeyXml = @"<RSAKeyValue><Modulus>yWghDKIpy7QyYuCi0p1KCgMe1yUBdqUvJxSrLq3mI3kQ3UqUHDPBMXdr6/+BFUfJzwQW991Te4OutBxaILt4Q6ruq74407+Chf3pHr35sU9RcdzgSPVoYjSlkC50szJaMCvREQqM/2UiocmGgXEt6u7cJGEf8HY/GbsJWWgaLoybo2maHBEJAB5ZdwxbqiIc3xyA01meHicKzEieyrNG/QNDhIBHP4VSE8NqcqveNJg4V0DyFh4vBZxbOQyY4BvtkdE1WVKaT1FEVXBAU11hLvPrvIdlXgL7EYsBR6kvZOPMqQrVPbLGntsWzwIAEwVhV7JmuuSKlC/rFcIZxrKI0Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
    }
}
