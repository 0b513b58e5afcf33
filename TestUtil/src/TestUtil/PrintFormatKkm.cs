/*
 * Windows Forms dialog with four public check boxes for print options; the form has no handlers,
 * so callers construct it and read or set the boxes directly.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
 
namespace TestUtil
{
    public class PrintFormatKkm:Form
    {
      private System.ComponentModel.IContainer components;
      public CheckBox ПечататьНалогиВЧеке;
      public CheckBox ПолныйСменныйОтчет;
      public CheckBox ИнкассацияВКонцеСмены;
		public CheckBox КрупныйШрифт;
	
      protected override void Dispose(bool disposing )
      {
         // InitializeComponent never assigns components, so it stays null here unless set
         // elsewhere.
         if( disposing && components != null )
            components.Dispose();
         base.Dispose( disposing );
      }


      private void InitializeComponent()
      {
        this.ПечататьНалогиВЧеке = new System.Windows.Forms.CheckBox();
        this.ПолныйСменныйОтчет = new System.Windows.Forms.CheckBox();
        this.ИнкассацияВКонцеСмены = new System.Windows.Forms.CheckBox();
        this.КрупныйШрифт = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // ПечататьНалогиВЧеке
        // 
        this.ПечататьНалогиВЧеке.AutoSize = true;
        this.ПечататьНалогиВЧеке.Location = new System.Drawing.Point(12, 87);
        this.ПечататьНалогиВЧеке.Name = "ПечататьНалогиВЧеке";
        this.ПечататьНалогиВЧеке.Size = new System.Drawing.Size(146, 17);
        this.ПечататьНалогиВЧеке.TabIndex = 7;
        this.ПечататьНалогиВЧеке.Text = "Печатать налоги в чеке";
        this.ПечататьНалогиВЧеке.UseVisualStyleBackColor = true;
        // 
        // ПолныйСменныйОтчет
        // 
        this.ПолныйСменныйОтчет.AutoSize = true;
        this.ПолныйСменныйОтчет.Location = new System.Drawing.Point(12, 62);
        this.ПолныйСменныйОтчет.Name = "ПолныйСменныйОтчет";
        this.ПолныйСменныйОтчет.Size = new System.Drawing.Size(145, 17);
        this.ПолныйСменныйОтчет.TabIndex = 6;
        this.ПолныйСменныйОтчет.Text = "Полный сменный отчёт";
        this.ПолныйСменныйОтчет.UseVisualStyleBackColor = true;
        // 
        // ИнкассацияВКонцеСмены
        // 
        this.ИнкассацияВКонцеСмены.AutoSize = true;
        this.ИнкассацияВКонцеСмены.Location = new System.Drawing.Point(12, 37);
        this.ИнкассацияВКонцеСмены.Name = "ИнкассацияВКонцеСмены";
        this.ИнкассацияВКонцеСмены.Size = new System.Drawing.Size(161, 17);
        this.ИнкассацияВКонцеСмены.TabIndex = 5;
        this.ИнкассацияВКонцеСмены.Text = "Инкассация в конце смены";
        this.ИнкассацияВКонцеСмены.UseVisualStyleBackColor = true;
        // 
        // КрупныйШрифт
        // 
        this.КрупныйШрифт.AutoSize = true;
        this.КрупныйШрифт.Location = new System.Drawing.Point(12, 12);
        this.КрупныйШрифт.Name = "КрупныйШрифт";
        this.КрупныйШрифт.Size = new System.Drawing.Size(106, 17);
        this.КрупныйШрифт.TabIndex = 4;
        this.КрупныйШрифт.Text = "Крупный шрифт";
        this.КрупныйШрифт.UseVisualStyleBackColor = true;
        // 
        // PrintFormatKkm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(239, 120);
        this.Controls.Add(this.ПечататьНалогиВЧеке);
        this.Controls.Add(this.ПолныйСменныйОтчет);
        this.Controls.Add(this.ИнкассацияВКонцеСмены);
        this.Controls.Add(this.КрупныйШрифт);
        this.Name = "PrintFormatKkm";
        this.Text = "Параметры печати";
        this.ResumeLayout(false);
        this.PerformLayout();

	}

public PrintFormatKkm()
{
        // The check box fields stay null until this call creates them.
        InitializeComponent();
}

	}   
}
