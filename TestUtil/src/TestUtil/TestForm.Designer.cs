namespace TestUtil
{
    partial class TestForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ReadCashiers = new System.Windows.Forms.Button();
            this.ViewTableKkm = new System.Windows.Forms.DataGridView();
            this.contextMenuViewTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.отправитьСтрокуНаККМToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReadTaxes = new System.Windows.Forms.Button();
            this.ReadKeys = new System.Windows.Forms.Button();
            this.FirstIndex = new System.Windows.Forms.NumericUpDown();
            this.Count = new System.Windows.Forms.NumericUpDown();
            this.ReadGoods = new System.Windows.Forms.Button();
            this.FirstIndexText = new System.Windows.Forms.Label();
            this.CountText = new System.Windows.Forms.Label();
            this.WriteGoods = new System.Windows.Forms.Button();
            this.ReportGoodsClearTable = new System.Windows.Forms.Button();
            this.ReportGoodsNoClearTable = new System.Windows.Forms.Button();
            this.CashOutcome = new System.Windows.Forms.Button();
            this.Status = new System.Windows.Forms.Button();
            this.statusLine = new System.Windows.Forms.StatusStrip();
            this.StatusKKM = new System.Windows.Forms.ToolStripStatusLabel();
            this.ReadSale = new System.Windows.Forms.Button();
            this.RootMenu = new System.Windows.Forms.MenuStrip();
            this.RootMenuSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.RootMenuPort = new System.Windows.Forms.ToolStripMenuItem();
            this.RootMenuPrintKKM = new System.Windows.Forms.ToolStripMenuItem();
            this.RootMenuSettingKKM = new System.Windows.Forms.ToolStripMenuItem();
            this.RootMenuDefaultFile = new System.Windows.Forms.ToolStripMenuItem();
            this.таблицаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьПоУмолчаниюToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.товарыToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.загрузитьИзФайлаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.открытьБДToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.оставитьТолькоИзмененияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.пунктМенюЗаписатьИзменения = new System.Windows.Forms.ToolStripMenuItem();
            this.textForFind = new System.Windows.Forms.ToolStripTextBox();
            this.найтиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WriteKeys = new System.Windows.Forms.Button();
            this.WriteTaxes = new System.Windows.Forms.Button();
            this.WriteCashiers = new System.Windows.Forms.Button();
            this.WriteSale = new System.Windows.Forms.Button();
            this.WriteButtonPanel = new System.Windows.Forms.Panel();
            this.ReadStringGroup = new System.Windows.Forms.GroupBox();
            this.ReadString = new System.Windows.Forms.Button();
            this.NumberString = new System.Windows.Forms.NumericUpDown();
            this.ReadDepartaments = new System.Windows.Forms.Button();
            this.WriteDepartaments = new System.Windows.Forms.Button();
            this.ReadLogo = new System.Windows.Forms.Button();
            this.WriteLogo = new System.Windows.Forms.Button();
            this.NumberOperation = new System.Windows.Forms.Button();
            this.backgroundReadGood = new System.ComponentModel.BackgroundWorker();
            this.PercentBar = new System.Windows.Forms.ProgressBar();
            this.backgroundWriteGood = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.ViewTableKkm)).BeginInit();
            this.contextMenuViewTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FirstIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Count)).BeginInit();
            this.statusLine.SuspendLayout();
            this.RootMenu.SuspendLayout();
            this.WriteButtonPanel.SuspendLayout();
            this.ReadStringGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumberString)).BeginInit();
            this.SuspendLayout();
            // 
            // ReadCashiers
            // 
            this.ReadCashiers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadCashiers.Location = new System.Drawing.Point(578, 25);
            this.ReadCashiers.Name = ResourceLookup.GetString(10552);
            this.ReadCashiers.Size = new System.Drawing.Size(87, 36);
            this.ReadCashiers.TabIndex = 2;
            this.ReadCashiers.Text = ResourceLookup.GetString(10580);
            this.ReadCashiers.UseVisualStyleBackColor = true;
            this.ReadCashiers.Click += new System.EventHandler(this.ReadCashiers_Click);
            // 
            // ViewTableKkm
            // 
            this.ViewTableKkm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewTableKkm.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ViewTableKkm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ViewTableKkm.ContextMenuStrip = this.contextMenuViewTable;
            this.ViewTableKkm.Location = new System.Drawing.Point(18, 25);
            this.ViewTableKkm.Name = ResourceLookup.GetString(10620);
            this.ViewTableKkm.Size = new System.Drawing.Size(554, 301);
            this.ViewTableKkm.TabIndex = 5;
            this.ViewTableKkm.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ViewTableKkm_CellContentClick);
            // 
            // contextMenuViewTable
            // 
            this.contextMenuViewTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.отправитьСтрокуНаККМToolStripMenuItem});
            this.contextMenuViewTable.Name = ResourceLookup.GetString(10648);
            this.contextMenuViewTable.Size = new System.Drawing.Size(220, 26);
            // 
            // отправитьСтрокуНаККМToolStripMenuItem
            // 
            this.отправитьСтрокуНаККМToolStripMenuItem.Name = ResourceLookup.GetString(10692);
            this.отправитьСтрокуНаККМToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.отправитьСтрокуНаККМToolStripMenuItem.Text = ResourceLookup.GetString(10770);
            this.отправитьСтрокуНаККМToolStripMenuItem.Click += new System.EventHandler(this.отправитьСтрокуНаККМToolStripMenuItem_Click);
            // 
            // ReadTaxes
            // 
            this.ReadTaxes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadTaxes.Location = new System.Drawing.Point(578, 67);
            this.ReadTaxes.Name = ResourceLookup.GetString(10820);
            this.ReadTaxes.Size = new System.Drawing.Size(87, 36);
            this.ReadTaxes.TabIndex = 7;
            this.ReadTaxes.Text = ResourceLookup.GetString(10842);
            this.ReadTaxes.UseVisualStyleBackColor = true;
            this.ReadTaxes.Click += new System.EventHandler(this.ReadTaxes_Click);
            // 
            // ReadKeys
            // 
            this.ReadKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadKeys.Location = new System.Drawing.Point(578, 109);
            this.ReadKeys.Name = ResourceLookup.GetString(10878);
            this.ReadKeys.Size = new System.Drawing.Size(87, 36);
            this.ReadKeys.TabIndex = 9;
            this.ReadKeys.Text = ResourceLookup.GetString(10898);
            this.ReadKeys.UseVisualStyleBackColor = true;
            this.ReadKeys.Click += new System.EventHandler(this.ReadKeys_Click);
            // 
            // FirstIndex
            // 
            this.FirstIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.FirstIndex.Location = new System.Drawing.Point(18, 365);
            this.FirstIndex.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.FirstIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FirstIndex.Name = ResourceLookup.GetString(10936);
            this.FirstIndex.Size = new System.Drawing.Size(120, 20);
            this.FirstIndex.TabIndex = 10;
            this.FirstIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FirstIndex.ValueChanged += new System.EventHandler(this.FirstIndex_ValueChanged);
            // 
            // Count
            // 
            this.Count.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Count.Location = new System.Drawing.Point(144, 365);
            this.Count.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.Count.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Count.Name = ResourceLookup.GetString(10960);
            this.Count.Size = new System.Drawing.Size(120, 20);
            this.Count.TabIndex = 11;
            this.Count.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Count.ValueChanged += new System.EventHandler(this.Count_ValueChanged);
            // 
            // ReadGoods
            // 
            this.ReadGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReadGoods.Location = new System.Drawing.Point(18, 391);
            this.ReadGoods.Name = ResourceLookup.GetString(10974);
            this.ReadGoods.Size = new System.Drawing.Size(120, 41);
            this.ReadGoods.TabIndex = 12;
            this.ReadGoods.Text = ResourceLookup.GetString(10996);
            this.ReadGoods.UseVisualStyleBackColor = true;
            this.ReadGoods.Click += new System.EventHandler(this.ReadGoods_Click);
            // 
            // FirstIndexText
            // 
            this.FirstIndexText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.FirstIndexText.AutoSize = true;
            this.FirstIndexText.Location = new System.Drawing.Point(15, 341);
            this.FirstIndexText.Name = ResourceLookup.GetString(11032);
            this.FirstIndexText.Size = new System.Drawing.Size(106, 13);
            this.FirstIndexText.TabIndex = 14;
            this.FirstIndexText.Text = ResourceLookup.GetString(11064);
            // 
            // CountText
            // 
            this.CountText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CountText.AutoSize = true;
            this.CountText.Location = new System.Drawing.Point(141, 341);
            this.CountText.Name = ResourceLookup.GetString(11102);
            this.CountText.Size = new System.Drawing.Size(99, 13);
            this.CountText.TabIndex = 15;
            this.CountText.Text = ResourceLookup.GetString(11124);
            // 
            // WriteGoods
            // 
            this.WriteGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.WriteGoods.Location = new System.Drawing.Point(144, 391);
            this.WriteGoods.Name = ResourceLookup.GetString(11160);
            this.WriteGoods.Size = new System.Drawing.Size(120, 41);
            this.WriteGoods.TabIndex = 16;
            this.WriteGoods.Text = ResourceLookup.GetString(11184);
            this.WriteGoods.UseVisualStyleBackColor = true;
            this.WriteGoods.Click += new System.EventHandler(this.WriteGoods_Click);
            // 
            // ReportGoodsClearTable
            // 
            this.ReportGoodsClearTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReportGoodsClearTable.Location = new System.Drawing.Point(293, 391);
            this.ReportGoodsClearTable.Name = ResourceLookup.GetString(11218);
            this.ReportGoodsClearTable.Size = new System.Drawing.Size(120, 41);
            this.ReportGoodsClearTable.TabIndex = 17;
            this.ReportGoodsClearTable.Text = ResourceLookup.GetString(11264);
            this.ReportGoodsClearTable.UseVisualStyleBackColor = true;
            this.ReportGoodsClearTable.Click += new System.EventHandler(this.ReportGoodsClearTable_Click);
            // 
            // ReportGoodsNoClearTable
            // 
            this.ReportGoodsNoClearTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReportGoodsNoClearTable.Location = new System.Drawing.Point(293, 341);
            this.ReportGoodsNoClearTable.Name = ResourceLookup.GetString(11322);
            this.ReportGoodsNoClearTable.Size = new System.Drawing.Size(120, 41);
            this.ReportGoodsNoClearTable.TabIndex = 18;
            this.ReportGoodsNoClearTable.Text = ResourceLookup.GetString(11372);
            this.ReportGoodsNoClearTable.UseVisualStyleBackColor = true;
            this.ReportGoodsNoClearTable.Click += new System.EventHandler(this.ReportGoodsNoClearTable_Click);
            // 
            // CashOutcome
            // 
            this.CashOutcome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CashOutcome.Location = new System.Drawing.Point(419, 341);
            this.CashOutcome.Name = ResourceLookup.GetString(11432);
            this.CashOutcome.Size = new System.Drawing.Size(153, 41);
            this.CashOutcome.TabIndex = 19;
            this.CashOutcome.Text = ResourceLookup.GetString(11458);
            this.CashOutcome.UseVisualStyleBackColor = true;
            this.CashOutcome.Click += new System.EventHandler(this.CashOutcome_Click);
            // 
            // Status
            // 
            this.Status.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Status.Location = new System.Drawing.Point(581, 286);
            this.Status.Name = ResourceLookup.GetString(11526);
            this.Status.Size = new System.Drawing.Size(180, 40);
            this.Status.TabIndex = 20;
            this.Status.Text = ResourceLookup.GetString(11542);
            this.Status.UseVisualStyleBackColor = true;
            this.Status.Click += new System.EventHandler(this.Status_Click);
            // 
            // statusLine
            // 
            this.statusLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusKKM});
            this.statusLine.Location = new System.Drawing.Point(0, 438);
            this.statusLine.Name = ResourceLookup.GetString(11572);
            this.statusLine.Size = new System.Drawing.Size(761, 22);
            this.statusLine.TabIndex = 21;
            this.statusLine.Text = ResourceLookup.GetString(11596);
            // 
            // StatusKKM
            // 
            this.StatusKKM.Name = ResourceLookup.GetString(11632);
            this.StatusKKM.Size = new System.Drawing.Size(99, 17);
            this.StatusKKM.Text = ResourceLookup.GetString(11654);
            // 
            // ReadSale
            // 
            this.ReadSale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadSale.Location = new System.Drawing.Point(578, 151);
            this.ReadSale.Name = ResourceLookup.GetString(11690);
            this.ReadSale.Size = new System.Drawing.Size(87, 36);
            this.ReadSale.TabIndex = 22;
            this.ReadSale.Text = ResourceLookup.GetString(11710);
            this.ReadSale.UseVisualStyleBackColor = true;
            this.ReadSale.Click += new System.EventHandler(this.ReadSale_Click);
            // 
            // RootMenu
            // 
            this.RootMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RootMenuSetting,
            this.таблицаToolStripMenuItem,
            this.товарыToolStripMenuItem,
            this.textForFind,
            this.найтиToolStripMenuItem});
            this.RootMenu.Location = new System.Drawing.Point(0, 0);
            this.RootMenu.Name = ResourceLookup.GetString(11762);
            this.RootMenu.Size = new System.Drawing.Size(761, 25);
            this.RootMenu.TabIndex = 24;
            this.RootMenu.Text = ResourceLookup.GetString(11782);
            // 
            // RootMenuSetting
            // 
            this.RootMenuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RootMenuPort,
            this.RootMenuPrintKKM,
            this.RootMenuSettingKKM,
            this.RootMenuDefaultFile});
            this.RootMenuSetting.Name = ResourceLookup.GetString(11806);
            this.RootMenuSetting.Size = new System.Drawing.Size(73, 21);
            this.RootMenuSetting.Text = ResourceLookup.GetString(11840);
            // 
            // RootMenuPort
            // 
            this.RootMenuPort.Name = ResourceLookup.GetString(11862);
            this.RootMenuPort.Size = new System.Drawing.Size(218, 22);
            this.RootMenuPort.Text = ResourceLookup.GetString(11890);
            this.RootMenuPort.Click += new System.EventHandler(this.RootMenuPort_Click);
            // 
            // RootMenuPrintKKM
            // 
            this.RootMenuPrintKKM.Name = ResourceLookup.GetString(11902);
            this.RootMenuPrintKKM.Size = new System.Drawing.Size(218, 22);
            this.RootMenuPrintKKM.Text = ResourceLookup.GetString(11938);
            this.RootMenuPrintKKM.Click += new System.EventHandler(this.RootMenuPrintKKM_Click);
            // 
            // RootMenuSettingKKM
            // 
            this.RootMenuSettingKKM.Name = ResourceLookup.GetString(11988);
            this.RootMenuSettingKKM.Size = new System.Drawing.Size(218, 22);
            this.RootMenuSettingKKM.Text = ResourceLookup.GetString(12028);
            this.RootMenuSettingKKM.Click += new System.EventHandler(this.RootMenuSettingKKM_Click);
            // 
            // RootMenuDefaultFile
            // 
            this.RootMenuDefaultFile.Name = ResourceLookup.GetString(12058);
            this.RootMenuDefaultFile.Size = new System.Drawing.Size(218, 22);
            this.RootMenuDefaultFile.Text = ResourceLookup.GetString(12096);
            this.RootMenuDefaultFile.Click += new System.EventHandler(this.RootMenuDefaultFile_Click);
            // 
            // таблицаToolStripMenuItem
            // 
            this.таблицаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.сохранитьToolStripMenuItem,
            this.сохранитьПоУмолчаниюToolStripMenuItem});
            this.таблицаToolStripMenuItem.Name = ResourceLookup.GetString(12136);
            this.таблицаToolStripMenuItem.Size = new System.Drawing.Size(61, 21);
            this.таблицаToolStripMenuItem.Text = ResourceLookup.GetString(12188);
            // 
            // сохранитьToolStripMenuItem
            // 
            this.сохранитьToolStripMenuItem.Name = ResourceLookup.GetString(12206);
            this.сохранитьToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.сохранитьToolStripMenuItem.Text = ResourceLookup.GetString(12262);
            this.сохранитьToolStripMenuItem.Click += new System.EventHandler(this.сохранитьToolStripMenuItem_Click);
            // 
            // сохранитьПоУмолчаниюToolStripMenuItem
            // 
            this.сохранитьПоУмолчаниюToolStripMenuItem.Name = ResourceLookup.GetString(12284);
            this.сохранитьПоУмолчаниюToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.сохранитьПоУмолчаниюToolStripMenuItem.Text = ResourceLookup.GetString(12362);
            this.сохранитьПоУмолчаниюToolStripMenuItem.Click += new System.EventHandler(this.сохранитьПоУмолчаниюToolStripMenuItem_Click);
            // 
            // товарыToolStripMenuItem
            // 
            this.товарыToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.загрузитьИзФайлаToolStripMenuItem,
            this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem,
            this.открытьБДToolStripMenuItem,
            this.оставитьТолькоИзмененияToolStripMenuItem,
            this.пунктМенюЗаписатьИзменения});
            this.товарыToolStripMenuItem.Name = ResourceLookup.GetString(12410);
            this.товарыToolStripMenuItem.Size = new System.Drawing.Size(57, 21);
            this.товарыToolStripMenuItem.Text = ResourceLookup.GetString(12460);
            // 
            // загрузитьИзФайлаToolStripMenuItem
            // 
            this.загрузитьИзФайлаToolStripMenuItem.Name = ResourceLookup.GetString(12476);
            this.загрузитьИзФайлаToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.загрузитьИзФайлаToolStripMenuItem.Text = ResourceLookup.GetString(12546);
            this.загрузитьИзФайлаToolStripMenuItem.Click += new System.EventHandler(this.загрузитьИзФайлаToolStripMenuItem_Click);
            // 
            // загрузитьИзФайлаПоУмолчаниюToolStripMenuItem
            // 
            this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem.Name = ResourceLookup.GetString(12586);
            this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem.Text = ResourceLookup.GetString(12678);
            this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem.Click += new System.EventHandler(this.загрузитьИзФайлаПоУмолчаниюToolStripMenuItem_Click);
            // 
            // открытьБДToolStripMenuItem
            // 
            this.открытьБДToolStripMenuItem.Name = ResourceLookup.GetString(12744);
            this.открытьБДToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.открытьБДToolStripMenuItem.Text = ResourceLookup.GetString(12800);
            this.открытьБДToolStripMenuItem.Click += new System.EventHandler(this.открытьБДToolStripMenuItem_Click);
            // 
            // оставитьТолькоИзмененияToolStripMenuItem
            // 
            this.оставитьТолькоИзмененияToolStripMenuItem.Name = ResourceLookup.GetString(12824);
            this.оставитьТолькоИзмененияToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.оставитьТолькоИзмененияToolStripMenuItem.Text = ResourceLookup.GetString(12908);
            this.оставитьТолькоИзмененияToolStripMenuItem.Click += new System.EventHandler(this.оставитьТолькоИзмененияToolStripMenuItem_Click);
            // 
            // пунктМенюЗаписатьИзменения
            // 
            this.пунктМенюЗаписатьИзменения.Enabled = false;
            this.пунктМенюЗаписатьИзменения.Name = ResourceLookup.GetString(12962);
            this.пунктМенюЗаписатьИзменения.Size = new System.Drawing.Size(261, 22);
            this.пунктМенюЗаписатьИзменения.Text = ResourceLookup.GetString(13018);
            this.пунктМенюЗаписатьИзменения.Click += new System.EventHandler(this.пунктМенюЗаписатьИзменения_Click);
            // 
            // textForFind
            // 
            this.textForFind.Name = ResourceLookup.GetString(13068);
            this.textForFind.Size = new System.Drawing.Size(100, 21);
            this.textForFind.Text = ResourceLookup.GetString(13094);
            this.textForFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textForFind_KeyPress);
            this.textForFind.Click += new System.EventHandler(this.textForFind_Click);
            // 
            // найтиToolStripMenuItem
            // 
            this.найтиToolStripMenuItem.Name = ResourceLookup.GetString(13134);
            this.найтиToolStripMenuItem.Size = new System.Drawing.Size(50, 21);
            this.найтиToolStripMenuItem.Text = ResourceLookup.GetString(13182);
            this.найтиToolStripMenuItem.Click += new System.EventHandler(this.найтиToolStripMenuItem_Click);
            // 
            // WriteKeys
            // 
            this.WriteKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteKeys.Location = new System.Drawing.Point(0, 84);
            this.WriteKeys.Name = ResourceLookup.GetString(13196);
            this.WriteKeys.Size = new System.Drawing.Size(87, 36);
            this.WriteKeys.TabIndex = 13;
            this.WriteKeys.Text = ResourceLookup.GetString(13218);
            this.WriteKeys.UseVisualStyleBackColor = true;
            this.WriteKeys.Visible = false;
            this.WriteKeys.Click += new System.EventHandler(this.WriteKeys_Click);
            // 
            // WriteTaxes
            // 
            this.WriteTaxes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteTaxes.Location = new System.Drawing.Point(0, 42);
            this.WriteTaxes.Name = ResourceLookup.GetString(13254);
            this.WriteTaxes.Size = new System.Drawing.Size(87, 36);
            this.WriteTaxes.TabIndex = 8;
            this.WriteTaxes.Text = ResourceLookup.GetString(13278);
            this.WriteTaxes.UseVisualStyleBackColor = true;
            this.WriteTaxes.Visible = false;
            this.WriteTaxes.Click += new System.EventHandler(this.WriteTaxes_Click);
            // 
            // WriteCashiers
            // 
            this.WriteCashiers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteCashiers.Location = new System.Drawing.Point(0, 0);
            this.WriteCashiers.Name = ResourceLookup.GetString(13312);
            this.WriteCashiers.Size = new System.Drawing.Size(87, 36);
            this.WriteCashiers.TabIndex = 6;
            this.WriteCashiers.Text = ResourceLookup.GetString(13342);
            this.WriteCashiers.UseVisualStyleBackColor = true;
            this.WriteCashiers.Visible = false;
            this.WriteCashiers.Click += new System.EventHandler(this.WriteCashiers_Click);
            // 
            // WriteSale
            // 
            this.WriteSale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteSale.Location = new System.Drawing.Point(0, 126);
            this.WriteSale.Name = ResourceLookup.GetString(13380);
            this.WriteSale.Size = new System.Drawing.Size(87, 36);
            this.WriteSale.TabIndex = 23;
            this.WriteSale.Text = ResourceLookup.GetString(13402);
            this.WriteSale.UseVisualStyleBackColor = true;
            this.WriteSale.Visible = false;
            this.WriteSale.Click += new System.EventHandler(this.WriteSale_Click);
            // 
            // WriteButtonPanel
            // 
            this.WriteButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteButtonPanel.Controls.Add(this.WriteSale);
            this.WriteButtonPanel.Controls.Add(this.WriteCashiers);
            this.WriteButtonPanel.Controls.Add(this.WriteTaxes);
            this.WriteButtonPanel.Controls.Add(this.WriteKeys);
            this.WriteButtonPanel.Location = new System.Drawing.Point(671, 25);
            this.WriteButtonPanel.Name = ResourceLookup.GetString(13452);
            this.WriteButtonPanel.Size = new System.Drawing.Size(87, 162);
            this.WriteButtonPanel.TabIndex = 25;
            // 
            // ReadStringGroup
            // 
            this.ReadStringGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadStringGroup.Controls.Add(this.ReadString);
            this.ReadStringGroup.Controls.Add(this.NumberString);
            this.ReadStringGroup.Location = new System.Drawing.Point(580, 334);
            this.ReadStringGroup.Name = ResourceLookup.GetString(13488);
            this.ReadStringGroup.Size = new System.Drawing.Size(178, 97);
            this.ReadStringGroup.TabIndex = 26;
            this.ReadStringGroup.TabStop = false;
            this.ReadStringGroup.Text = ResourceLookup.GetString(13510);
            // 
            // ReadString
            // 
            this.ReadString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadString.Location = new System.Drawing.Point(5, 46);
            this.ReadString.Name = ResourceLookup.GetString(13564);
            this.ReadString.Size = new System.Drawing.Size(167, 50);
            this.ReadString.TabIndex = 28;
            this.ReadString.Text = ResourceLookup.GetString(13588);
            this.ReadString.UseVisualStyleBackColor = true;
            this.ReadString.Click += new System.EventHandler(this.ReadString_Click);
            // 
            // NumberString
            // 
            this.NumberString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberString.Location = new System.Drawing.Point(6, 19);
            this.NumberString.Name = ResourceLookup.GetString(13624);
            this.NumberString.Size = new System.Drawing.Size(166, 20);
            this.NumberString.TabIndex = 27;
            // 
            // ReadDepartaments
            // 
            this.ReadDepartaments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadDepartaments.Location = new System.Drawing.Point(578, 193);
            this.ReadDepartaments.Name = ResourceLookup.GetString(13652);
            this.ReadDepartaments.Size = new System.Drawing.Size(87, 36);
            this.ReadDepartaments.TabIndex = 27;
            this.ReadDepartaments.Text = ResourceLookup.GetString(13688);
            this.ReadDepartaments.UseVisualStyleBackColor = true;
            this.ReadDepartaments.Click += new System.EventHandler(this.ReadDepartament_Click);
            // 
            // WriteDepartaments
            // 
            this.WriteDepartaments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteDepartaments.Location = new System.Drawing.Point(671, 193);
            this.WriteDepartaments.Name = ResourceLookup.GetString(13724);
            this.WriteDepartaments.Size = new System.Drawing.Size(87, 36);
            this.WriteDepartaments.TabIndex = 28;
            this.WriteDepartaments.Text = ResourceLookup.GetString(13762);
            this.WriteDepartaments.UseVisualStyleBackColor = true;
            this.WriteDepartaments.Visible = false;
            this.WriteDepartaments.Click += new System.EventHandler(this.WriteDepartaments_Click);
            // 
            // ReadLogo
            // 
            this.ReadLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadLogo.Location = new System.Drawing.Point(578, 235);
            this.ReadLogo.Name = ResourceLookup.GetString(13796);
            this.ReadLogo.Size = new System.Drawing.Size(87, 36);
            this.ReadLogo.TabIndex = 29;
            this.ReadLogo.Text = ResourceLookup.GetString(13816);
            this.ReadLogo.UseVisualStyleBackColor = true;
            this.ReadLogo.Click += new System.EventHandler(this.ReadLogo_Click);
            // 
            // WriteLogo
            // 
            this.WriteLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WriteLogo.Location = new System.Drawing.Point(671, 235);
            this.WriteLogo.Name = ResourceLookup.GetString(13854);
            this.WriteLogo.Size = new System.Drawing.Size(87, 36);
            this.WriteLogo.TabIndex = 30;
            this.WriteLogo.Text = ResourceLookup.GetString(13876);
            this.WriteLogo.UseVisualStyleBackColor = true;
            this.WriteLogo.Visible = false;
            this.WriteLogo.Click += new System.EventHandler(this.WriteLogo_Click);
            // 
            // NumberOperation
            // 
            this.NumberOperation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NumberOperation.Location = new System.Drawing.Point(419, 391);
            this.NumberOperation.Name = ResourceLookup.GetString(13912);
            this.NumberOperation.Size = new System.Drawing.Size(153, 41);
            this.NumberOperation.TabIndex = 31;
            this.NumberOperation.Text = ResourceLookup.GetString(13930);
            this.NumberOperation.UseVisualStyleBackColor = true;
            this.NumberOperation.Click += new System.EventHandler(this.NumberOperation_Click);
            // 
            // backgroundReadGood
            // 
            this.backgroundReadGood.WorkerReportsProgress = true;
            this.backgroundReadGood.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundReadGood_DoWork);
            this.backgroundReadGood.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundReadGood_RunWorkerCompleted);
            this.backgroundReadGood.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundReadGood_ProgressChanged);
            // 
            // PercentBar
            // 
            this.PercentBar.Location = new System.Drawing.Point(79, 208);
            this.PercentBar.Name = ResourceLookup.GetString(13998);
            this.PercentBar.Size = new System.Drawing.Size(443, 53);
            this.PercentBar.TabIndex = 32;
            this.PercentBar.Visible = false;
            // 
            // backgroundWriteGood
            // 
            this.backgroundWriteGood.WorkerReportsProgress = true;
            this.backgroundWriteGood.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWriteGood_DoWork);
            this.backgroundWriteGood.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWriteGood_RunWorkerCompleted);
            this.backgroundWriteGood.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWriteGood_ProgressChanged);
            // 
            // TestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 460);
            this.Controls.Add(this.NumberOperation);
            this.Controls.Add(this.PercentBar);
            this.Controls.Add(this.WriteLogo);
            this.Controls.Add(this.ReadLogo);
            this.Controls.Add(this.WriteDepartaments);
            this.Controls.Add(this.ReadDepartaments);
            this.Controls.Add(this.ReadStringGroup);
            this.Controls.Add(this.WriteButtonPanel);
            this.Controls.Add(this.ReadSale);
            this.Controls.Add(this.statusLine);
            this.Controls.Add(this.RootMenu);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.CashOutcome);
            this.Controls.Add(this.ReportGoodsNoClearTable);
            this.Controls.Add(this.ReportGoodsClearTable);
            this.Controls.Add(this.WriteGoods);
            this.Controls.Add(this.CountText);
            this.Controls.Add(this.FirstIndexText);
            this.Controls.Add(this.ReadGoods);
            this.Controls.Add(this.Count);
            this.Controls.Add(this.FirstIndex);
            this.Controls.Add(this.ReadKeys);
            this.Controls.Add(this.ReadTaxes);
            this.Controls.Add(this.ViewTableKkm);
            this.Controls.Add(this.ReadCashiers);
            this.MainMenuStrip = this.RootMenu;
            this.Name = ResourceLookup.GetString(14022);
            this.Text = ResourceLookup.GetString(14042);
            this.Load += new System.EventHandler(this.TestForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ViewTableKkm)).EndInit();
            this.contextMenuViewTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FirstIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Count)).EndInit();
            this.statusLine.ResumeLayout(false);
            this.statusLine.PerformLayout();
            this.RootMenu.ResumeLayout(false);
            this.RootMenu.PerformLayout();
            this.WriteButtonPanel.ResumeLayout(false);
            this.ReadStringGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumberString)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ReadCashiers;
        private System.Windows.Forms.DataGridView ViewTableKkm;
        private System.Windows.Forms.Button ReadTaxes;
        private System.Windows.Forms.Button ReadKeys;
        private System.Windows.Forms.NumericUpDown FirstIndex;
        private System.Windows.Forms.NumericUpDown Count;
        private System.Windows.Forms.Button ReadGoods;
        private System.Windows.Forms.Label FirstIndexText;
        private System.Windows.Forms.Label CountText;
        private System.Windows.Forms.Button WriteGoods;
        private System.Windows.Forms.Button ReportGoodsClearTable;
        private System.Windows.Forms.Button ReportGoodsNoClearTable;
        private System.Windows.Forms.Button CashOutcome;
        private System.Windows.Forms.Button Status;
        private System.Windows.Forms.StatusStrip statusLine;
        private System.Windows.Forms.ToolStripStatusLabel StatusKKM;
        private System.Windows.Forms.Button ReadSale;
        private System.Windows.Forms.MenuStrip RootMenu;
        private System.Windows.Forms.ToolStripMenuItem RootMenuSetting;
        private System.Windows.Forms.ToolStripMenuItem RootMenuPort;
        private System.Windows.Forms.Button WriteKeys;
        private System.Windows.Forms.Button WriteTaxes;
        private System.Windows.Forms.Button WriteCashiers;
        private System.Windows.Forms.Button WriteSale;
        private System.Windows.Forms.Panel WriteButtonPanel;
        private System.Windows.Forms.GroupBox ReadStringGroup;
        private System.Windows.Forms.Button ReadString;
        private System.Windows.Forms.NumericUpDown NumberString;
        private System.Windows.Forms.ToolStripMenuItem RootMenuSettingKKM;
        private System.Windows.Forms.Button ReadDepartaments;
        private System.Windows.Forms.Button WriteDepartaments;
        private System.Windows.Forms.Button ReadLogo;
        private System.Windows.Forms.Button WriteLogo;
        private System.Windows.Forms.ToolStripMenuItem RootMenuPrintKKM;
        private System.Windows.Forms.Button NumberOperation;
        private System.Windows.Forms.ToolStripMenuItem таблицаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сохранитьToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem товарыToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem загрузитьИзФайлаToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox textForFind;
        private System.Windows.Forms.ToolStripMenuItem найтиToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сохранитьПоУмолчаниюToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem загрузитьИзФайлаПоУмолчаниюToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RootMenuDefaultFile;
        private System.ComponentModel.BackgroundWorker backgroundReadGood;
        public System.Windows.Forms.ProgressBar PercentBar;
        private System.ComponentModel.BackgroundWorker backgroundWriteGood;
        private System.Windows.Forms.ToolStripMenuItem оставитьТолькоИзмененияToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem пунктМенюЗаписатьИзменения;
        private System.Windows.Forms.ToolStripMenuItem открытьБДToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuViewTable;
        private System.Windows.Forms.ToolStripMenuItem отправитьСтрокуНаККМToolStripMenuItem;
    }
}
