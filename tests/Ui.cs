[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VDP.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Drives FrmMain as a user does: shows it, sets its controls and presses its buttons. Mono's
    /// modal file dialog and message boxes are answered from a timer while a click runs.
    /// </summary>
    internal sealed class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly FrmMain Form = new FrmMain();

        public readonly List<string> Messages = new List<string>();

        public Ui()
        {
            this.Form.Show();
        }

        /// <summary>
        /// Writes a CSV file whose rows are given separated by spaces.
        /// </summary>
        public static string Data(string name, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "vdp-tests", name + ".csv");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text.Replace(" ", "\n"));
            return path;
        }

        public T Get<T>(string field)
        {
            return (T) typeof(FrmMain).GetField(field, Private).GetValue(this.Form);
        }

        public void Check(string radio)
        {
            this.Get<RadioButton>(radio).Checked = true;
        }

        public void Click(string button, string file = null)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) => this.Answer(file);
            timer.Start();
            this.Get<Button>(button).PerformClick();
            timer.Dispose();
        }

        /// <summary>
        /// Opens both files, sets the threshold box and the index, presses OK and returns the rows
        /// of the result file, which it deletes.
        /// </summary>
        public string[] Run(string index, string data, string combinations, string threshold = "1")
        {
            if (data != null)
            {
                this.Click("btnOpenDataCSV", data);
            }
            this.Click("btnOpenLociCSV", combinations);
            this.Get<TextBox>(this.Get<RadioButton>("rdbThresholdLociCount").Checked ? "txtThresholdLociCount" : "txtThresholdLociRate").Text = threshold;
            this.Get<ComboBox>("cmbVarietyIdentifyMethod").SelectedItem = index;
            this.Click("btnOK");
            string[] files = Results(index, data ?? this.Get<TextBox>("txtDataFilePath").Text);
            string[] rows = files.Length == 1 ? File.ReadAllLines(files[0]) : null;
            Array.ForEach(files, File.Delete);
            return rows;
        }

        public static string[] Results(string index, string data)
        {
            return Directory.GetFiles(Application.StartupPath, index + "_" + Path.GetFileNameWithoutExtension(data) + "_*.csv");
        }

        private void Answer(string file)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", Private);
                if (text != null)
                {
                    this.Messages.Add((string) text.GetValue(form));
                    form.Close();
                }
            }
            OpenFileDialog dialog = this.Get<OpenFileDialog>("ofdOpenDataSource");
            if (file != null && ((Form) typeof(FileDialog).GetField("form", Private).GetValue(dialog)).Visible)
            {
                ((ComboBox) typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = file;
                ((Button) typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            }
        }
    }
}
