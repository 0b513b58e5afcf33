using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestUtil
{
    /// <summary>
    /// Register settings dialog. OK returns DialogResult.OK and is also the Enter key's button.
    /// </summary>
    public class SettingKkm : Form
    {
        private System.ComponentModel.IContainer components;
        public RadioButton Online;
        public RadioButton Offline;
        public ComboBox Speed;
        public DateTimePicker dateTimeKKM;
        public TextBox ManagerCard;
        private Label SpeedText;
        private Label DateTimeText;
        private Label ManagerCardText;
        private Button OK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Neither radio button starts checked, Speed starts unselected, and the card field takes
        /// at most 8 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.Online = new System.Windows.Forms.RadioButton();
            this.Offline = new System.Windows.Forms.RadioButton();
            this.SpeedText = new System.Windows.Forms.Label();
            this.Speed = new System.Windows.Forms.ComboBox();
            this.DateTimeText = new System.Windows.Forms.Label();
            this.dateTimeKKM = new System.Windows.Forms.DateTimePicker();
            this.ManagerCardText = new System.Windows.Forms.Label();
            this.ManagerCard = new System.Windows.Forms.TextBox();
            this.OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Online
            // 
            this.Online.AutoSize = true;
            this.Online.Location = new System.Drawing.Point(12, 12);
            this.Online.Name = "Online";
            this.Online.TabIndex = 0;
            this.Online.Text = "Онлайн";
            // 
            // Offline
            // 
            this.Offline.AutoSize = true;
            this.Offline.Location = new System.Drawing.Point(130, 12);
            this.Offline.Name = "Offline";
            this.Offline.TabIndex = 1;
            this.Offline.Text = "Оффлайн";
            // 
            // SpeedText
            // 
            this.SpeedText.AutoSize = true;
            this.SpeedText.Location = new System.Drawing.Point(12, 45);
            this.SpeedText.Name = "SpeedText";
            this.SpeedText.Text = "Скорость";
            // 
            // Speed
            // 
            this.Speed.Items.AddRange(new object[] { "2400", "4800", "9600", "19200" });
            this.Speed.Location = new System.Drawing.Point(130, 42);
            this.Speed.Name = "Speed";
            this.Speed.Size = new System.Drawing.Size(120, 21);
            this.Speed.TabIndex = 2;
            // 
            // DateTimeText
            // 
            this.DateTimeText.AutoSize = true;
            this.DateTimeText.Location = new System.Drawing.Point(12, 72);
            this.DateTimeText.Name = "DateTimeText";
            this.DateTimeText.Text = "Дата и время";
            // 
            // dateTimeKKM
            // 
            this.dateTimeKKM.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dateTimeKKM.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeKKM.Location = new System.Drawing.Point(130, 69);
            this.dateTimeKKM.Name = "dateTimeKKM";
            this.dateTimeKKM.Size = new System.Drawing.Size(160, 20);
            this.dateTimeKKM.TabIndex = 3;
            // 
            // ManagerCardText
            // 
            this.ManagerCardText.AutoSize = true;
            this.ManagerCardText.Location = new System.Drawing.Point(12, 99);
            this.ManagerCardText.Name = "ManagerCardText";
            this.ManagerCardText.Text = "Карта менеджера";
            // 
            // ManagerCard
            // 
            this.ManagerCard.Location = new System.Drawing.Point(130, 96);
            this.ManagerCard.MaxLength = 8;
            this.ManagerCard.Name = "ManagerCard";
            this.ManagerCard.Size = new System.Drawing.Size(120, 20);
            this.ManagerCard.TabIndex = 4;
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(215, 128);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 5;
            this.OK.Text = "ОК";
            this.OK.UseVisualStyleBackColor = true;
            // 
            // SettingKkm
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 163);
            this.Controls.Add(this.Online);
            this.Controls.Add(this.Offline);
            this.Controls.Add(this.SpeedText);
            this.Controls.Add(this.Speed);
            this.Controls.Add(this.DateTimeText);
            this.Controls.Add(this.dateTimeKKM);
            this.Controls.Add(this.ManagerCardText);
            this.Controls.Add(this.ManagerCard);
            this.Controls.Add(this.OK);
            this.Name = "SettingKkm";
            this.Text = "Параметры ККМ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SettingKkm()
        {
            InitializeComponent();
        }
    }
}
