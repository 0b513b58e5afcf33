using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestUtil
{
    public class DefaultFile : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Имя ККМ, раздел реестра SoftWareGARVADEX\kkmName, в котором хранятся файлы по умолчанию
        /// </summary>
        public string kkmName;
        private Label FileGoodText;
        private TextBox FileGood;
        private Button ChooseFileGood;
        private Label FileTimeInkassText;
        private TextBox FileTimeInkass;
        private Button ChooseFileTimeInkass;
        private Button OK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FileGoodText = new System.Windows.Forms.Label();
            this.FileGood = new System.Windows.Forms.TextBox();
            this.ChooseFileGood = new System.Windows.Forms.Button();
            this.FileTimeInkassText = new System.Windows.Forms.Label();
            this.FileTimeInkass = new System.Windows.Forms.TextBox();
            this.ChooseFileTimeInkass = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FileGoodText
            // 
            this.FileGoodText.AutoSize = true;
            this.FileGoodText.Location = new System.Drawing.Point(12, 9);
            this.FileGoodText.Name = "FileGoodText";
            this.FileGoodText.Text = "Файл товаров";
            // 
            // FileGood
            // 
            this.FileGood.Location = new System.Drawing.Point(12, 27);
            this.FileGood.Name = "FileGood";
            this.FileGood.Size = new System.Drawing.Size(330, 20);
            this.FileGood.TabIndex = 0;
            // 
            // ChooseFileGood
            // 
            this.ChooseFileGood.Location = new System.Drawing.Point(348, 25);
            this.ChooseFileGood.Name = "ChooseFileGood";
            this.ChooseFileGood.Size = new System.Drawing.Size(30, 23);
            this.ChooseFileGood.TabIndex = 1;
            this.ChooseFileGood.Text = "...";
            this.ChooseFileGood.Click += new System.EventHandler(this.ChooseFile_Click);
            // 
            // FileTimeInkassText
            // 
            this.FileTimeInkassText.AutoSize = true;
            this.FileTimeInkassText.Location = new System.Drawing.Point(12, 55);
            this.FileTimeInkassText.Name = "FileTimeInkassText";
            this.FileTimeInkassText.Text = "Файл времени инкассации";
            // 
            // FileTimeInkass
            // 
            this.FileTimeInkass.Location = new System.Drawing.Point(12, 73);
            this.FileTimeInkass.Name = "FileTimeInkass";
            this.FileTimeInkass.Size = new System.Drawing.Size(330, 20);
            this.FileTimeInkass.TabIndex = 2;
            // 
            // ChooseFileTimeInkass
            // 
            this.ChooseFileTimeInkass.Location = new System.Drawing.Point(348, 71);
            this.ChooseFileTimeInkass.Name = "ChooseFileTimeInkass";
            this.ChooseFileTimeInkass.Size = new System.Drawing.Size(30, 23);
            this.ChooseFileTimeInkass.TabIndex = 3;
            this.ChooseFileTimeInkass.Text = "...";
            this.ChooseFileTimeInkass.Click += new System.EventHandler(this.ChooseFile_Click);
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(303, 105);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 4;
            this.OK.Text = "ОК";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // DefaultFile
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 140);
            this.Controls.Add(this.FileGoodText);
            this.Controls.Add(this.FileGood);
            this.Controls.Add(this.ChooseFileGood);
            this.Controls.Add(this.FileTimeInkassText);
            this.Controls.Add(this.FileTimeInkass);
            this.Controls.Add(this.ChooseFileTimeInkass);
            this.Controls.Add(this.OK);
            this.Name = "DefaultFile";
            this.Text = "Файлы по умолчанию";
            this.Load += new System.EventHandler(this.DefaultFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DefaultFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Раздел реестра этой ККМ, создаётся при отсутствии
        /// </summary>
        private Microsoft.Win32.RegistryKey SectionRegistry()
        {
            // Opens the key if it exists, otherwise creates it under the current user.
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SoftWareGARVADEX\\" + kkmName);
        }

        private void DefaultFile_Load(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey sectionRegistry = SectionRegistry();
            // A missing value shows as an empty box. A value stored with a non-string type makes
            // the cast throw.
            FileGood.Text = (string)sectionRegistry.GetValue("DefaultFileGood", "");
            FileTimeInkass.Text = (string)sectionRegistry.GetValue("DefaultFileTimeInkass", "");
            sectionRegistry.Close();
        }

        private void ChooseFile_Click(object sender, EventArgs e)
        {
            // One handler serves both buttons. Any sender other than ChooseFileGood fills
            // FileTimeInkass.
            TextBox fileBox = (sender == ChooseFileGood) ? FileGood : FileTimeInkass;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // Lets the user name a file that does not exist yet.
            openFileDialog.CheckFileExists = false;
            openFileDialog.FileName = fileBox.Text;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                fileBox.Text = openFileDialog.FileName;
        }

        /// <summary>
        /// Сохраняет выбранные файлы в реестр: DefaultFileGood и DefaultFileTimeInkass
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            // Runs on OK. The button's DialogResult then closes a modal dialog, so nothing here
            // needs to close it.
            Microsoft.Win32.RegistryKey sectionRegistry = SectionRegistry();
            // An empty box leaves the stored value as it was, so a saved path cannot be cleared
            // from here.
            if (FileGood.Text != "")
                sectionRegistry.SetValue("DefaultFileGood", FileGood.Text);
            if (FileTimeInkass.Text != "")
                sectionRegistry.SetValue("DefaultFileTimeInkass", FileTimeInkass.Text);
            sectionRegistry.Close();
        }
    }
}
