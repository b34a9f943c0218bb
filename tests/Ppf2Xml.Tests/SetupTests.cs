using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Ppf2Xml;
using Ppf2XmlSetup;
using Xunit;

namespace Ppf2Xml.Tests
{
    /// <summary>The setup window as Program builds it, on a temporary settings file.</summary>
    public class SetupTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "inklink-" + Guid.NewGuid().ToString("N"));
        readonly string ini;

        public SetupTests() { ini = Path.Combine(dir, "inklink.ini"); }
        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            LicensingTests.ClearStamp();
        }

        [Fact]
        public void NewInstallWritesFoldersAndDefaultMachine()
        {
            using (var form = new SetupForm(ini))
            {
                form.Show();
                Assert.True(form.Brands.Enabled);
                Assert.Equal(Path.Combine(Presets.JobRoot(), "IN"), form.InBox.Text);
                form.InBox.Text = "D:\\JOBDATA\\IN"; form.OutBox.Text = "D:\\JOBDATA\\OUT";
                form.InstallButton.PerformClick();
            }
            Assert.Equal(new[] { "in=D:\\JOBDATA\\IN", "out=D:\\JOBDATA\\OUT", "machine=Heidelberg SM102",
                "sheetw=1040", "sheeth=780", "zone=32.5" }, File.ReadAllLines(ini));
        }

        [Fact]
        public void UpdateRewritesOnlyTheFolders()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllLines(ini, new[] { "; impostazioni", "in=A", "machine=Macchina speciale", "sheetw=999", "out=B", "lingua=it" });
            using (var form = new SetupForm(ini))
            {
                form.Show();
                Assert.False(form.Models.Enabled);
                Assert.Equal("A", form.InBox.Text);
                form.InBox.Text = "C"; form.OutBox.Text = "D";
                form.InstallButton.PerformClick();
            }
            Assert.Equal(new[] { "; impostazioni", "in=C", "machine=Macchina speciale", "sheetw=999", "out=D", "lingua=it" },
                File.ReadAllLines(ini));
        }

        [Fact]
        public void EmptyFolderWritesNothing()
        {
            using (var form = new SetupForm(ini))
            {
                form.Show();
                form.OutBox.Text = "";
                form.InstallButton.PerformClick();
                Assert.Equal("Indica la cartella di uscita.", form.Status.Text);
            }
            Assert.False(File.Exists(ini));
        }

        [Fact]
        public void MalformedLicenceIsRefusedOnLicenzaSegment()
        {
            using (var form = new SetupForm(ini))
            {
                form.Show();
                form.Tabs.Selected = 1;
                form.LicenseBox.Text = "licenza incollata male";
                form.LicenseButton.PerformClick();
                Assert.Equal("Formato della licenza non valido.", form.Status.Text);
            }
            string pd = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Assert.False(File.Exists(Path.Combine(pd, "InkLink", "inklink.lic")));
        }

        [Fact]
        public void ReadTakesFirstKeyIgnoringCaseAndSpaces()
        {
            Assert.Equal("", InstallConfig.Read(ini, "in"));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(ini, new[] { "=vuoto", " IN = primo ", "in=secondo" });
            Assert.Equal("primo", InstallConfig.Read(ini, "in"));
            Assert.Equal("", InstallConfig.Read(ini, "out"));
            Assert.Equal(-1, InstallConfig.IndexOf("Heidelberg XL"));
        }

        [Fact]
        public void WriteWithoutPresetUsesStandardSheetWithDotDecimals()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                InstallConfig.Write(ini, "I", "O", null, false);
                Assert.Equal(new[] { "in=I", "out=O", "machine=", "sheetw=1030", "sheeth=790", "zone=32.5" }, File.ReadAllLines(ini));
                InstallConfig.Write(ini, "I", "O", Presets.Find("Heidelberg SM72"), false);
                Assert.Equal("747.5", InstallConfig.Read(ini, "sheetw"));
            }
            finally { Thread.CurrentThread.CurrentCulture = before; }
        }
    }
}
