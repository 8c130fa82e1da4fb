/*
 * Loads a genotype table (SNP or SSR calls) and a list of loci combinations from two CSV files. It
 * then scores each combination by how well it tells samples apart, using one of four indexes, and
 * writes one result row per combination to a CSV in the application's startup folder.
 * btnOpenDataCSV_Click fills m_GVLociInfoList (samples, each with its calls in locus order) and
 * m_LociSummary (one entry per locus). btnOpenLociCSV_Click fills m_SelectedLociIndexList.
 * btnOK_Click checks the parameters and copies the calls into dense arrays, computes per-locus
 * missing rate and DP, and hands over to LociCombinationCheck, which dispatches per combination
 * and ends in WriteResultToCSV. The loaders read the marker-type and layout radio buttons, so
 * those must be set before the data file is opened, and both files must be loaded before OK.
 */
namespace VDP
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Single form that owns all loaded data and results as instance fields; every computation
    /// reads the marker and method choices straight from its controls.
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// Split point between SNP codes. Same-letter genotypes (AA 3, CC 5, GG 7, TT 11, BB 13)
        /// are at or below 14, and mixed-letter genotypes (15 and up) are above it. A code above
        /// this value is counted as heterozygous in HybridTypeCount and goes to slot 1 in
        /// CountBySNPLoci.
        /// </summary>
        private const byte c_CZ = 14;
        /// <summary>
        /// Code for a missing SNP call, produced by SNPTypeStringToByteByPN for "**", "??", "--"
        /// and "---".
        /// </summary>
        private const byte c_2Null = 1;
        private const byte c_AA = 3;
        private const byte c_AA2 = 9;
        private const byte c_AC = 15;
        private const byte c_AG = 0x15;
        private const byte c_AT = 0x21;
        private const byte c_CC = 5;
        private const byte c_CC2 = 0x19;
        private const byte c_CG = 0x23;
        private const byte c_CT = 0x37;
        private const byte c_GG = 7;
        private const byte c_GG2 = 0x31;
        private const byte c_GT = 0x4d;
        private const byte c_TT = 11;
        private const byte c_TT2 = 0x79;
        private const byte c_BB = 13;
        private const byte c_BB2 = 0xa9;
        private const byte c_AB = 0x27;
        /// <summary>
        /// Shared by both open handlers, so it holds whichever file, data or loci, was chosen last;
        /// the text boxes keep the two paths apart.
        /// </summary>
        private string m_ExcelPath;
        /// <summary>
        /// One entry per sample in file order; that position is the sample index used in the dense
        /// arrays and in the pair loops of every VDP method.
        /// </summary>
        private List<DataInfo> m_GVLociInfoList;
        /// <summary>
        /// One entry per locus, named from the first sample's loci; its count sets the locus
        /// dimension of the dense arrays, and CountBySNPLoci or CountBySSRLoci fill MissingRate and
        /// DP.
        /// </summary>
        private List<LociSummaryInfo> m_LociSummary;
        /// <summary>
        /// One entry per row of the loci file; each SelLociNo value is used directly as an index
        /// into a sample's LociInfo list, so 0 means the first locus column after the name column.
        /// </summary>
        private List<CheckLociInfo> m_SelectedLociIndexList;
        /// <summary>
        /// SSR alleles indexed [sample, locus, allele 0 or 1]; a missing call stays {0, 0}.
        /// </summary>
        private int[,,] m_SSRintTypeForLC;
        /// <summary>
        /// SNP codes indexed [sample, locus], copied from LociInfo.bType.
        /// </summary>
        private byte[,] m_SNPbytTypeForLC;
        /// <summary>
        /// A pair differing at fewer loci than this is treated as indistinct. In rate mode
        /// LociCombinationCheck overwrites it for each combination.
        /// </summary>
        private int m_ThresholdLociCount;
        /// <summary>
        /// Fraction of a combination's loci used to derive the count threshold when the rate radio
        /// button is selected.
        /// </summary>
        private double m_ThresholdLociRate;
        /// <summary>
        /// Tolerance in base pairs: two SSR alleles differ only when their sizes differ by more
        /// than this.
        /// </summary>
        private int m_DiffGBCount;
        /// <summary>
        /// Exact trimmed cell texts that mark a missing SSR call; filled in FrmMain_Load, so it is
        /// empty until the form has loaded.
        /// </summary>
        private List<string> m_NULLValueSign;
        private IContainer components;
        private Panel panel2;
        private RadioButton rdbRowLociColumnSamples;
        private RadioButton rdbRowSamplesColumnLoci;
        private Label label4;
        private Label labLociFilePath;
        private TextBox txtLociFilePath;
        private Button btnOpenLociCSV;
        private Button btnOpenDataCSV;
        private Label label1;
        private TextBox txtDataFilePath;
        private Panel plScanMethod;
        private RadioButton rdbThresholdLociCount;
        private ComboBox cmbVarietyIdentifyMethod;
        private RadioButton rdbThresholdLociRate;
        private TextBox txtThresholdLociCount;
        private TextBox txtThresholdLociRate;
        private Panel panel1;
        private RadioButton rdbSSR;
        private RadioButton rdbSNP;
        private Label label2;
        private Button btnOpenResultFolder;
        private Button btnExit;
        private Button btnOK;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel tlabCalTimeSpan;
        private OpenFileDialog ofdOpenDataSource;
        private Label labMissingDataFormat;
        private Label label6;
        private Label labDiffGB;
        private TextBox txtDiffGBCount;
        private Label label5;
        private Panel plSSRsetting;
        private Label label3;
        private Label label7;
        private Label label8;
        private Panel panel3;
        private Panel panel4;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label9;

        public FrmMain()
        {
            this.InitializeComponent();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Opens the startup folder, which is where WriteResultToCSV puts its output.
        /// </summary>
        private void btnOpenResultFolder_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath);
        }

        /// <summary>
        /// Checks run in order: both file paths set, the active threshold box and (for SSR) the bp
        /// box filled, all three boxes numeric, none negative. All three boxes are parsed whichever
        /// threshold mode is active, so a bad value in a disabled box also stops the run.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool flag = true;
            if ((this.txtDataFilePath.Text == "") || (this.txtLociFilePath.Text == ""))
            {
                MessageBox.Show("Please complete the Step 3 setting！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (((this.rdbThresholdLociCount.Checked && (this.txtThresholdLociCount.Text == "")) || (this.rdbThresholdLociRate.Checked && (this.txtThresholdLociRate.Text == ""))) || (this.rdbSSR.Checked && (this.txtDiffGBCount.Text == "")))
            {
                MessageBox.Show("Please set up the whole parameters！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (!double.TryParse(this.txtThresholdLociRate.Text, out this.m_ThresholdLociRate) || (!int.TryParse(this.txtThresholdLociCount.Text, out this.m_ThresholdLociCount) || !int.TryParse(this.txtDiffGBCount.Text, out this.m_DiffGBCount)))
            {
                MessageBox.Show("Please set up the whole parameters are numeric type！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if ((this.m_ThresholdLociCount < 0) || ((this.m_ThresholdLociRate < 0.0) || (this.m_DiffGBCount < 0)))
            {
                MessageBox.Show("Please set up the whole parameters are greater than or equal to 0！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // Wait cursor covers the whole synchronous computation; the UI is blocked until it
                // returns.
                this.Cursor = Cursors.WaitCursor;
                DateTime now = DateTime.Now;
                if (this.rdbSNP.Checked)
                {
                    // The dense array must be rebuilt here because LociCombinationCheck reads it;
                    // the per-locus DP feeds TDP and the missing rate gates P-VDP.
                    this.SetSNPbytTypeForLC();
                    this.CountBySNPLoci();
                }
                else
                {
                    this.SetSSRIntTypeForLC();
                    this.CountBySSRLoci();
                }
                // False when any combination scores -1 (only P-VDP returns that) or the CSV cannot
                // be written.
                flag = this.LociCombinationCheck();
                TimeSpan span = DateTime.Now - now;
                if (flag)
                {
                    // Days are folded into hours, e.g. a 1-day-2-hour span shows as 26h.
                    this.tlabCalTimeSpan.Text = string.Format("Run done! Time: {0}h{1}m{2}s{3}ms", (span.Days * 24) + span.Hours, span.Minutes, span.Seconds, span.Milliseconds);
                }
                else
                {
                    this.tlabCalTimeSpan.Text = "Run error!";
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Parses the genotype CSV in one of four ways: two layouts times two marker types. After a
        /// successful load, the marker and layout panels stay disabled, so the settings the data
        /// was parsed with cannot change; they are re-enabled only on cancel, on a marker mismatch,
        /// or on an error.
        /// </summary>
        private void btnOpenDataCSV_Click(object sender, EventArgs e)
        {
            this.panel1.Enabled = false;
            this.panel2.Enabled = false;
            this.ofdOpenDataSource.Filter = "CSV File(*.csv)|*.csv|All File(*.*)|*.*";
            this.ofdOpenDataSource.RestoreDirectory = true;
            this.ofdOpenDataSource.FilterIndex = 1;
            if (this.ofdOpenDataSource.ShowDialog() == DialogResult.OK)
            {
                this.m_ExcelPath = this.ofdOpenDataSource.FileName;
                this.txtDataFilePath.Text = this.m_ExcelPath;
            }
            else
            {
                // Cancelling clears the path so btnOK_Click refuses to run until a file is chosen
                // again.
                this.panel1.Enabled = true;
                this.panel2.Enabled = true;
                this.m_ExcelPath = "";
                this.txtDataFilePath.Text = "";
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            int num = 0;
            bool flag = true;
            StreamReader reader = null;
            try
            {
                string[] strArray;
                string str;
                if (File.Exists(this.m_ExcelPath))
                {
                    reader = new StreamReader(this.m_ExcelPath);
                    this.m_GVLociInfoList = new List<DataInfo>();
                    this.m_LociSummary = new List<LociSummaryInfo>();
                    // One-element placeholders; each is replaced by the split of the header or
                    // data row before use.
                    strArray = new string[1];
                    string[] strArray2 = new string[1];
                    string[] strArray3 = new string[1];
                    if (this.rdbRowSamplesColumnLoci.Checked)
                    {
                        if (this.rdbSNP.Checked)
                        {
                            // Samples in rows: the header row gives locus names by column, and
                            // each later row is one sample with the name in column 0.
                            while ((str = reader.ReadLine()) != null)
                            {
                                DataInfo info2;
                                if (num == 0)
                                {
                                    strArray = str.Split(new char[] { ',' });
                                }
                                else
                                {
                                    strArray3 = str.Split(new char[] { ',' });
                                    // Only the first call of each row is checked. A "/" there
                                    // means SSR-style data, so the load stops and is reported as a
                                    // marker mismatch.
                                    if (strArray3[1].Contains("/"))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    info2 = new DataInfo {
                                        SampleName = strArray3[0].Trim(),
                                        LociInfo = new List<LociInfo>()
                                    };
                                    for (int i = 1; i < strArray3.Length; i++)
                                    {
                                        LociInfo info3 = new LociInfo {
                                            Name = strArray[i]
                                        };
                                        // Only the first two characters are classified, e.g. "AT"
                                        // maps to code 33, which is above c_CZ and counts as
                                        // heterozygous. A cell shorter than two characters throws
                                        // and lands in the catch below.
                                        string str4 = strArray3[i].Substring(0, 2);
                                        info3.bType = this.SNPTypeStringToByteByPN(str4);
                                        if (info3.bType == c_2Null)
                                        {
                                            info2.NullTypeCount++;
                                            // Missing calls are stored with the uniform text "--"
                                            // whatever marker the file used.
                                            info3.strType = "--";
                                        }
                                        else
                                        {
                                            info3.strType = str4;
                                            if (info3.bType > c_CZ)
                                            {
                                                info2.HybridTypeCount++;
                                            }
                                        }
                                        info2.LociInfo.Add(info3);
                                    }
                                    this.m_GVLociInfoList.Add(info2);
                                }
                                num++;
                            }
                        }
                        else
                        {
                            // SSR with samples in rows: the same layout as above, but each call is
                            // an "a/b" allele pair.
                            while ((str = reader.ReadLine()) != null)
                            {
                                if (num == 0)
                                {
                                    strArray = str.Split(new char[] { ',' });
                                }
                                else
                                {
                                    strArray3 = str.Split(new char[] { ',' });
                                    // SSR rows must carry a "/" in their first call, otherwise the
                                    // file is reported as not matching the marker type.
                                    if (!strArray3[1].Contains("/"))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    DataInfo info = new DataInfo {
                                        SampleName = strArray3[0].Trim(),
                                        LociInfo = new List<LociInfo>()
                                    };
                                    for (int num3 = 1; num3 < strArray3.Length; num3++)
                                    {
                                        LociInfo info9 = new LociInfo {
                                            Name = strArray[num3]
                                        };
                                        info9.iType = new int[2];
                                        string str7 = strArray3[num3].Trim();
                                        bool flag3 = false;
                                        // A call is missing only on an exact match with one of the
                                        // m_NULLValueSign texts. It then keeps strType "" and
                                        // iType {0, 0}, which SSRLocusDiffers treats as two
                                        // alleles of size 0.
                                        for (int num8 = 0; num8 < this.m_NULLValueSign.Count; num8++)
                                        {
                                            if (str7 == this.m_NULLValueSign[num8])
                                            {
                                                info9.strType = "";
                                                info.NullTypeCount++;
                                                flag3 = true;
                                                break;
                                            }
                                        }
                                        if (!flag3)
                                        {
                                            info9.strType = str7;
                                            // "188/266" splits at the first "/" into 188 and 266;
                                            // a non-numeric part makes Convert.ToInt32 throw,
                                            // which the catch reports as a read error.
                                            info9.iType[0] = Convert.ToInt32(str7.Substring(0, str7.IndexOf("/")));
                                            info9.iType[1] = Convert.ToInt32(str7.Substring(str7.IndexOf("/") + 1, (str7.Length - str7.IndexOf("/")) - 1));
                                        }
                                        info.LociInfo.Add(info9);
                                    }
                                    this.m_GVLociInfoList.Add(info);
                                }
                                num++;
                            }
                        }
                    }
                    else if (this.rdbSNP.Checked)
                    {
                        // Loci in rows: the header's columns after the first are sample names,
                        // which create the sample entries. Each later row is one locus, and column
                        // k goes to sample k-1.
                        while ((str = reader.ReadLine()) != null)
                        {
                            if (num == 0)
                            {
                                strArray2 = str.Split(new char[] { ',' });
                                for (int j = 1; j < strArray2.Length; j++)
                                {
                                    DataInfo item = new DataInfo {
                                        SampleName = strArray2[j].Trim(),
                                        LociInfo = new List<LociInfo>()
                                    };
                                    this.m_GVLociInfoList.Add(item);
                                }
                            }
                            else
                            {
                                strArray3 = str.Split(new char[] { ',' });
                                if (strArray3[1].Contains("/"))
                                {
                                    flag = false;
                                    break;
                                }
                                // A data row with more columns than the header has samples makes
                                // m_GVLociInfoList[k - 1] throw, ending the load in the catch.
                                for (int k = 1; k < strArray3.Length; k++)
                                {
                                    LociInfo info4 = new LociInfo {
                                        Name = strArray3[0].Trim()
                                    };
                                    string str3 = strArray3[k].Substring(0, 2);
                                    info4.bType = this.SNPTypeStringToByteByPN(str3);
                                    if (info4.bType == c_2Null)
                                    {
                                        info4.strType = "--";
                                        this.m_GVLociInfoList[k - 1].NullTypeCount++;
                                    }
                                    else
                                    {
                                        info4.strType = str3;
                                        if (info4.bType > c_CZ)
                                        {
                                            this.m_GVLociInfoList[k - 1].HybridTypeCount++;
                                        }
                                    }
                                    this.m_GVLociInfoList[k - 1].LociInfo.Add(info4);
                                }
                            }
                            num++;
                        }
                    }
                    else
                    {
                        // SSR with loci in rows: the same column-to-sample mapping as the SNP
                        // branch above, with the SSR missing-value and allele parsing.
                        while ((str = reader.ReadLine()) != null)
                        {
                            if (num == 0)
                            {
                                strArray2 = str.Split(new char[] { ',' });
                                for (int m = 1; m < strArray2.Length; m++)
                                {
                                    DataInfo info5 = new DataInfo {
                                        SampleName = strArray2[m].Trim(),
                                        LociInfo = new List<LociInfo>()
                                    };
                                    this.m_GVLociInfoList.Add(info5);
                                }
                            }
                            else
                            {
                                strArray3 = str.Split(new char[] { ',' });
                                if (!strArray3[1].Contains("/"))
                                {
                                    flag = false;
                                    break;
                                }
                                for (int n = 1; n < strArray3.Length; n++)
                                {
                                    LociInfo info6 = new LociInfo {
                                        Name = strArray3[0].Trim()
                                    };
                                    info6.iType = new int[2];
                                    string s = strArray3[n].Trim();
                                    bool flag2 = false;
                                    for (int num6 = 0; num6 < this.m_NULLValueSign.Count; num6++)
                                    {
                                        if (s == this.m_NULLValueSign[num6])
                                        {
                                            info6.strType = "";
                                            this.m_GVLociInfoList[n - 1].NullTypeCount++;
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                    if (!flag2)
                                    {
                                        info6.strType = s;
                                        info6.iType[0] = Convert.ToInt32(s.Substring(0, s.IndexOf("/")));
                                        info6.iType[1] = Convert.ToInt32(s.Substring(s.IndexOf("/") + 1, (s.Length - s.IndexOf("/")) - 1));
                                    }
                                    this.m_GVLociInfoList[n - 1].LociInfo.Add(info6);
                                }
                            }
                            num++;
                        }
                    }
                    // The summary list takes its locus names and count from the first sample. With
                    // no sample rows at all, m_GVLociInfoList[0] throws and the catch reports a
                    // read error.
                    if (flag)
                    {
                        for (int num4 = 0; num4 < this.m_GVLociInfoList[0].LociInfo.Count; num4++)
                        {
                            LociInfo info10 = this.m_GVLociInfoList[0].LociInfo[num4];
                            LociSummaryInfo item = new LociSummaryInfo {
                                Name = info10.Name
                            };
                            this.m_LociSummary.Add(item);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Data don't match marker type, please change another source！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Clearing the path text is what stops btnOK_Click from running on the
                        // lists left partly filled by this aborted load.
                        this.txtDataFilePath.Text = "";
                        this.panel1.Enabled = true;
                        this.panel2.Enabled = true;
                        this.btnOpenDataCSV.Focus();
                    }
                    reader.Close();
                }
                else
                {
                    MessageBox.Show("File not exit, please change another source！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.txtDataFilePath.Text = "";
                    this.panel1.Enabled = true;
                    this.panel2.Enabled = true;
                    this.btnOpenDataCSV.Focus();
                }
                this.Cursor = Cursors.Default;
            }
            catch
            {
                if (reader != null)
                {
                    reader.Close();
                }
                this.Cursor = Cursors.Default;
                MessageBox.Show("Reading file error, please contract designer！", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtDataFilePath.Text = "";
                this.panel1.Enabled = true;
                this.panel2.Enabled = true;
                this.btnOpenDataCSV.Focus();
            }
        }

        /// <summary>
        /// Reads the combination file. It has no header: every line, the first included, becomes
        /// one combination whose column 0 is its name and whose other non-blank cells are locus
        /// indexes. The marker and layout panels are not touched here.
        /// </summary>
        private void btnOpenLociCSV_Click(object sender, EventArgs e)
        {
            this.ofdOpenDataSource.Filter = "CSV file(*.csv)|*.csv|all file(*.*)|*.*";
            this.ofdOpenDataSource.RestoreDirectory = true;
            this.ofdOpenDataSource.FilterIndex = 1;
            if (this.ofdOpenDataSource.ShowDialog() == DialogResult.OK)
            {
                this.m_ExcelPath = this.ofdOpenDataSource.FileName;
                this.txtLociFilePath.Text = this.m_ExcelPath;
            }
            else
            {
                this.m_ExcelPath = "";
                this.txtLociFilePath.Text = "";
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            int num = 0;
            StreamReader reader = null;
            try
            {
                string str;
                // The list is replaced before the existence check, so a missing or failing file
                // leaves it empty or partly filled rather than keeping the previous combinations.
                this.m_SelectedLociIndexList = new List<CheckLociInfo>();
                if (File.Exists(this.m_ExcelPath))
                {
                    reader = new StreamReader(this.m_ExcelPath);
                    string[] strArray = new string[1];
                    while ((str = reader.ReadLine()) != null)
                    {
                        strArray = str.Split(new char[] { ',' });
                        CheckLociInfo item = new CheckLociInfo {
                            LCName = strArray[0].Trim(),
                            SelLociNo = new List<int>(),
                            UnIdentifySampleName = new List<string>()
                        };
                        for (int i = 1; i < strArray.Length; i++)
                        {
                            // Blank cells are skipped, so rows of different lengths padded with
                            // trailing commas still work.
                            if (strArray[i].Trim() != "")
                            {
                                item.SelLociNo.Add(Convert.ToInt32(strArray[i].Trim()));
                            }
                        }
                        this.m_SelectedLociIndexList.Add(item);
                        num++;
                    }
                    reader.Close();
                }
                else
                {
                    MessageBox.Show("File not exit, please change another source！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.txtLociFilePath.Text = "";
                    this.btnOpenLociCSV.Focus();
                }
            }
            catch
            {
                if (reader != null)
                {
                    reader.Close();
                }
                this.Cursor = Cursors.Default;
                MessageBox.Show("Reading file error, please contract designer！", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtLociFilePath.Text = "";
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// mlstRT holds groups of identical samples. RepeatType is a group's size and TypeCount is
        /// how many groups have that size. The result is 1 minus the share of sample pairs that are
        /// identical. Example with 5 samples, one pair identical and three unique: groups {2,1} and
        /// {1,3}; identical = C(2,2)·1 + C(1,2)·3 = 1; total = 2 + 3 = 5; result = 1 − 1/10 = 0.9.
        /// </summary>
        public static double CalProbabilityofVarietyIdentity(List<RepeatTypeInfo> mlstRT)
        {
            double identicalPairs = 0.0;
            int sampleCount = 0;
            for (int i = 0; i < mlstRT.Count; i++)
            {
                identicalPairs += CalCombinationCount(mlstRT[i].RepeatType, 2) * CalCombinationCount(mlstRT[i].TypeCount, 1);
                sampleCount += mlstRT[i].RepeatType * mlstRT[i].TypeCount;
            }
            // The ratio is taken in double, but both counts come from int arithmetic in
            // CalCombinationCount.
            return 1.0 - (identicalPairs / CalCombinationCount(sampleCount, 2));
        }

        /// <summary>
        /// Forms the falling product m·(m−1)…(m−n+1) and divides it by n!, all in int, with the
        /// product built before the division. For n &gt; 30 it returns -1. C(5,2): 4·5 = 20, 20/2 =
        /// 10. C(1,2): 0·1 = 0, so groups of size 1 add no pairs, and C(x,1) = x.
        /// </summary>
        public static int CalCombinationCount(int m, int n)
        {
            if (n > 30)
            {
                return -1;
            }
            int num = 1;
            int num2 = 1;
            for (int i = (m - n) + 1; i <= m; i++)
            {
                num *= i;
            }
            for (int j = 1; j <= n; j++)
            {
                num2 *= j;
            }
            return (num / num2);
        }

        /// <summary>
        /// C-VDP: 1 minus the share of sample pairs that are indistinct, meaning they differ at
        /// fewer than m_ThresholdLociCount loci. With 5 samples, orderedPairs = 20 (each pair
        /// counted twice) over 10 pairs. If 2 pairs are indistinct, the score is 1 - 4/20 = 0.8.
        /// </summary>
        private double CVDPForLC(int[] mElementIndexs)
        {
            int length = this.m_GVLociInfoList.Count;
            // With only one sample this is 0, and because the final division is done in double the
            // result is NaN rather than an exception.
            int orderedPairs = length * (length - 1);
            int indistinctPairs = 0;
            int lociCount = mElementIndexs.Length;
            if (this.rdbSNP.Checked)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = i + 1; j < length; j++)
                    {
                        int diffLoci = 0;
                        for (int k = 0; k < lociCount; k++)
                        {
                            if (this.SNPLocusDiffers(i, j, mElementIndexs[k]))
                            {
                                diffLoci++;
                            }
                        }
                        // With a threshold of 0 no pair can be indistinct, so the score is 1.
                        if (diffLoci < this.m_ThresholdLociCount)
                        {
                            indistinctPairs++;
                        }
                    }
                }
            }
            else
            {
                for (int m = 0; m < length; m++)
                {
                    for (int n = m + 1; n < length; n++)
                    {
                        int diffLoci = 0;
                        for (int k = 0; k < lociCount; k++)
                        {
                            if (this.SSRLocusDiffers(m, n, mElementIndexs[k]))
                            {
                                diffLoci++;
                            }
                        }
                        if (diffLoci < this.m_ThresholdLociCount)
                        {
                            indistinctPairs++;
                        }
                    }
                }
            }
            return 1.0 - ((Convert.ToDouble(indistinctPairs) * 2.0) / orderedPairs);
        }

        /// <summary>
        /// SNP loci differ when the two samples' codes differ. A locus with a missing call (code 1)
        /// in either sample never counts as a difference.
        /// </summary>
        private bool SNPLocusDiffers(int i, int j, int locus)
        {
            // The codes are read from the dense array, so SetSNPbytTypeForLC must have run for the
            // current data.
            byte typeI = this.m_SNPbytTypeForLC[i, locus];
            byte typeJ = this.m_SNPbytTypeForLC[j, locus];
            return ((typeI != typeJ) && (typeI != c_2Null)) && (typeJ != c_2Null);
        }

        /// <summary>
        /// SSR loci differ when both the straight and the crossed pairing of alleles have a
        /// distance over m_DiffGBCount bp. The cross comparisons make the allele order within a
        /// genotype irrelevant. A missing SSR call keeps iType {0,0}, so it is compared as
        /// alleles of size 0.
        /// </summary>
        private bool SSRLocusDiffers(int m, int n, int locus)
        {
            int num15 = Math.Abs(this.m_SSRintTypeForLC[m, locus, 0] - this.m_SSRintTypeForLC[n, locus, 0]);
            int num16 = Math.Abs(this.m_SSRintTypeForLC[m, locus, 1] - this.m_SSRintTypeForLC[n, locus, 1]);
            int num17 = Math.Abs(this.m_SSRintTypeForLC[m, locus, 0] - this.m_SSRintTypeForLC[n, locus, 1]);
            int num18 = Math.Abs(this.m_SSRintTypeForLC[m, locus, 1] - this.m_SSRintTypeForLC[n, locus, 0]);
            // Example with m_DiffGBCount 0: 188/266 against 266/188 gives straight distances 78
            // and 78 but crossed distances 0 and 0, so the locus does not differ. With tolerance
            // 2, 190/266 against 188/266 gives straight distances 2 and 0, neither above 2, so it
            // does not differ either.
            return ((num15 > this.m_DiffGBCount) || (num16 > this.m_DiffGBCount)) && ((num17 > this.m_DiffGBCount) || (num18 > this.m_DiffGBCount));
        }

        /// <summary>
        /// Index 1 is P-VDP, which compares genotype text exactly and never reads the bp tolerance,
        /// so the box is fixed at 0 and locked while it is chosen.
        /// </summary>
        private void cmbVarietyIdentifyMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbVarietyIdentifyMethod.SelectedIndex == 1)
            {
                this.txtDiffGBCount.Text = "0";
                this.txtDiffGBCount.Enabled = false;
            }
            else
            {
                this.txtDiffGBCount.Enabled = true;
            }
        }

        /// <summary>
        /// For each locus, tallies non-missing codes into three slots: slot 1 takes the first
        /// heterozygous code, and slots 0 and 2 take the first two distinct homozygous codes. DP =
        /// 1 − Σcount²/n², where n is the number of non-missing samples. Example with 10 samples, 1
        /// missing, 5 AA, 3 GG and 1 AT: n = 9, Σ = 25 + 9 + 1 = 35, DP = 1 − 35/81 ≈ 0.568,
        /// MissingRate = 0.1.
        /// </summary>
        private bool CountBySNPLoci()
        {
            try
            {
                int count = this.m_GVLociInfoList.Count;
                for (int i = 0; i < this.m_LociSummary.Count; i++)
                {
                    double num2;
                    LociSummaryInfo info = this.m_LociSummary[i];
                    // LociTypeInfo is a struct, so each slot starts with Type 0 and Count 0; Type
                    // 0 is what marks a slot as still free.
                    LociTypeInfo[] infoArray = new LociTypeInfo[3];
                    int num3 = 0;
                    for (int j = 0; j < count; j++)
                    {
                        byte bType = this.m_GVLociInfoList[j].LociInfo[i].bType;
                        if (bType == c_2Null)
                        {
                            num3++;
                            continue;
                        }
                        if (bType > c_CZ)
                        {
                            // A second, different heterozygous code matches neither test below and
                            // is left out of the tally, though it still counts toward n.
                            if (infoArray[1].Type == 0)
                            {
                                infoArray[1].Type = bType;
                                infoArray[1].Count++;
                                continue;
                            }
                            if (infoArray[1].Type == bType)
                            {
                                infoArray[1].Count++;
                            }
                            continue;
                        }
                        if (infoArray[0].Type == 0)
                        {
                            infoArray[0].Type = bType;
                            infoArray[0].Count++;
                            continue;
                        }
                        if (infoArray[0].Type == bType)
                        {
                            infoArray[0].Count++;
                            continue;
                        }
                        // A homozygous code that differs from slot 0 goes to slot 2; a third
                        // distinct homozygous code is not tallied.
                        if (infoArray[2].Type == 0)
                        {
                            infoArray[2].Type = bType;
                            infoArray[2].Count++;
                            continue;
                        }
                        if (infoArray[2].Type == bType)
                        {
                            infoArray[2].Count++;
                        }
                    }
                    num2 = count - num3;
                    info.MissingRate = Convert.ToDouble(num3) / count;
                    // If every sample is missing at this locus, n is 0 and DP becomes NaN in
                    // double arithmetic.
                    info.DP = 1.0 - ((((1.0 * infoArray[0].Count) * infoArray[0].Count) + ((1.0 * infoArray[1].Count) * infoArray[1].Count)) + ((1.0 * infoArray[2].Count) * infoArray[2].Count)) / (num2 * num2);
                }
                return true;
            }
            catch
            {
                MessageBox.Show("SNP Loci statistics error, please contact designer！", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Same statistic as CountBySNPLoci, but genotypes are the raw call texts, grouped by exact
        /// string with no slot limit. "188/266" and "266/188" therefore count as two genotypes
        /// here, while SSRLocusDiffers treats them as equal. Missing calls have strType "" and are
        /// excluded from n.
        /// </summary>
        private void CountBySSRLoci()
        {
            try
            {
                int count = this.m_GVLociInfoList.Count;
                for (int i = 0; i < this.m_LociSummary.Count; i++)
                {
                    LociSummaryInfo info = this.m_LociSummary[i];
                    AlleleInfo info2 = new AlleleInfo();
                    GenotypeInfo info3 = new GenotypeInfo();
                    info2.AlleleNameList = new List<int>();
                    info2.AlleleCountList = new List<int>();
                    info3.GNameList = new List<string>();
                    info3.GCountList = new List<int>();
                    double num2 = 0.0;
                    double num3 = 0.0;
                    double num4 = 0.0;
                    for (int j = 0; j < count; j++)
                    {
                        int num6;
                        int num7;
                        string strType = this.m_GVLociInfoList[j].LociInfo[i].strType;
                        if (strType != "")
                        {
                            num6 = info3.GNameList.Count;
                            if (num6 == 0)
                            {
                                info3.GNameList.Add(strType);
                                info3.GCountList.Add(1);
                            }
                            else
                            {
                                // num7 counts the stored genotypes that differ from this call; if
                                // it equals the list size, no match was found and a new genotype
                                // is added with count 1.
                                num7 = 0;
                                for (int k = 0; k < num6; k++)
                                {
                                    if (info3.GNameList[k] != strType)
                                    {
                                        num7++;
                                    }
                                    else
                                    {
                                        info3.GCountList[k]++;
                                    }
                                }
                                if (num7 == num6)
                                {
                                    info3.GNameList.Add(strType);
                                    info3.GCountList.Add(1);
                                }
                            }
                            continue;
                        }
                        num2 += 1.0;
                    }
                    // n is the number of non-missing samples, e.g. 10 samples with 2 missing gives
                    // n = 8 and MissingRate 0.2.
                    num3 = count - num2;
                    info.MissingRate = num2 / count;
                    for (int m = 0; m < info3.GNameList.Count; m++)
                    {
                        // The squared count is an int product; the division by n² happens in
                        // double.
                        num4 += (info3.GCountList[m] * info3.GCountList[m]) / (num3 * num3);
                    }
                    info.DP = 1.0 - num4;
                }
            }
            catch
            {
                MessageBox.Show("SSR Loci statistics error, please contact designer！", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Item order fixes the indexes that LociCombinationCheck switches on: 0 TDP, 1 P-VDP, 2
        /// C-VDP, 3 R-VDP. R-VDP is preselected. Setting the radio buttons fires their
        /// CheckedChanged handlers, which set up the SSR panel and the threshold boxes.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            this.cmbVarietyIdentifyMethod.Items.Add("TDP");
            this.cmbVarietyIdentifyMethod.Items.Add("P-VDP");
            this.cmbVarietyIdentifyMethod.Items.Add("C-VDP");
            this.cmbVarietyIdentifyMethod.Items.Add("R-VDP");
            this.cmbVarietyIdentifyMethod.SelectedIndex = 3;
            this.rdbSNP.Checked = true;
            this.rdbRowLociColumnSamples.Checked = true;
            this.rdbThresholdLociCount.Checked = true;
            this.m_NULLValueSign = new List<string>();
            // Missing-call texts for SSR cells; they must match the trimmed cell exactly.
            this.m_NULLValueSign.Add("?/?");
            this.m_NULLValueSign.Add("*/*");
            this.m_NULLValueSign.Add("-/-");
            this.m_NULLValueSign.Add("/");
            this.txtDiffGBCount.Text = "0";
            this.txtThresholdLociRate.Text = "0.05";
            this.txtThresholdLociCount.Text = "1";
        }

        /// <summary>
        /// Creates, lays out and wires up the form's controls; the only behavior here is the event
        /// subscriptions that connect the handlers in this class.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMain));
            this.panel2 = new Panel();
            this.rdbRowLociColumnSamples = new RadioButton();
            this.rdbRowSamplesColumnLoci = new RadioButton();
            this.label4 = new Label();
            this.labLociFilePath = new Label();
            this.txtLociFilePath = new TextBox();
            this.btnOpenLociCSV = new Button();
            this.btnOpenDataCSV = new Button();
            this.label1 = new Label();
            this.txtDataFilePath = new TextBox();
            this.plScanMethod = new Panel();
            this.label6 = new Label();
            this.rdbThresholdLociCount = new RadioButton();
            this.rdbThresholdLociRate = new RadioButton();
            this.txtThresholdLociCount = new TextBox();
            this.txtThresholdLociRate = new TextBox();
            this.cmbVarietyIdentifyMethod = new ComboBox();
            this.panel1 = new Panel();
            this.rdbSSR = new RadioButton();
            this.rdbSNP = new RadioButton();
            this.label2 = new Label();
            this.btnOpenResultFolder = new Button();
            this.btnExit = new Button();
            this.btnOK = new Button();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.tlabCalTimeSpan = new ToolStripStatusLabel();
            this.ofdOpenDataSource = new OpenFileDialog();
            this.labMissingDataFormat = new Label();
            this.labDiffGB = new Label();
            this.txtDiffGBCount = new TextBox();
            this.label5 = new Label();
            this.plSSRsetting = new Panel();
            this.label3 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label9 = new Label();
            this.panel2.SuspendLayout();
            this.plScanMethod.SuspendLayout();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.plSSRsetting.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            base.SuspendLayout();
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.rdbRowLociColumnSamples);
            this.panel2.Controls.Add(this.rdbRowSamplesColumnLoci);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.panel2.Location = new Point(0x73, 0x65);
            this.panel2.Margin = new Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x2df, 80);
            this.panel2.TabIndex = 140;
            this.rdbRowLociColumnSamples.AutoSize = true;
            this.rdbRowLociColumnSamples.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rdbRowLociColumnSamples.Location = new Point(0xd9, 8);
            this.rdbRowLociColumnSamples.Margin = new Padding(4);
            this.rdbRowLociColumnSamples.Name = "rdbRowLociColumnSamples";
            this.rdbRowLociColumnSamples.Size = new Size(0x142, 0x19);
            this.rdbRowLociColumnSamples.TabIndex = 0x83;
            this.rdbRowLociColumnSamples.TabStop = true;
            this.rdbRowLociColumnSamples.Text = "Loci in Rows and Samples in Columns";
            this.rdbRowLociColumnSamples.UseVisualStyleBackColor = true;
            this.rdbRowSamplesColumnLoci.AutoSize = true;
            this.rdbRowSamplesColumnLoci.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rdbRowSamplesColumnLoci.Location = new Point(0xd9, 0x2c);
            this.rdbRowSamplesColumnLoci.Margin = new Padding(4);
            this.rdbRowSamplesColumnLoci.Name = "rdbRowSamplesColumnLoci";
            this.rdbRowSamplesColumnLoci.Size = new Size(0x142, 0x19);
            this.rdbRowSamplesColumnLoci.TabIndex = 130;
            this.rdbRowSamplesColumnLoci.TabStop = true;
            this.rdbRowSamplesColumnLoci.Text = "Samples in Rows and Loci in Columns";
            this.rdbRowSamplesColumnLoci.UseVisualStyleBackColor = true;
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(15, 10);
            this.label4.Margin = new Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x79, 0x15);
            this.label4.TabIndex = 0x81;
            this.label4.Text = "Data Structure:";
            this.labLociFilePath.AutoSize = true;
            this.labLociFilePath.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labLociFilePath.Location = new Point(4, 0x33);
            this.labLociFilePath.Margin = new Padding(4, 0, 4, 0);
            this.labLociFilePath.Name = "labLociFilePath";
            this.labLociFilePath.Size = new Size(0xa2, 0x15);
            this.labLociFilePath.TabIndex = 0x8a;
            this.labLociFilePath.Text = "Loci File Path (.csv)";
            this.txtLociFilePath.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtLociFilePath.Location = new Point(0xc6, 0x30);
            this.txtLociFilePath.Margin = new Padding(4);
            this.txtLociFilePath.Name = "txtLociFilePath";
            this.txtLociFilePath.ReadOnly = true;
            this.txtLociFilePath.Size = new Size(0x1a8, 0x1c);
            this.txtLociFilePath.TabIndex = 0x8b;
            this.btnOpenLociCSV.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnOpenLociCSV.Location = new Point(630, 0x2d);
            this.btnOpenLociCSV.Margin = new Padding(4);
            this.btnOpenLociCSV.Name = "btnOpenLociCSV";
            this.btnOpenLociCSV.Size = new Size(0x53, 0x1f);
            this.btnOpenLociCSV.TabIndex = 0x89;
            this.btnOpenLociCSV.Text = "Open";
            this.btnOpenLociCSV.UseVisualStyleBackColor = true;
            this.btnOpenLociCSV.Click += new EventHandler(this.btnOpenLociCSV_Click);
            this.btnOpenDataCSV.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnOpenDataCSV.Location = new Point(630, 11);
            this.btnOpenDataCSV.Margin = new Padding(4);
            this.btnOpenDataCSV.Name = "btnOpenDataCSV";
            this.btnOpenDataCSV.Size = new Size(0x53, 30);
            this.btnOpenDataCSV.TabIndex = 0x86;
            this.btnOpenDataCSV.Text = "Open";
            this.btnOpenDataCSV.UseVisualStyleBackColor = true;
            this.btnOpenDataCSV.Click += new EventHandler(this.btnOpenDataCSV_Click);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(4, 0x11);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xa2, 0x15);
            this.label1.TabIndex = 0x87;
            this.label1.Text = "Data File Path (.csv)";
            this.txtDataFilePath.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtDataFilePath.Location = new Point(0xc6, 13);
            this.txtDataFilePath.Margin = new Padding(4);
            this.txtDataFilePath.Name = "txtDataFilePath";
            this.txtDataFilePath.ReadOnly = true;
            this.txtDataFilePath.Size = new Size(0x1a8, 0x1c);
            this.txtDataFilePath.TabIndex = 0x88;
            this.plScanMethod.BorderStyle = BorderStyle.FixedSingle;
            this.plScanMethod.Controls.Add(this.label6);
            this.plScanMethod.Controls.Add(this.rdbThresholdLociCount);
            this.plScanMethod.Controls.Add(this.rdbThresholdLociRate);
            this.plScanMethod.Controls.Add(this.txtThresholdLociCount);
            this.plScanMethod.Controls.Add(this.txtThresholdLociRate);
            this.plScanMethod.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.plScanMethod.Location = new Point(0x73, 0x117);
            this.plScanMethod.Margin = new Padding(4);
            this.plScanMethod.Name = "plScanMethod";
            this.plScanMethod.Size = new Size(0x2df, 0x52);
            this.plScanMethod.TabIndex = 0x8d;
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label6.Location = new Point(4, 0x10);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0xca, 0x15);
            this.label6.TabIndex = 0x88;
            this.label6.Text = "Variety Threshold Setting:";
            this.rdbThresholdLociCount.AutoSize = true;
            this.rdbThresholdLociCount.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rdbThresholdLociCount.Location = new Point(0xec, 0x30);
            this.rdbThresholdLociCount.Margin = new Padding(4);
            this.rdbThresholdLociCount.Name = "rdbThresholdLociCount";
            this.rdbThresholdLociCount.Size = new Size(0xed, 0x19);
            this.rdbThresholdLociCount.TabIndex = 0x87;
            this.rdbThresholdLociCount.TabStop = true;
            this.rdbThresholdLociCount.Text = "Number of Different Loci <";
            this.rdbThresholdLociCount.UseVisualStyleBackColor = true;
            this.rdbThresholdLociCount.CheckedChanged += new EventHandler(this.rdbThresholdLociRate_CheckedChanged);
            this.rdbThresholdLociRate.AutoSize = true;
            this.rdbThresholdLociRate.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rdbThresholdLociRate.Location = new Point(0xec, 14);
            this.rdbThresholdLociRate.Margin = new Padding(4);
            this.rdbThresholdLociRate.Name = "rdbThresholdLociRate";
            this.rdbThresholdLociRate.Size = new Size(0x102, 0x19);
            this.rdbThresholdLociRate.TabIndex = 0x86;
            this.rdbThresholdLociRate.TabStop = true;
            this.rdbThresholdLociRate.Text = "Percentage of Different Loci <";
            this.rdbThresholdLociRate.UseVisualStyleBackColor = true;
            this.rdbThresholdLociRate.CheckedChanged += new EventHandler(this.rdbThresholdLociRate_CheckedChanged);
            this.txtThresholdLociCount.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtThresholdLociCount.Location = new Point(0x20f, 0x2f);
            this.txtThresholdLociCount.Margin = new Padding(4);
            this.txtThresholdLociCount.Name = "txtThresholdLociCount";
            this.txtThresholdLociCount.Size = new Size(0x67, 0x1c);
            this.txtThresholdLociCount.TabIndex = 0x73;
            this.txtThresholdLociCount.Text = "1";
            this.txtThresholdLociRate.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtThresholdLociRate.Location = new Point(0x20f, 13);
            this.txtThresholdLociRate.Margin = new Padding(4);
            this.txtThresholdLociRate.Name = "txtThresholdLociRate";
            this.txtThresholdLociRate.Size = new Size(0x67, 0x1c);
            this.txtThresholdLociRate.TabIndex = 0x71;
            this.txtThresholdLociRate.Text = "0.05";
            this.cmbVarietyIdentifyMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVarietyIdentifyMethod.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmbVarietyIdentifyMethod.FormattingEnabled = true;
            this.cmbVarietyIdentifyMethod.Location = new Point(0x198, 8);
            this.cmbVarietyIdentifyMethod.Margin = new Padding(4);
            this.cmbVarietyIdentifyMethod.Name = "cmbVarietyIdentifyMethod";
            this.cmbVarietyIdentifyMethod.Size = new Size(0x67, 0x1c);
            this.cmbVarietyIdentifyMethod.TabIndex = 0x75;
            this.cmbVarietyIdentifyMethod.SelectedIndexChanged += new EventHandler(this.cmbVarietyIdentifyMethod_SelectedIndexChanged);
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rdbSSR);
            this.panel1.Controls.Add(this.rdbSNP);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.panel1.Location = new Point(0x73, 50);
            this.panel1.Margin = new Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x2df, 0x2b);
            this.panel1.TabIndex = 0x8e;
            this.rdbSSR.AutoSize = true;
            this.rdbSSR.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rdbSSR.Location = new Point(0xd9, 8);
            this.rdbSSR.Margin = new Padding(4);
            this.rdbSSR.Name = "rdbSSR";
            this.rdbSSR.Size = new Size(0xd2, 0x19);
            this.rdbSSR.TabIndex = 0x83;
            this.rdbSSR.TabStop = true;
            this.rdbSSR.Text = "SSR/STR (e.g.188/266)";
            this.rdbSSR.UseVisualStyleBackColor = true;
            this.rdbSSR.CheckedChanged += new EventHandler(this.rdbSSR_CheckedChanged);
            this.rdbSNP.AutoSize = true;
            this.rdbSNP.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rdbSNP.Location = new Point(0x1c5, 8);
            this.rdbSNP.Margin = new Padding(4);
            this.rdbSNP.Name = "rdbSNP";
            this.rdbSNP.Size = new Size(0x103, 0x19);
            this.rdbSNP.TabIndex = 130;
            this.rdbSNP.TabStop = true;
            this.rdbSNP.Text = "SNP/InDel (e.g.AT,CG or AB)";
            this.rdbSNP.UseVisualStyleBackColor = true;
            this.rdbSNP.CheckedChanged += new EventHandler(this.rdbSSR_CheckedChanged);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(15, 10);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x6e, 0x15);
            this.label2.TabIndex = 0x81;
            this.label2.Text = "Marker Type:";
            this.btnOpenResultFolder.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnOpenResultFolder.Location = new Point(0x1de, 0x1dc);
            this.btnOpenResultFolder.Margin = new Padding(4);
            this.btnOpenResultFolder.Name = "btnOpenResultFolder";
            this.btnOpenResultFolder.Size = new Size(0xeb, 0x31);
            this.btnOpenResultFolder.TabIndex = 0x91;
            this.btnOpenResultFolder.Text = "Open Result Folder";
            this.btnOpenResultFolder.UseVisualStyleBackColor = true;
            this.btnOpenResultFolder.Click += new EventHandler(this.btnOpenResultFolder_Click);
            this.btnExit.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnExit.Location = new Point(0x2d1, 0x1dc);
            this.btnExit.Margin = new Padding(4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(0x6b, 0x31);
            this.btnExit.TabIndex = 0x90;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.btnOK.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnOK.Location = new Point(0x16b, 0x1dc);
            this.btnOK.Margin = new Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x6b, 0x31);
            this.btnOK.TabIndex = 0x8f;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel1, this.tlabCalTimeSpan });
            this.statusStrip1.Location = new Point(0, 0x21e);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new Padding(1, 0, 0x13, 0);
            this.statusStrip1.Size = new Size(0x373, 0x1a);
            this.statusStrip1.TabIndex = 0x92;
            this.statusStrip1.Text = "statusStrip1";
            this.toolStripStatusLabel1.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(0x21f, 0x15);
            this.toolStripStatusLabel1.Text = "©2020 Example Lab, Designer: Example Author, E-mail: author@mail.example";
            this.tlabCalTimeSpan.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tlabCalTimeSpan.ForeColor = Color.Red;
            this.tlabCalTimeSpan.Name = "tlabCalTimeSpan";
            this.tlabCalTimeSpan.Size = new Size(0, 0x15);
            this.ofdOpenDataSource.FileName = "openFileDialog1";
            this.ofdOpenDataSource.Title = "Open File";
            this.labMissingDataFormat.AutoSize = true;
            this.labMissingDataFormat.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labMissingDataFormat.ForeColor = Color.Blue;
            this.labMissingDataFormat.Location = new Point(0x81, 0x12);
            this.labMissingDataFormat.Name = "labMissingDataFormat";
            this.labMissingDataFormat.Size = new Size(0x9e, 0x15);
            this.labMissingDataFormat.TabIndex = 0x93;
            this.labMissingDataFormat.Text = "Missing data format";
            this.labDiffGB.AutoSize = true;
            this.labDiffGB.Location = new Point(4, 14);
            this.labDiffGB.Margin = new Padding(4, 0, 4, 0);
            this.labDiffGB.Name = "labDiffGB";
            this.labDiffGB.Size = new Size(372, 0x15);
            this.labDiffGB.TabIndex = 0x99;
            this.labDiffGB.Text = "Base-pairs Number of Different Allele for SSR >";
            this.txtDiffGBCount.Location = new Point(411, 11);
            this.txtDiffGBCount.Margin = new Padding(4);
            this.txtDiffGBCount.Name = "txtDiffGBCount";
            this.txtDiffGBCount.Size = new Size(0x67, 0x1c);
            this.txtDiffGBCount.TabIndex = 0x9a;
            this.txtDiffGBCount.Text = "0";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x20a, 15);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(30, 0x15);
            this.label5.TabIndex = 0x9c;
            this.label5.Text = "bp";
            this.plSSRsetting.BorderStyle = BorderStyle.FixedSingle;
            this.plSSRsetting.Controls.Add(this.labDiffGB);
            this.plSSRsetting.Controls.Add(this.txtDiffGBCount);
            this.plSSRsetting.Controls.Add(this.label5);
            this.plSSRsetting.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.plSSRsetting.Location = new Point(0x73, 420);
            this.plSSRsetting.Margin = new Padding(4);
            this.plSSRsetting.Name = "plSSRsetting";
            this.plSSRsetting.Size = new Size(0x2df, 0x2b);
            this.plSSRsetting.TabIndex = 0x9e;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(4, 11);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x179, 0x15);
            this.label3.TabIndex = 0x9d;
            this.label3.Text = "Appraisal Index for Loci Combination Screening:";
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Cyan;
            this.label7.Font = new Font("Times New Roman", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label7.Location = new Point(0x12, 0x39);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x48, 0x1b);
            this.label7.TabIndex = 0x9f;
            this.label7.Text = "Step 1";
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Cyan;
            this.label8.Font = new Font("Times New Roman", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label8.Location = new Point(0x12, 0x70);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x48, 0x1b);
            this.label8.TabIndex = 160;
            this.label8.Text = "Step 2";
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtDataFilePath);
            this.panel3.Controls.Add(this.btnOpenDataCSV);
            this.panel3.Controls.Add(this.btnOpenLociCSV);
            this.panel3.Controls.Add(this.txtLociFilePath);
            this.panel3.Controls.Add(this.labLociFilePath);
            this.panel3.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.panel3.Location = new Point(0x73, 0xbd);
            this.panel3.Margin = new Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0x2df, 0x52);
            this.panel3.TabIndex = 0xa1;
            this.panel4.BorderStyle = BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.label3);
            this.panel4.Controls.Add(this.cmbVarietyIdentifyMethod);
            this.panel4.Font = new Font("Times New Roman", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.panel4.Location = new Point(0x73, 0x171);
            this.panel4.Margin = new Padding(4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(0x2df, 0x2b);
            this.panel4.TabIndex = 0xa2;
            this.label10.AutoSize = true;
            this.label10.BackColor = Color.Cyan;
            this.label10.Font = new Font("Times New Roman", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label10.Location = new Point(0x12, 0xcb);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x48, 0x1b);
            this.label10.TabIndex = 0xa3;
            this.label10.Text = "Step 3";
            this.label11.AutoSize = true;
            this.label11.BackColor = Color.Tomato;
            this.label11.Font = new Font("Times New Roman", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label11.Location = new Point(0x12, 0x177);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x48, 0x1b);
            this.label11.TabIndex = 0xa6;
            this.label11.Text = "Step 5";
            this.label12.AutoSize = true;
            this.label12.BackColor = Color.Cyan;
            this.label12.Font = new Font("Times New Roman", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label12.Location = new Point(0x12, 0x124);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x48, 0x1b);
            this.label12.TabIndex = 0xa5;
            this.label12.Text = "Step 4";
            this.label9.AutoSize = true;
            this.label9.BackColor = Color.Fuchsia;
            this.label9.Font = new Font("Times New Roman", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label9.Location = new Point(0x12, 0x1b1);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x48, 0x1b);
            this.label9.TabIndex = 0xa7;
            this.label9.Text = "Step 6";
            base.AutoScaleDimensions = new SizeF(8f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x373, 0x238);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.label12);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.panel4);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.plSSRsetting);
            base.Controls.Add(this.labMissingDataFormat);
            base.Controls.Add(this.statusStrip1);
            base.Controls.Add(this.btnOpenResultFolder);
            base.Controls.Add(this.btnExit);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.plScanMethod);
            base.Controls.Add(this.panel2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            base.Name = "FrmMain";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Variety Discrimination Power V1.0";
            base.Load += new EventHandler(this.FrmMain_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.plScanMethod.ResumeLayout(false);
            this.plScanMethod.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.plSSRsetting.ResumeLayout(false);
            this.plSSRsetting.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// P-VDP. It requires every chosen locus to have zero missing rate and returns -1
        /// otherwise, which stops the whole run in LociCombinationCheck. Each sample's genotypes at
        /// the chosen loci are concatenated: SSR strings with no separator, SNP codes (the same for
        /// either allele order) each followed by a comma. Identical concatenations
        /// are counted, then grouped by how often they repeat, for CalProbabilityofVarietyIdentity.
        /// </summary>
        private double PVDPForLC(int[] mElementIndexs)
        {
            string[] strArray = new string[this.m_GVLociInfoList.Count];
            List<string> list = new List<string>();
            List<int> list2 = new List<int>();
            List<RepeatTypeInfo> mlstRT = new List<RepeatTypeInfo>();
            int lociCount = mElementIndexs.Length;
            for (int i = 0; i < lociCount; i++)
            {
                // Any selected locus with a missing call aborts the run; the message is shown
                // once, and LociCombinationCheck stops at this combination.
                if (this.m_LociSummary[mElementIndexs[i]].MissingRate > 0.0)
                {
                    MessageBox.Show("The missing rate of the selected loci combination is greater than 0, which did not meet the requirements of P-VDP！", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1.0;
                }
            }
            for (int j = 0; j < this.m_GVLociInfoList.Count; j++)
            {
                string str = "";
                for (int k = 0; k < mElementIndexs.Length; k++)
                {
                    LociInfo info = this.m_GVLociInfoList[j].LociInfo[mElementIndexs[k]];
                    // Example for SNP: a sample with AA and AT at two loci becomes "3,33,".
                    str = str + (this.rdbSNP.Checked ? (info.bType + ",") : info.strType);
                }
                strArray[j] = str;
            }
            // Collects the distinct genotype strings in list and their sample counts in the
            // parallel list2.
            for (int m = 0; m < strArray.Length; m++)
            {
                if (list.Count == 0)
                {
                    list.Add(strArray[m]);
                    list2.Add(1);
                }
                else
                {
                    bool flag = false;
                    for (int num6 = 0; num6 < list.Count; num6++)
                    {
                        if (list[num6] == strArray[m])
                        {
                            list2[num6]++;
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        list.Add(strArray[m]);
                        list2.Add(1);
                    }
                }
            }
            // Turns the counts into size groups, e.g. counts [2,1,1,1] become {RepeatType 2,
            // TypeCount 1} and {RepeatType 1, TypeCount 3}.
            for (int n = 0; n < list2.Count; n++)
            {
                bool flag2;
                if (mlstRT.Count == 0)
                {
                    RepeatTypeInfo item = new RepeatTypeInfo {
                        RepeatType = list2[n],
                        TypeCount = 1
                    };
                    mlstRT.Add(item);
                }
                else
                {
                    flag2 = false;
                    for (int num8 = 0; num8 < mlstRT.Count; num8++)
                    {
                        if (mlstRT[num8].RepeatType == list2[n])
                        {
                            mlstRT[num8].TypeCount++;
                            flag2 = true;
                            break;
                        }
                    }
                    if (!flag2)
                    {
                        RepeatTypeInfo info3 = new RepeatTypeInfo {
                            RepeatType = list2[n],
                            TypeCount = 1
                        };
                        mlstRT.Add(info3);
                    }
                }
            }
            return CalProbabilityofVarietyIdentity(mlstRT);
        }

        /// <summary>
        /// R-VDP: the share of samples that stay identifiable. A pair counts as indistinct when it
        /// differs at fewer than m_ThresholdLociCount of the chosen loci. For each such pair whose
        /// first sample is not flagged yet, one member is flagged as unidentifiable. The result is
        /// unflagged samples / all samples: 10 samples with 2 flagged gives 0.8.
        /// </summary>
        private double RVDPForLC(int[] mElementIndexs, int mSelIndex)
        {
            int length = this.m_GVLociInfoList.Count;
            bool[] flagArray = new bool[length];
            int identifiable = 0;
            int lociCount = mElementIndexs.Length;
            if (this.rdbSNP.Checked)
            {
                for (int i = 0; i < length; i++)
                {
                    // The inner loop ends as soon as sample i is flagged; a flagged sample is also
                    // skipped as i later, so it never flags others.
                    for (int j = i + 1; (j < length) && !flagArray[i]; j++)
                    {
                        int diffLoci = 0;
                        for (int k = 0; k < lociCount; k++)
                        {
                            if (this.SNPLocusDiffers(i, j, mElementIndexs[k]))
                            {
                                diffLoci++;
                                // Reaching the threshold already makes the pair distinct, so the
                                // remaining loci are not checked.
                                if (diffLoci >= this.m_ThresholdLociCount)
                                {
                                    break;
                                }
                            }
                        }
                        if (diffLoci < this.m_ThresholdLociCount)
                        {
                            // Of the two indistinct samples, the one with more missing calls is
                            // flagged; on a tie the later sample j is flagged and the scan of i
                            // continues.
                            if (this.m_GVLociInfoList[i].NullTypeCount <= this.m_GVLociInfoList[j].NullTypeCount)
                            {
                                flagArray[j] = true;
                            }
                            else
                            {
                                flagArray[i] = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int m = 0; m < length; m++)
                {
                    for (int n = m + 1; (n < length) && !flagArray[m]; n++)
                    {
                        int diffLoci = 0;
                        for (int k = 0; k < lociCount; k++)
                        {
                            if (this.SSRLocusDiffers(m, n, mElementIndexs[k]))
                            {
                                diffLoci++;
                                if (diffLoci >= this.m_ThresholdLociCount)
                                {
                                    break;
                                }
                            }
                        }
                        if (diffLoci < this.m_ThresholdLociCount)
                        {
                            if (this.m_GVLociInfoList[m].NullTypeCount <= this.m_GVLociInfoList[n].NullTypeCount)
                            {
                                flagArray[n] = true;
                            }
                            else
                            {
                                flagArray[m] = true;
                                break;
                            }
                        }
                    }
                }
            }
            for (int num19 = 0; num19 < flagArray.Length; num19++)
            {
                if (!flagArray[num19])
                {
                    identifiable++;
                    continue;
                }
                // Flagged names are appended to this combination's list, which
                // LociCombinationCheck resets before each call.
                this.m_SelectedLociIndexList[mSelIndex].UnIdentifySampleName.Add(this.m_GVLociInfoList[num19].SampleName);
            }
            return Convert.ToDouble(identifiable) / length;
        }

        /// <summary>
        /// Wired to both marker radio buttons. It shows the bp tolerance panel and the Step 6 label
        /// only for SSR, and updates the missing-data hint.
        /// </summary>
        private void rdbSSR_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbSSR.Checked)
            {
                this.labMissingDataFormat.Text = "SSR/STR Missing Data Format: */*, ?/?, -/-, /";
                this.label9.Visible = true;
                this.plSSRsetting.Visible = true;
            }
            else
            {
                this.labMissingDataFormat.Text = "SNP/InDel Missing Data Format: **, ??, --, ---";
                this.label9.Visible = false;
                this.plSSRsetting.Visible = false;
            }
        }

        /// <summary>
        /// Wired to both threshold radio buttons; only the box of the active mode can be edited.
        /// </summary>
        private void rdbThresholdLociRate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbThresholdLociCount.Checked)
            {
                this.txtThresholdLociCount.Enabled = true;
                this.txtThresholdLociRate.Enabled = false;
            }
            else
            {
                this.txtThresholdLociCount.Enabled = false;
                this.txtThresholdLociRate.Enabled = true;
            }
        }

        /// <summary>
        /// Copies each sample's SNP codes into the dense array used by the pair comparisons. Every
        /// sample must hold at least m_LociSummary.Count loci.
        /// </summary>
        private void SetSNPbytTypeForLC()
        {
            int count = this.m_GVLociInfoList.Count;
            int lociCount = this.m_LociSummary.Count;
            this.m_SNPbytTypeForLC = new byte[count, lociCount];
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < lociCount; j++)
                {
                    LociInfo info = this.m_GVLociInfoList[i].LociInfo[j];
                    this.m_SNPbytTypeForLC[i, j] = info.bType;
                }
            }
        }

        /// <summary>
        /// Copies both allele sizes per call. It needs iType, which only the SSR loaders allocate,
        /// so it must follow a load made with SSR selected.
        /// </summary>
        private void SetSSRIntTypeForLC()
        {
            int count = this.m_GVLociInfoList.Count;
            int lociCount = this.m_LociSummary.Count;
            this.m_SSRintTypeForLC = new int[count, lociCount, 2];
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < lociCount; j++)
                {
                    LociInfo info = this.m_GVLociInfoList[i].LociInfo[j];
                    this.m_SSRintTypeForLC[i, j, 0] = info.iType[0];
                    this.m_SSRintTypeForLC[i, j, 1] = info.iType[1];
                }
            }
        }

        /// <summary>
        /// Maps a two-character genotype to its code. Mixed pairs are order-free ("AT" and "TA"
        /// both give c_AT), and any text not listed returns 0, which is neither missing nor above
        /// c_CZ.
        /// </summary>
        private byte SNPTypeStringToByteByPN(string mstrType)
        {
            byte num = 0;
            switch (mstrType)
            {
                case "**":
                case "??":
                case "--":
                case "---":
                    num = c_2Null;
                    break;

                case "AA":
                    num = c_AA;
                    break;

                case "AC":
                case "CA":
                    num = c_AC;
                    break;

                case "AG":
                case "GA":
                    num = c_AG;
                    break;

                case "AT":
                case "TA":
                    num = c_AT;
                    break;

                case "CC":
                    num = c_CC;
                    break;

                case "CG":
                case "GC":
                    num = c_CG;
                    break;

                case "CT":
                case "TC":
                    num = c_CT;
                    break;

                case "GG":
                    num = c_GG;
                    break;

                case "GT":
                case "TG":
                    num = c_GT;
                    break;

                case "TT":
                    num = c_TT;
                    break;

                case "BB":
                    num = c_BB;
                    break;

                case "AB":
                case "BA":
                    num = c_AB;
                    break;
            }
            return num;
        }

        /// <summary>
        /// Writes one row per combination, "name,VDP,unidentifiable samples...", to
        /// "&lt;method&gt;_&lt;data file name up to its first dot&gt;_&lt;timestamp&gt;.csv" in the
        /// startup folder. Any failure is reported in a message box and returns false.
        /// </summary>
        private bool WriteResultToCSV()
        {
            bool flag;
            try
            {
                FileInfo info = new FileInfo(this.txtDataFilePath.Text);
                int num = 0;
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                // A data file name without a dot makes IndexOf return -1, so Substring throws and
                // the catch reports the error.
                string path = string.Format(@"\{0}_{1}_{2}.csv", this.cmbVarietyIdentifyMethod.SelectedItem.ToString(), info.Name.Substring(0, info.Name.IndexOf(".")), timestamp);
                string str2 = Application.StartupPath + path;
                // On a name collision a counter is appended, giving "_1", "_2", and so on, until
                // an unused name is found.
                while (File.Exists(str2))
                {
                    num++;
                    path = string.Format(@"\{0}_{1}_{2}_{3}.csv", this.cmbVarietyIdentifyMethod.SelectedItem.ToString(), info.Name.Substring(0, info.Name.IndexOf(".")), timestamp, num);
                    str2 = Application.StartupPath + path;
                }
                // CreateNew fails if the file already exists; the stream is closed at once, and
                // the writer below reopens it in append mode with the system default encoding.
                FileStream stream = new FileStream(str2, FileMode.CreateNew);
                stream.Close();
                StreamWriter writer = new StreamWriter(str2, true, Encoding.Default);
                for (int i = 0; i < this.m_SelectedLociIndexList.Count; i++)
                {
                    CheckLociInfo info2 = this.m_SelectedLociIndexList[i];
                    string str3 = string.Format("{0},{1}", info2.LCName, info2.VDP.ToString());
                    for (int j = 0; j < info2.UnIdentifySampleName.Count; j++)
                    {
                        str3 = str3 + string.Format(",{0}", info2.UnIdentifySampleName[j]);
                    }
                    writer.WriteLine(str3);
                }
                writer.Close();
                flag = true;
            }
            catch (Exception exception)
            {
                string text2 = string.Format("Output csv error, please contact designer！{0}", exception.Message);
                MessageBox.Show(text2, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// For each combination, resets its unidentifiable-sample list, copies its locus indexes to
        /// an array and, in rate mode, derives the count threshold. It then computes the selected
        /// index into VDP. A result of -1 stops the loop and skips the CSV, so a failed run writes
        /// no partial file.
        /// </summary>
        private bool LociCombinationCheck()
        {
            bool flag = true;
            int num = 0;
            for (int i = 0; i < this.m_SelectedLociIndexList.Count; i++)
            {
                CheckLociInfo info = this.m_SelectedLociIndexList[i];
                info.UnIdentifySampleName = new List<string>();
                int[] numArray = new int[info.SelLociNo.Count];
                info.SelLociNo.CopyTo(numArray);
                num = info.SelLociNo.Count;
                if (!this.rdbThresholdLociCount.Checked)
                {
                    // Rounded away from zero: 10 loci × 0.05 = 0.5 gives 1, and 30 loci × 0.05 =
                    // 1.5 gives 2.
                    this.m_ThresholdLociCount = Convert.ToInt32(Math.Round(num * this.m_ThresholdLociRate, MidpointRounding.AwayFromZero));
                }
                switch (this.cmbVarietyIdentifyMethod.SelectedIndex)
                {
                    case 0:
                        info.VDP = this.TDPForLC(numArray);
                        break;

                    case 1:
                        info.VDP = this.PVDPForLC(numArray);
                        break;

                    case 2:
                        info.VDP = this.CVDPForLC(numArray);
                        break;

                    case 3:
                        info.VDP = this.RVDPForLC(numArray, i);
                        break;
                }
                // Only PVDPForLC returns -1; the other three indexes stay between 0 and 1 when the
                // data has two or more samples.
                if (info.VDP == -1.0)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                flag = this.WriteResultToCSV();
            }
            return flag;
        }

        /// <summary>
        /// TDP combines the per-locus DP values as 1 − Π(1 − DP). Example: DPs 0.5 and 0.6 give 1 −
        /// 0.5 × 0.4 = 0.8. An empty combination gives 0.
        /// </summary>
        private double TDPForLC(int[] mElementIndexs)
        {
            double num = 1.0;
            int lociCount = mElementIndexs.Length;
            for (int i = 0; i < lociCount; i++)
            {
                num *= 1.0 - this.m_LociSummary[mElementIndexs[i]].DP;
            }
            return (1.0 - num);
        }

        /// <summary>
        /// One call of one sample at one locus: strType is the text ("--" or "" when missing),
        /// bType the SNP code, and iType the two SSR allele sizes (allocated only when loading
        /// SSR).
        /// </summary>
        public class LociInfo
        {
            public string Name;
            public string strType;
            public byte bType;
            public int[] iType;
        }

        /// <summary>
        /// Per-locus statistics: MissingRate is missing calls over all samples, and DP is 1 −
        /// Σ(genotype share)² over non-missing samples.
        /// </summary>
        public class LociSummaryInfo
        {
            public string Name;
            public double MissingRate;
            public double DP;
        }

        /// <summary>
        /// One sample: its name, its calls in locus order, its missing-call count (used by R-VDP to
        /// choose which sample to flag) and its heterozygous SNP count.
        /// </summary>
        public class DataInfo
        {
            public string SampleName;
            public List<VDP.FrmMain.LociInfo> LociInfo;
            public int NullTypeCount;
            public int HybridTypeCount;
        }

        /// <summary>
        /// One combination from the loci file, together with its score and the samples R-VDP could
        /// not identify; these are written out as one CSV row.
        /// </summary>
        public class CheckLociInfo
        {
            public string LCName;
            public List<int> SelLociNo;
            public double VDP;
            public List<string> UnIdentifySampleName;
        }

        /// <summary>
        /// A group size of identical samples (RepeatType) and how many groups have that size
        /// (TypeCount).
        /// </summary>
        public class RepeatTypeInfo
        {
            public int RepeatType;
            public int TypeCount;
        }

        public class AlleleInfo
        {
            public string LociName;
            public List<int> AlleleNameList;
            public List<int> AlleleIndexList;
            public List<int> AlleleCountList;
        }

        /// <summary>
        /// Parallel lists: GCountList[k] is the number of samples whose call text equals
        /// GNameList[k].
        /// </summary>
        public class GenotypeInfo
        {
            public string LociName;
            public List<int> GCountList;
            public List<string> GNameList;
            public List<double> GFrequencyList;
        }

        /// <summary>
        /// One tally slot in CountBySNPLoci; a Type of 0 means the slot is unused.
        /// </summary>
        public struct LociTypeInfo
        {
            public byte Type;
            public int Count;
        }
    }
}
