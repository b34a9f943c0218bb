using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Ppf2Xml;

namespace Ppf2XmlSetup
{
    internal static class Program
    {
        /// <summary>Avvia la finestra di installazione sul file di impostazioni di InkLink,
        /// accanto alla licenza (inklink.lic).</summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string pd = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Application.Run(new SetupForm(Path.Combine(Path.Combine(pd, "InkLink"), "inklink.ini")));
        }
    }

    /// <summary>Lettura e scrittura dei parametri nel file di impostazioni di InkLink
    /// (righe "chiave=valore").</summary>
    internal static class InstallConfig
    {
        /// <summary>Macchina predefinita.</summary>
        public const string DefaultMachineName = "Heidelberg SM102";

        /// <summary>Legge il valore di <paramref name="key"/> dalle righe "chiave=valore".</summary>
        public static string Read(string path, string key)
        {
            // The first line with a matching key wins; a missing file gives no lines.
            foreach (var line in Lines(path))
            {
                int e = line.IndexOf('=');
                // e > 0 skips lines with no '=' or an empty key. Keys are compared ignoring case
                // and spaces.
                if (e > 0 && string.Equals(line.Substring(0, e).Trim(), key,
                        StringComparison.OrdinalIgnoreCase))
                    return line.Substring(e + 1).Trim();
            }
            return "";
        }

        /// <summary>Vero se il file contiene gia' le cartelle "in" o "out":
        /// in tal caso e' un aggiornamento di un'installazione precedente.</summary>
        public static bool IsUpdate(string path)
        {
            // Existing folder settings mean a previous installation is present.
            return Read(path, "in").Length > 0 || Read(path, "out").Length > 0;
        }

        /// <summary>Indice in <see cref="Presets.All"/> della macchina <paramref name="machineName"/>,
        /// oppure -1 se non riconosciuta.</summary>
        public static int IndexOf(string machineName)
        {
            for (int i = 0; i < Presets.All.Length; i++)
                if (Presets.All[i].Name == machineName) return i;
            return -1;
        }

        private static List<string> Lines(string path)
        {
            // A missing or unreadable file is treated as empty, so Write then creates it from
            // scratch.
            try { if (File.Exists(path)) return new List<string>(File.ReadAllLines(path, Encoding.UTF8)); }
            catch { }
            return new List<string>();
        }

        private static void Set(List<string> lines, string key, string value)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                int e = lines[i].IndexOf('=');
                if (e > 0 && string.Equals(lines[i].Substring(0, e).Trim(), key,
                        StringComparison.OrdinalIgnoreCase))
                { lines[i] = key + "=" + value; return; }
            }
            // An unknown key is appended at the end.
            lines.Add(key + "=" + value);
        }

        /// <summary>Scrive le cartelle "in" e "out" lasciando intatto il resto del file.
        /// Con <paramref name="keepMachine"/> = false scrive anche la macchina e il formato
        /// del foglio (valori predefiniti se <paramref name="machine"/> e' null).</summary>
        public static void Write(string path, string inDir, string outDir, Preset machine,
            bool keepMachine)
        {
            var l = Lines(path);
            Set(l, "in", inDir);
            Set(l, "out", outDir);
            if (!keepMachine)
            {
                // Invariant culture keeps a dot decimal, as in 32.5, whatever the regional
                // settings.
                var culture = CultureInfo.InvariantCulture;
                // With no preset, the machine name is left empty and standard sheet values are
                // written.
                Set(l, "machine", machine == null ? "" : machine.Name);
                Set(l, "sheetw", machine == null ? "1030" : machine.WidthMm.ToString(culture));
                Set(l, "sheeth", machine == null ? "790" : machine.HeightMm.ToString(culture));
                Set(l, "zone", machine == null ? "32.5" : machine.ZoneMm.ToString(culture));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Other lines keep their order; the file is rewritten with CRLF line ends and a
            // trailing newline.
            File.WriteAllText(path, string.Join("\r\n", l.ToArray()) + "\r\n", Encoding.UTF8);
        }
    }
}
