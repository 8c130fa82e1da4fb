/*
 * Exercises the main form end to end through the Ui helper. Each test shows a fresh form, sets
 * radio buttons and text boxes, and picks an index. It then loads CSV files through the dialog,
 * presses OK and compares the rows of the result file. The static fields write their CSV inputs
 * once into a temp folder, and the tests share them. The rows and samples files hold the same
 * genotypes transposed. The last test calls the scoring helpers directly.
 */
namespace VDP.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class FrmMainTests
    {
        /// <summary>
        /// The header row names the samples, and each later row is one locus; "--" is S4's missing
        /// call at L3.
        /// </summary>
        private static readonly string SnpRows = Ui.Data("snp_rows", "Locus,S1,S2,S3,S4,S5 L1,AA,AA,GG,AG,AA L2,CC,CT,CC,TT,CC L3,AA,AA,AA,--,AA L4,GG,GG,AA,AA,GG");
        private static readonly string SnpSamples = Ui.Data("snp_samples", "Sample,L1,L2,L3,L4 S1,AA,CC,AA,GG S2,AA,CT,AA,GG S3,GG,CC,AA,AA S4,AG,TT,--,AA S5,AA,CC,AA,GG");
        /// <summary>
        /// Each row names a combination and lists zero-based locus positions, so C1 is L1 and L2,
        /// and C3's trailing empty field leaves L3 alone.
        /// </summary>
        private static readonly string SnpCombinations = Ui.Data("snp_combinations", "C1,0,1 C2,0,1,2,3 C3,2,");
        private static readonly string SsrRows = Ui.Data("ssr_rows", "Locus,S1,S2,S3,S4 M1,188/266,188/266,190/266,?/? M2,100/102,102/100,100/100,100/102 M3,150/150,150/150,150/150,152/150");
        private static readonly string SsrSamples = Ui.Data("ssr_samples", "Sample,M1,M2,M3 S1,188/266,100/102,150/150 S2,188/266,102/100,150/150 S3,190/266,100/100,150/150 S4,?/?,100/102,152/150");
        private static readonly string SsrCombinations = Ui.Data("ssr_combinations", "C1,0,1 C2,0,1,2 C3,1,2");

        [Fact]
        public void StartsWithItsDefaults()
        {
            Ui ui = new Ui();
            ComboBox index = ui.Get<ComboBox>("cmbVarietyIdentifyMethod");
            Assert.Equal(new[] { "TDP", "P-VDP", "C-VDP", "R-VDP" }, index.Items.Cast<string>());
            Assert.Equal("R-VDP", index.SelectedItem);
            Assert.True(ui.Get<RadioButton>("rdbSNP").Checked);
            Assert.True(ui.Get<RadioButton>("rdbRowLociColumnSamples").Checked);
            Assert.Equal("Loci in Rows and Samples in Columns", ui.Get<RadioButton>("rdbRowLociColumnSamples").Text);
            Assert.Equal("Variety Discrimination Power V1.0", ui.Form.Text);
            ui.Form.Close();
        }

        [Fact]
        public void RVdpListsTheUnidentifiableSamples()
        {
            Ui ui = new Ui();
            // Each row gives the name, the identifiable share and the unidentifiable samples.
            // Under C1, S5 repeats S1 (AA, CC), so 4 of 5 = 0.8 and only S5 is listed. Under C3
            // the missing call leaves S4 unidentified too.
            Assert.Equal(new[] { "C1,0.8,S5", "C2,0.8,S5", "C3,0.2,S2,S3,S4,S5" }, ui.Run("R-VDP", SnpRows, SnpCombinations));
            string noExtension = Path.Combine(Path.GetDirectoryName(SnpRows), "snp_plain");
            File.Copy(SnpRows, noExtension, true);
            // Without an extension the run fails, so no single result file is found and Run
            // returns null.
            Assert.Null(ui.Run("R-VDP", noExtension, SnpCombinations));
            Assert.Equal("Run error!", ui.Get<ToolStripStatusLabel>("tlabCalTimeSpan").Text);
        }

        [Fact]
        public void TDpReadsSamplesInRows()
        {
            Ui ui = new Ui();
            ui.Check("rdbRowSamplesColumnLoci");
            // 0.8064 equals 1 − 0.44 × 0.44, since L1 and L2 each have genotype shares 0.6, 0.2
            // and 0.2. C2 adds a factor of 0.52 for L4 and 1 for L3, and C3 alone gives 0.
            Assert.Equal(new[] { "C1,0.8064", "C2,0.899328", "C3,0" }, ui.Run("TDP", SnpSamples, SnpCombinations));
            // Alleles coded A and B score like nucleotides: shares of 0.4, 0.4 and 0.2 give 1 −
            // 0.36 = 0.64 per locus.
            string abCoded = Ui.Data("snp_ab_samples", "Sample,M1,M2 S1,AA,AA S2,AA,AA S3,BB,GG S4,BB,GG S5,AB,AG");
            Assert.Equal(new[] { "C1,0.64", "C2,0.64" }, ui.Run("TDP", abCoded, Ui.Data("snp_ab_combinations", "C1,0 C2,1")));
        }

        [Fact]
        public void CVdpScoresThePairsTold()
        {
            // Five samples make ten pairs. Only S1 and S5 match under C1, giving 0.9, and under C3
            // the missing L3 call separates no pair.
            Assert.Equal(new[] { "C1,0.9", "C2,0.9", "C3,0" }, new Ui().Run("C-VDP", SnpRows, SnpCombinations));
        }

        [Fact]
        public void PVdpNeedsLociWithNoMissingCalls()
        {
            Ui ui = new Ui();
            // C4 (L1, L4) leaves S1, S2 and S5 identical, which is three matching pairs out of
            // ten, hence 0.7.
            Assert.Equal(new[] { "C1,0.9", "C4,0.7" }, ui.Run("P-VDP", SnpRows, Ui.Data("snp_complete", "C1,0,1 C4,0,3")));
            // A null data path reuses the file already loaded. C3 includes L3, where S4's call is
            // missing, so the run stops with the message below.
            Assert.Null(ui.Run("P-VDP", null, SnpCombinations));
            Assert.Equal(new[] { "The missing rate of the selected loci combination is greater than 0, which did not meet the requirements of P-VDP！" }, ui.Messages);
            Assert.Equal("Run error!", ui.Get<ToolStripStatusLabel>("tlabCalTimeSpan").Text);
            Assert.Empty(Ui.Results("P-VDP", SnpRows));
        }

        [Fact]
        public void PercentageThresholdRoundsPerCombination()
        {
            Ui ui = new Ui();
            ui.Check("rdbThresholdLociRate");
            // At a rate of 0.5, C2's four loci need two differences, so S2, which differs from S1
            // only at L2, joins S5. C3's single locus still needs one, matching the count
            // threshold result.
            Assert.Equal(new[] { "C1,0.8,S5", "C2,0.6,S2,S5", "C3,0.2,S2,S3,S4,S5" }, ui.Run("R-VDP", SnpRows, SnpCombinations, "0.5"));
        }

        [Fact]
        public void SsrComparesAllelesWithinTheBpTolerance()
        {
            Ui ui = new Ui();
            ui.Check("rdbSSR");
            // These equal one minus a product of per-locus sums of squared genotype shares, with
            // the missing call left out and 100/102 kept apart from 102/100. For example, C3 is 1
            // − 3/8 × 5/8 = 0.765625.
            Assert.Equal(new[] { "C1,0.791666666666667", "C2,0.869791666666667", "C3,0.765625" }, ui.Run("TDP", SsrRows, SsrCombinations));
            ui.Get<TextBox>("txtDiffGBCount").Text = "2";
            // At a 2 bp tolerance, 100 and 102 count as equal, as do 150 and 152, so C3 separates
            // no pair.
            Assert.Equal(new[] { "C1,0.5", "C2,0.5", "C3,0" }, ui.Run("C-VDP", null, SsrCombinations));
            // Choosing P-VDP resets the tolerance to 0, so exact alleles apply here and every pair
            // under C3 differs.
            Assert.Equal(new[] { "C3,1" }, ui.Run("P-VDP", null, Ui.Data("ssr_complete", "C3,1,2")));
            ui = new Ui();
            ui.Check("rdbSSR");
            ui.Check("rdbRowSamplesColumnLoci");
            ui.Get<TextBox>("txtDiffGBCount").Text = "2";
            // Only S1 stays identifiable under C3, since S2 to S4 match it within 2 bp on M2 and
            // M3, giving 1 of 4.
            Assert.Equal(new[] { "C1,0.5,S2,S3", "C2,0.5,S2,S3", "C3,0.25,S2,S3,S4" }, ui.Run("R-VDP", SsrSamples, SsrCombinations));
        }

        [Fact]
        public void SettingsShowAndLockTheirFields()
        {
            Ui ui = new Ui();
            ui.Check("rdbSSR");
            Assert.True(ui.Get<Panel>("plSSRsetting").Visible);
            Assert.True(ui.Get<Label>("label9").Visible);
            Assert.Equal("SSR/STR Missing Data Format: */*, ?/?, -/-, /", ui.Get<Label>("labMissingDataFormat").Text);
            ui.Get<TextBox>("txtDiffGBCount").Text = "3";
            // Picking P-VDP overrides the 3 typed above.
            ui.Get<ComboBox>("cmbVarietyIdentifyMethod").SelectedItem = "P-VDP";
            Assert.Equal("0", ui.Get<TextBox>("txtDiffGBCount").Text);
            Assert.False(ui.Get<TextBox>("txtDiffGBCount").Enabled);
            ui.Check("rdbSNP");
            Assert.False(ui.Get<Panel>("plSSRsetting").Visible);
            Assert.False(ui.Get<Label>("label9").Visible);
            Assert.Equal("SNP/InDel Missing Data Format: **, ??, --, ---", ui.Get<Label>("labMissingDataFormat").Text);
            ui.Check("rdbThresholdLociRate");
            Assert.True(ui.Get<TextBox>("txtThresholdLociRate").Enabled);
            Assert.False(ui.Get<TextBox>("txtThresholdLociCount").Enabled);
            ui.Check("rdbThresholdLociCount");
            Assert.True(ui.Get<TextBox>("txtThresholdLociCount").Enabled);
            Assert.False(ui.Get<TextBox>("txtThresholdLociRate").Enabled);
        }

        [Fact]
        public void InputChecksStopTheRun()
        {
            Ui ui = new Ui();
            ui.Click("btnOK");
            // An SSR file loaded while SNP is selected is rejected, so the path stays empty and
            // both panels stay enabled.
            ui.Click("btnOpenDataCSV", SsrRows);
            Assert.Equal("", ui.Get<TextBox>("txtDataFilePath").Text);
            Assert.True(ui.Get<Panel>("panel1").Enabled);
            Assert.True(ui.Get<Panel>("panel2").Enabled);
            ui.Click("btnOpenDataCSV", SnpRows);
            ui.Click("btnOpenLociCSV", SnpCombinations);
            // Each threshold fails a different check, in the order of the last three messages.
            foreach (string threshold in new[] { "", "x", "-1" })
            {
                ui.Get<TextBox>("txtThresholdLociCount").Text = threshold;
                ui.Click("btnOK");
            }
            Assert.Equal(new[] { "Please complete the Step 3 setting！", "Data don't match marker type, please change another source！", "Please set up the whole parameters！", "Please set up the whole parameters are numeric type！", "Please set up the whole parameters are greater than or equal to 0！" }, ui.Messages);
            Assert.Empty(Ui.Results("R-VDP", SnpRows));
        }

        [Fact]
        public void ExitClosesTheForm()
        {
            Ui ui = new Ui();
            ui.Click("btnExit");
            Assert.True(ui.Form.IsDisposed);
        }

        [Fact]
        public void RulesBehindTheScores()
        {
            List<FrmMain.RepeatTypeInfo> counts = new List<FrmMain.RepeatTypeInfo> { new FrmMain.RepeatTypeInfo { RepeatType = 1, TypeCount = 2 }, new FrmMain.RepeatTypeInfo { RepeatType = 2, TypeCount = 1 } };
            // 5/6 equals one minus one identical pair among the six pairs of 1×2 + 2×1 = 4
            // samples.
            Assert.Equal(1.0 - (1.0 / 6.0), FrmMain.CalProbabilityofVarietyIdentity(counts), 12);
            Assert.Equal(-1, FrmMain.CalCombinationCount(40, 31));
            // The encoder is a private instance method, so it is reached by reflection. The
            // asserts show that allele order does not change its code.
            MethodInfo code = typeof(FrmMain).GetMethod("SNPTypeStringToByteByPN", BindingFlags.NonPublic | BindingFlags.Instance);
            FrmMain form = new FrmMain();
            Assert.Equal(code.Invoke(form, new object[] { "AC" }), code.Invoke(form, new object[] { "CA" }));
            Assert.Equal(code.Invoke(form, new object[] { "CT" }), code.Invoke(form, new object[] { "TC" }));
        }
    }
}
