using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ppf2Xml;

namespace Ppf2XmlSetup
{
    /// <summary>Finestra di installazione: cartelle e macchina nel file di impostazioni,
    /// e licenza di questo computer.</summary>
    internal class SetupForm : Form
    {
        private readonly string path;
        private readonly bool update;
        internal readonly SegmentedTabs Tabs = new SegmentedTabs(new[] { "Installazione", "Licenza" });
        internal readonly TextBox InBox = new TextBox(), OutBox = new TextBox();
        internal readonly ComboBox Brands = new ComboBox(), Models = new ComboBox();
        internal readonly TextBox LicenseBox = new TextBox();
        internal readonly Button InstallButton, LicenseButton;
        internal readonly Label Status = new Label();
        private readonly Label licState = new Label(), letture = new Label();

        public SetupForm(string path)
        {
            this.path = path;
            update = InstallConfig.IsUpdate(path);
            Text = "InkLink - Installazione";
            Font = new Font("Segoe UI", 9f);
            BackColor = Theme.Back;
            FormBorderStyle = FormBorderStyle.FixedSingle; MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(660, 470);

            var header = new HeaderPanel("InkLink", update ? "Aggiornamento" : "Installazione", 64);
            Controls.Add(header);
            header.AddTabs(Tabs);
            var installCard = new CardPanel { Bounds = new Rectangle(16, 80, 628, 340) };
            var licenseCard = new CardPanel { Bounds = installCard.Bounds, Visible = false };
            Controls.Add(installCard); Controls.Add(licenseCard);
            // Each segment shows its own card.
            Tabs.SelectedChanged += (s, e) => { installCard.Visible = Tabs.Selected == 0; licenseCard.Visible = Tabs.Selected == 1; };
            Status.Bounds = new Rectangle(16, 432, 628, 24);
            Status.ForeColor = Theme.Text;
            Controls.Add(Status);

            // Installazione: cartelle e macchina.
            Caption(installCard, "Cartella di ingresso", 20, 16);
            FolderField(installCard, InBox, 38, "Cartella dei lavori da leggere");
            Caption(installCard, "Cartella di uscita", 20, 80);
            FolderField(installCard, OutBox, 102, "Cartella dei file XML prodotti");
            Caption(installCard, "Marca", 20, 144);
            Caption(installCard, "Modello", 216, 144);
            Brands.Bounds = new Rectangle(20, 166, 180, 24);
            Models.Bounds = new Rectangle(216, 166, 392, 24);
            Brands.DropDownStyle = Models.DropDownStyle = ComboBoxStyle.DropDownList;
            installCard.Controls.Add(Brands); installCard.Controls.Add(Models);
            Brands.SelectedIndexChanged += (s, e) =>
            {
                Models.Items.Clear();
                Models.Items.AddRange(Presets.ForBrand((string)Brands.SelectedItem).ToArray());
                Models.SelectedIndex = 0;
            };
            Brands.Items.AddRange(Presets.Brands().ToArray());
            InstallButton = Action(installCard, "Installa", 488, 120);
            InstallButton.Click += (s, e) => Install();

            if (update) { InBox.Text = InstallConfig.Read(path, "in"); OutBox.Text = InstallConfig.Read(path, "out"); }
            else { string root = Presets.JobRoot(); InBox.Text = Path.Combine(root, "IN"); OutBox.Text = Path.Combine(root, "OUT"); }
            int idx = InstallConfig.IndexOf(InstallConfig.Read(path, "machine"));
            Preset machine = Presets.All[idx >= 0 ? idx : InstallConfig.IndexOf(InstallConfig.DefaultMachineName)];
            Brands.SelectedItem = machine.Brand;
            Models.SelectedItem = machine;
            // An update keeps the machine already configured.
            Brands.Enabled = Models.Enabled = !update;

            // Licenza: stato, codice macchina e nuova licenza.
            licState.Bounds = new Rectangle(20, 16, 588, 20);
            licenseCard.Controls.Add(licState);
            Caption(licenseCard, "Codice macchina (da comunicare per ricevere la licenza)", 20, 46);
            var code = new TextBox { ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = Color.White,
                Bounds = new Rectangle(20, 68, 588, 20), Text = Licensing.MachineId() + "   (" + Licensing.MachineIdSource() + ")" };
            licenseCard.Controls.Add(code);
            letture.Bounds = new Rectangle(20, 98, 588, 20);
            licenseCard.Controls.Add(letture);
            Caption(licenseCard, "Licenza", 20, 128);
            LicenseBox.Multiline = true;
            Field(licenseCard, LicenseBox, new Rectangle(20, 150, 588, 110), "Incolla qui il testo della licenza ricevuta");
            LicenseButton = Action(licenseCard, "Installa licenza", 448, 160);
            LicenseButton.Click += (s, e) => InstallLicense();
            ShowLicense(Licensing.Evaluate(false));
        }

        private void Install()
        {
            string inDir = InBox.Text.Trim(), outDir = OutBox.Text.Trim();
            if (inDir.Length == 0) { Status.Text = "Indica la cartella di ingresso."; return; }
            if (outDir.Length == 0) { Status.Text = "Indica la cartella di uscita."; return; }
            try
            {
                InstallConfig.Write(path, inDir, outDir, Models.SelectedItem as Preset, update);
                Status.Text = "Impostazioni salvate in " + path;
            }
            catch (Exception ex) { Status.Text = "Impossibile salvare le impostazioni: " + ex.Message; }
        }

        private void InstallLicense()
        {
            string error;
            if (!Licensing.Install(LicenseBox.Text, out error)) { Status.Text = error; return; }
            LicenseInfo l = Licensing.Evaluate(true);
            ShowLicense(l);
            Status.Text = l.Message;
        }

        private void ShowLicense(LicenseInfo l)
        {
            licState.Text = l.Message;
            letture.Text = "Modulo Letture: " + (Licensing.Has(8) ? "attivo" : "non attivo");
            // Green when licensed, amber in the trial, red otherwise.
            Color c = l.State == LicState.Licensed ? Color.FromArgb(46, 160, 67)
                : l.State == LicState.Trial ? Color.FromArgb(230, 150, 20) : Color.FromArgb(210, 50, 50);
            Tabs.SetFrame(1, new[] { new FrameArc(c, false) });
        }

        private void FolderField(Control card, TextBox tb, int y, string placeholder)
        {
            Field(card, tb, new Rectangle(20, y, 540, 30), placeholder);
            var browse = new Button { Text = "...", Bounds = new Rectangle(568, y, 40, 30) };
            browse.Click += (s, e) =>
            {
                using (var d = new FolderBrowserDialog())
                {
                    d.SelectedPath = tb.Text;
                    if (d.ShowDialog(this) == DialogResult.OK) tb.Text = d.SelectedPath;
                }
            };
            card.Controls.Add(browse);
        }

        private static void Field(Control card, TextBox tb, Rectangle r, string placeholder)
        {
            // The text box sits inside the rounded frame, clear of its outline.
            tb.BorderStyle = BorderStyle.None; tb.BackColor = Theme.Field;
            tb.Bounds = new Rectangle(6, 7, r.Width - 12, r.Height - 12);
            var rb = new RoundBox(tb) { Bounds = r };
            rb.Controls.Add(tb);
            card.Controls.Add(rb);
            rb.SetPlaceholder(placeholder);
        }

        private static void Caption(Control card, string text, int x, int y)
        {
            card.Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(x, y), ForeColor = Theme.Dim, BackColor = Color.White });
        }

        private static Button Action(Control card, string text, int x, int w)
        {
            var b = new Button { Text = text, Bounds = new Rectangle(x, 284, w, 34) };
            card.Controls.Add(b);
            return b;
        }
    }
}
