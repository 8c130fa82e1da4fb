[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VDP.Tests
{
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class FrmMainTests
    {
        [Fact]
        public void StartsWithItsDefaults()
        {
            FrmMain form = new FrmMain();
            form.Show();
            ComboBox index = Get<ComboBox>(form, "cmbVarietyIdentifyMethod");
            Assert.Equal(new[] { "TDP", "P-VDP", "C-VDP", "R-VDP" }, index.Items.Cast<string>());
            Assert.Equal("R-VDP", index.SelectedItem);
            Assert.True(Get<RadioButton>(form, "rdbSNP").Checked);
            Assert.True(Get<RadioButton>(form, "rdbRowLociColumnSamples").Checked);
            Assert.Equal("Loci in Rows and Samples in Columns", Get<RadioButton>(form, "rdbRowLociColumnSamples").Text);
            Assert.Equal("Variety Discrimination Power V1.0", form.Text);
            form.Close();
        }

        private static T Get<T>(FrmMain form, string field)
        {
            return (T) typeof(FrmMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
