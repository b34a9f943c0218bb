using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Ppf2Xml;
using Xunit;

namespace Ppf2Xml.Tests
{
    /// <summary>Starts and ends on a computer with no trial stamp.</summary>
    public class LicensingTests : IDisposable
    {
        public LicensingTests() { ClearStamp(); }
        public void Dispose() { ClearStamp(); }

        internal static void ClearStamp()
        {
            foreach (var folder in new[] { Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolder.CommonApplicationData })
                File.Delete(Path.Combine(Environment.GetFolderPath(folder), "InkLink", "cache.dat"));
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\InkLink", true))
                if (k != null) k.DeleteValue("c1", false);
        }

        // Writes a trial stamp through Licensing's own sealing, as the program does on first use.
        static void SeedStamp(DateTime first, DateTime last)
        {
            Type stampType = typeof(Licensing).GetNestedType("Stamp", BindingFlags.NonPublic);
            object stamp = Activator.CreateInstance(stampType);
            stampType.GetField("First").SetValue(stamp, first);
            stampType.GetField("Last").SetValue(stamp, last);
            typeof(Licensing).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { stamp });
        }

        [Fact]
        public void NewTrialUnlocksTrialModules()
        {
            LicenseInfo l = Licensing.Evaluate(true);
            Assert.Equal(LicState.Trial, l.State);
            Assert.Equal(10, l.DaysLeft);
            Assert.Equal(15, l.Mods);
            Assert.Equal("Versione di prova: 10 giorni rimasti", l.Message);
            Assert.True(Licensing.Has(1));
            Assert.True(Licensing.Has(8));
            Licensing.Guard();
        }

        [Fact]
        public void EndedTrialLocksAndGuardThrows()
        {
            DateTime today = DateTime.Now.Date;
            SeedStamp(today.AddDays(-10), today);
            LicenseInfo l = Licensing.Evaluate(true);
            Assert.Equal(LicState.Expired, l.State);
            Assert.False(l.Has(1));
            var ex = Assert.Throws<LicenseException>(() => Licensing.Guard());
            Assert.Equal("Periodo di prova terminato. Inserisci una licenza per continuare.", ex.Message);
        }

        [Fact]
        public void ClockSetBackMoreThanOneDayIsTampering()
        {
            DateTime today = DateTime.Now.Date;
            SeedStamp(today.AddDays(-1), today.AddDays(1));
            Assert.Equal(LicState.Trial, Licensing.Evaluate(true).State);
            SeedStamp(today.AddDays(-1), today.AddDays(2));
            LicenseInfo l = Licensing.Evaluate(true);
            Assert.Equal(LicState.ClockTampered, l.State);
            Assert.False(l.Valid);
        }

        [Fact]
        public void MalformedOrUnsignedLicencesAreRefusedAndNotSaved()
        {
            string unsigned = Convert.ToBase64String(Encoding.UTF8.GetBytes("v2|" + Licensing.MachineId() + "|Cliente|0|x|255"))
                + "." + Convert.ToBase64String(new byte[256]);
            var cases = new[] {
                new[] { "senza punto", "Formato della licenza non valido." },
                new[] { "@@@.###", "Licenza non leggibile o danneggiata." },
                new[] { unsigned, "Licenza non autentica." } };
            foreach (string[] c in cases)
            {
                string cust, error; DateTime? exp; int mods;
                Assert.False(Licensing.Verify(c[0], out cust, out exp, out mods, out error));
                Assert.Equal(c[1], error);
                Assert.False(Licensing.Install(c[0], out error));
                Assert.Equal(c[1], error);
            }
            string pd = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string ud = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Assert.False(File.Exists(Path.Combine(pd, "InkLink", "inklink.lic")));
            Assert.False(File.Exists(Path.Combine(ud, "InkLink", "license.lic")));
            Assert.False(File.Exists(Path.Combine(pd, "InkLink", "inklink.rd.lic")));
        }

        [Fact]
        public void MachineIdIsStableFourGroupsOfFour()
        {
            string id = Licensing.MachineId();
            Assert.Matches(new Regex("^[A-HJ-NP-Z2-9]{4}(-[A-HJ-NP-Z2-9]{4}){3}$"), id);
            Assert.Equal(id, Licensing.MachineId());
        }
    }
}
