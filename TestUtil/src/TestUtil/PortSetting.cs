using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestUtil
{
    /// <summary>
    /// Port settings dialog. OK closes it with DialogResult.OK, and Enter does the same; the chosen
    /// values stay in the public controls.
    /// </summary>
    public class PortSetting : Form
    {
        private System.ComponentModel.IContainer components;
        public ComboBox Port;
        public ComboBox Speed;
        public NumericUpDown TimeOut;
        private Label PortText;
        private Label SpeedText;
        private Label TimeOutText;
        private Button OK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Timeout runs from 1 to 60000 ms in steps of 100, starting at 2000. Speed lists only
        /// 57600 and 38400.
        /// </summary>
        private void InitializeComponent()
        {
            this.PortText = new System.Windows.Forms.Label();
            this.Port = new System.Windows.Forms.ComboBox();
            this.SpeedText = new System.Windows.Forms.Label();
            this.Speed = new System.Windows.Forms.ComboBox();
            this.TimeOutText = new System.Windows.Forms.Label();
            this.TimeOut = new System.Windows.Forms.NumericUpDown();
            this.OK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.TimeOut)).BeginInit();
            this.SuspendLayout();
            // 
            // PortText
            // 
            this.PortText.AutoSize = true;
            this.PortText.Location = new System.Drawing.Point(12, 15);
            this.PortText.Name = "PortText";
            this.PortText.Text = "Порт";
            // 
            // Port
            // 
            this.Port.Location = new System.Drawing.Point(110, 12);
            this.Port.Name = "Port";
            this.Port.Size = new System.Drawing.Size(220, 21);
            this.Port.TabIndex = 0;
            // 
            // SpeedText
            // 
            this.SpeedText.AutoSize = true;
            this.SpeedText.Location = new System.Drawing.Point(12, 42);
            this.SpeedText.Name = "SpeedText";
            this.SpeedText.Text = "Скорость";
            // 
            // Speed
            // 
            this.Speed.Items.AddRange(new object[] { "57600", "38400" });
            this.Speed.Location = new System.Drawing.Point(110, 39);
            this.Speed.Name = "Speed";
            this.Speed.Size = new System.Drawing.Size(120, 21);
            this.Speed.TabIndex = 1;
            this.Speed.Text = "57600";
            // 
            // TimeOutText
            // 
            this.TimeOutText.AutoSize = true;
            this.TimeOutText.Location = new System.Drawing.Point(12, 68);
            this.TimeOutText.Name = "TimeOutText";
            this.TimeOutText.Text = "Таймаут, мс";
            // 
            // TimeOut
            // 
            this.TimeOut.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.TimeOut.Location = new System.Drawing.Point(110, 66);
            this.TimeOut.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.TimeOut.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.TimeOut.Name = "TimeOut";
            this.TimeOut.Size = new System.Drawing.Size(120, 20);
            this.TimeOut.TabIndex = 2;
            this.TimeOut.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(255, 95);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 3;
            this.OK.Text = "ОК";
            this.OK.UseVisualStyleBackColor = true;
            // 
            // PortSetting
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 130);
            this.Controls.Add(this.PortText);
            this.Controls.Add(this.Port);
            this.Controls.Add(this.SpeedText);
            this.Controls.Add(this.Speed);
            this.Controls.Add(this.TimeOutText);
            this.Controls.Add(this.TimeOut);
            this.Controls.Add(this.OK);
            this.Name = "PortSetting";
            this.Text = "Настройка порта";
            ((System.ComponentModel.ISupportInitialize)(this.TimeOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public PortSetting()
        {
            InitializeComponent();
        }
    }
}
