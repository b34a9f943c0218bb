using System.Collections.Generic;
using Ppf2Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ppf2Xml.Tests
{
    public class PresetsTests
    {
        [Fact]
        public void CatalogueBrandsModelsAndNames()
        {
            Assert.Equal(new[] { "Heidelberg", "KBA", "Komori", "Mitsubishi", "Muller Martini", "Roland", "Sakurai" },
                Presets.Brands().ToArray());
            List<Preset> komori = Presets.ForBrand("Komori");
            Assert.Equal(3, komori.Count);
            Assert.All(komori, p => Assert.Equal("Komori", p.Brand));

            Preset sm102 = Presets.Find("Heidelberg SM102");
            Assert.Equal(32, sm102.Zones);
            Assert.Null(Presets.Find("Heidelberg XL"));
            Assert.Null(Presets.Find(null));

            Assert.Equal("428", Presets.Find("Komori 428").ShortModel);
            Preset sakurai = Presets.ForBrand("Sakurai")[0];
            Assert.Equal("Sakurai", sakurai.ShortModel);
            Assert.Equal("Sakurai", sakurai.Name);
            Assert.Equal("Mitsubishi 4UP", Presets.ForBrand("Mitsubishi")[0].Name);
            Assert.Equal("4UP", Presets.ForBrand("Mitsubishi")[0].ShortModel);

            Assert.Equal("SM72   (23 zone, 747.5 x 520 mm)", Presets.Find("Heidelberg SM72").ToString());
        }
    }

    public class RowDataTests
    {
        [Fact]
        public void LinksArePngsElsePdfs()
        {
            var row = new RowData();
            row.Files.AddRange(new[] { "a.pdf", "b.PNG", "c.txt", "d.png" });
            Assert.Equal(new[] { "b.PNG", "d.png" }, row.Links().ToArray());

            row.Files.Clear();
            row.Files.AddRange(new[] { "a.PDF", "c.txt", "e.pdf" });
            Assert.Equal(new[] { "a.PDF", "e.pdf" }, row.Links().ToArray());
            Assert.Equal(new[] { "a.PDF", "c.txt", "e.pdf" }, row.Files.ToArray());
        }
    }

    public class ModulesTests
    {
        [Fact]
        public void NamesEachBitInOrder()
        {
            Assert.Equal("Letture", Modules.Text(8));
            Assert.Equal("Modulo 1, Modulo 2, Modulo 4, Letture", Modules.Text(15));
        }
    }
}
