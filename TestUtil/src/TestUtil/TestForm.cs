/*
 * Drives a cash register through a MelmeBex object using a single grid, ViewTableKkm. Each Read
 * handler rebuilds the grid's columns, fills rows from the register and shows the matching Write
 * button; each Write handler reads the grid back by column name and sends it. Goods transfers run
 * on two BackgroundWorkers, with the progress bar shown and the other controls disabled until they
 * complete. A local goods base, bdGoods, is loaded from XML when the form loads, merged with the
 * grid and saved back to XML. Grid contents also go to and from tab-separated files, and port and
 * default-file settings live under a registry key named from the form caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Garvadex;
using System.IO;
using System.IO.Ports;
using System.Xml;

namespace TestUtil
{
    public partial class TestForm : Form
    {
        #region Глобальные переменные

        /// <summary>
        /// Goods chosen by WriteGoods_Click for the background transfer. It must be assigned before
        /// backgroundWriteGood starts, because backgroundWriteGood_DoWork reads it on the worker
        /// thread.
        /// </summary>
        Garvadex.AssistedClass.Good[] Goods; 
        /// <summary>
        /// Local goods base indexed by good id. TestForm_Load allocates it with 10000 slots, so ids
        /// run from 0 to 9999. Empty slots are null, and every loop over it starts at 1.
        /// </summary>
        Garvadex.AssistedClass.Good[] bdGoods;
        /// <summary>
        /// Highest id stored in bdGoods so far; loops over the base stop here. It starts at 0, so
        /// an empty base yields no rows and leaves Count untouched when the base is opened.
        /// </summary>
        int maxGoods;

        /// <summary>
        /// Register connection. It stays null when the port cannot be opened in newForm or
        /// RootMenuPort_Click, and in that case every control except the main menu is disabled. The
        /// two settings menu handlers test it for null before using it.
        /// </summary>
        MelmeBex KKM = null;

        /// <summary>
        /// Скрывает все кнопки на записыватие данных на ККМ
        /// </summary>
        private void InvisAllWrite()
        {
            // Called at the start of most Read handlers, so that afterwards at most the write
            // button of the table just shown is visible. Each write handler looks up cells by that
            // table's column names.
            WriteCashiers.Visible = false;
            WriteKeys.Visible = false;
            WriteSale.Visible = false;
            WriteTaxes.Visible = false;
            WriteDepartaments.Visible = false;
            WriteLogo.Visible = false;
            WriteGoods.Visible = false;
        }

        /// <summary>
        /// Делает все контролы главного окна неактивными
        /// </summary>
        private void DisableAll()
        {
            // Walks only the form's top-level controls; buttons inside WriteButtonPanel and
            // ReadStringGroup follow their container. The main menu is left enabled.
            foreach (Control ctrl in Controls)
                if (ctrl != RootMenu)
                    ctrl.Enabled = false;
        }

        /// <summary>
        /// Делает все контролы главного окна активными
        /// </summary>
        private void EnableAll()
        {
            // Undoes DisableAll by enabling every top-level control. Both goods workers call it on
            // completion, whether or not the transfer succeeded.
            foreach (Control ctrl in Controls)
                if (ctrl != RootMenu)
                    ctrl.Enabled = true;
        }

        #endregion

        #region Конструкторы и Event

        /// <summary>
        /// Ответ ККМ на запрос товара по штрих коду
        /// </summary>
        private void EventBarcode(object sender, QueryBarcodeEventArgs e)
        {
            // Handles the register's barcode query. A barcode that fails MelmeBex.BarcodeChecksum
            // gets AnswerBarcodeError. One that passes is looked up among eight test barcodes and
            // answered with a fixed good, or with GoodNotFound when it matches none of them.
            Garvadex.AssistedClass.Good good = null;
            if (MelmeBex.BarcodeChecksum(e.Barcode))
            {
                // An entry's position in this array selects the test good in the switch below, so
                // adding or reordering entries changes which good each barcode returns.
                string[] testBarcodes = new string[]
                {
                    ResourceLookup.GetString(3418),
                    ResourceLookup.GetString(3448),
                    ResourceLookup.GetString(3478),
                    ResourceLookup.GetString(3508),
                    ResourceLookup.GetString(3538),
                    ResourceLookup.GetString(3568),
                    ResourceLookup.GetString(3598),
                    ResourceLookup.GetString(3628)
                };

                // Array.IndexOf returns -1 for a barcode that is not in the list; no case matches
                // -1, so good stays null.
                switch (Array.IndexOf(testBarcodes, e.Barcode))
                {
                    case 0:
                        // Going by the argument order of the five-argument Good constructor used
                        // elsewhere here (number, barcode, department, price, name), test goods 1
                        // to 4 are in department 1 and goods 5 to 8 are in department 2.
                        good = new Garvadex.AssistedClass.Good(1, e.Barcode, 1, 12.45, ResourceLookup.GetString(3658), 2d, ResourceLookup.GetString(3692));
                        break;
                    case 1:
                        good = new Garvadex.AssistedClass.Good(2, e.Barcode, 1, 12.45, ResourceLookup.GetString(3732), 2d, ResourceLookup.GetString(3766));
                        break;
                    case 2:
                        good = new Garvadex.AssistedClass.Good(3, e.Barcode, 1, 12.45, ResourceLookup.GetString(3810), 2d, "");
                        break;
                    case 3:
                        good = new Garvadex.AssistedClass.Good(4, e.Barcode, 1, 12.45, ResourceLookup.GetString(3844), 2d, "");
                        break;
                    case 4:
                        good = new Garvadex.AssistedClass.Good(5, e.Barcode, 2, 12.45, ResourceLookup.GetString(3878), 2d, "");
                        break;
                    case 5:
                        good = new Garvadex.AssistedClass.Good(6, e.Barcode, 2, 999.45, ResourceLookup.GetString(3912), 2d, "");
                        break;
                    case 6:
                        good = new Garvadex.AssistedClass.Good(7, e.Barcode, 2, 99.45, ResourceLookup.GetString(3944), 2d, "");
                        break;
                    case 7:
                        good = new Garvadex.AssistedClass.Good(8, e.Barcode, 2, 99.95, ResourceLookup.GetString(3976), 2d, "");
                        break;
                }

                if (good != null)
                {
                    // The return keeps a found good from also getting the not-found reply below.
                    KKM.AnswerBarcodeQuery(good);
                    return;
                }

                KKM.GoodNotFound();
                return;
            }
            // Reached only when the checksum fails.
            KKM.AnswerBarcodeError();
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TestForm()
        {
            // Opens a default port at speed 57600 with a timeout of 2000; the port name comes from
            // the resource table.
            newForm(ResourceLookup.GetString(4008), 57600, 2000);
        }

        /// <summary>
        /// Конструктор, подключающий объект MelmeBex к порту, настраивает форму
        /// </summary>
        /// <param name="portName">Имя порта</param>
        /// <param name="portSpeed">Скорость Порта</param>
        public TestForm(string portName, int portSpeed, int portTime)
        {
            newForm(portName, portSpeed, portTime);
        }

        /// <summary>
        /// Shared by both constructors. InitializeComponent must run first, because the failure
        /// branches and InvisAllWrite touch the controls it creates. Only IOException and
        /// UnauthorizedAccessException are handled: the message is shown and every control but the
        /// main menu is disabled, so the port menu becomes the way to connect.
        /// </summary>
        private void newForm(string portName, int portSpeed, int portTime)
        {
            InitializeComponent();

            try
            {
	            // The timeout and the barcode handler are set only after the port object exists.
	            // If the constructor throws, KKM keeps its null value.
	            KKM = new MelmeBex(portName, portSpeed);
	            KKM.PortTimeout = portTime; 
                KKM.EventBarcode += new EventHandler<QueryBarcodeEventArgs>(EventBarcode);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message);
                // Отключаем все кнопки, т.к. работать невозможно
                foreach (Control ctrl in Controls)
                    if (ctrl != RootMenu)
                        ctrl.Enabled = false;
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message);
                // Отключаем все кнопки, т.к. работать невозможно
                foreach (Control ctrl in Controls)
                    if (ctrl != RootMenu)
                        ctrl.Enabled = false;
            }

            // Runs whether or not the port opened. It also hides WriteGoods, which the designer
            // leaves visible.
            InvisAllWrite();
        }

        private void Connect_Click(object sender, EventArgs e)
        {

        }

        private void Setting_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region Кассиры

        /// <summary>
        /// Нажатие кнопки Кассиры
        /// Читает информацию о кассирах с ККМ
        /// Отображает её на экране
        /// И включает кнопку для записи данных по кассирам на ККМ
        /// </summary>
        private void ReadCashiers_Click(object sender, EventArgs e)
        {
            // Each Read handler first clears the columns; clearing the columns also drops the rows
            // of the previous table.
            InvisAllWrite();
            //// Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            // WriteCashiers_Click looks up the names nameCol and passwordCol, so these must not
            // change; the header texts are for display only.
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("nameCol", "Имя кассира");
            ViewTableKkm.Columns.Add("passwordCol", "Пароль");

            // Получаем записи о кассирах
            Garvadex.AssistedClass.Cashier[] bdCashier = KKM.GetCashiers();
            // The first column shows the zero-based position in the returned array, as text.
            for (int i = 0; i < bdCashier.Length; i++)
                ViewTableKkm.Rows.Add(i.ToString(), bdCashier[i].Name, bdCashier[i].Password);

            // Показываем кнопку для записи данных о кассирах на ККМ
            WriteCashiers.Visible = true;
        }

        /// <summary>
        /// Нажатие на кнопку записать кассиров на ККМ
        /// Данные берутся из ViewTableKkm
        /// </summary>
        private void WriteCashiers_Click(object sender, EventArgs e)
        {
            // Reads exactly the first six grid rows and ignores any rows after them. With fewer
            // than six rows, Rows[i] throws ArgumentOutOfRangeException. An empty name or password
            // cell has a null Value, so ToString throws NullReferenceException before anything is
            // sent.
            Garvadex.AssistedClass.Cashier[] bdCashier = new Garvadex.AssistedClass.Cashier[6];
            for (int i = 0; i < 6; i++)
                bdCashier[i] = new Garvadex.AssistedClass.Cashier(ViewTableKkm.Rows[i].Cells["nameCol"].Value.ToString(), ViewTableKkm.Rows[i].Cells["passwordCol"].Value.ToString());
            // All six cashiers go to the register in one call.
            KKM.SetCashiers(bdCashier);
        }

        #endregion

        #region Налоги

        /// <summary>
        /// Нажатие кнопки Налоги
        /// Читает информацию о налогах с ККМ
        /// Отображает её на экране
        /// И включает кнопку для записи данных по налогам на ККМ
        /// </summary>
        private void ReadTaxes_Click(object sender, EventArgs e)
        {
            // WriteTaxes_Click reads back the column names nameCol and rateCol.
            InvisAllWrite();
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("nameCol", "Имя налога");
            ViewTableKkm.Columns.Add("rateCol", "Ставка, %");

            // Получаем записи о налогах.
            Garvadex.AssistedClass.Tax[] bdTax = KKM.GetTaxes();
            for (int i = 0; i < bdTax.Length; i++)
                ViewTableKkm.Rows.Add(i.ToString(), bdTax[i].Name, bdTax[i].Rate);

            // Показываем кнопку для записи данных о налогах на ККМ
            WriteTaxes.Visible = true;
        }

        /// <summary>
        /// Нажатие на кнопку записать налоги на ККМ
        /// Данные берутся из ViewTableKkm
        /// </summary>
        private void WriteTaxes_Click(object sender, EventArgs e)
        {
            // Reads exactly the first four rows. The rate is shown from a double and parsed back
            // with double.Parse under the current culture. For example, 18 round-trips to 18.0,
            // while text such as 18% throws FormatException and nothing is sent.
            Garvadex.AssistedClass.Tax[] bdTax = new Garvadex.AssistedClass.Tax[4];
            for (int i = 0; i < 4; i++)
            {
                DataGridViewRow row = ViewTableKkm.Rows[i];
                bdTax[i] = new Garvadex.AssistedClass.Tax(row.Cells["nameCol"].Value.ToString(), double.Parse(row.Cells["rateCol"].Value.ToString()));
            }
            KKM.SetTaxes(bdTax);
        }

        #endregion

        #region Ключи

        /// <summary>
        /// Нажатие кнопки Ключи
        /// Читает информацию о ключах с ККМ
        /// Отображает её на экране
        /// И включает кнопку для записи данных по ключам на ККМ
        /// </summary>
        private void ReadKeys_Click(object sender, EventArgs e)
        {
            InvisAllWrite();
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            ViewTableKkm.Columns.Add("numberCol", "№");
            // The number column is read-only here; WriteKeys_Click ignores it anyway and goes by
            // row position.
            ViewTableKkm.Columns["numberCol"].ReadOnly = true;
            ViewTableKkm.Columns.Add("nameCol", "Имя клавиши");
            // A check box column holds each key's disabled flag; WriteKeys_Click reads it back
            // under the name disableCol.
            DataGridViewColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
            checkBoxColumn.Name = "disableCol";
            checkBoxColumn.HeaderText = "Заблокирована?";
            // Type.GetType("System.Boolean") gives the same type as typeof(bool).
            checkBoxColumn.ValueType = Type.GetType("System.Boolean");
            ViewTableKkm.Columns.Add(checkBoxColumn);

            // Получаем информацию о ключах
            Garvadex.AssistedClass.Key[] bdKey = KKM.GetKey();
            for (int i = 0; i < bdKey.Length; i++)
                ViewTableKkm.Rows.Add(i.ToString(), bdKey[i].Name, bdKey[i].Disable);

            // Показываем кнопку для записи данных о ключах на ККМ
            WriteKeys.Visible = true;
        }

        /// <summary>
        /// Нажатие на кнопку записать ключи на ККМ
        /// Данные берутся из ViewTableKkm
        /// </summary>
        private void WriteKeys_Click(object sender, EventArgs e)
        {
            // Reads exactly seven rows. The check box value is turned into text and parsed by
            // bool.Parse, which accepts True and False in any letter case.
            Garvadex.AssistedClass.Key[] bdKey = new Garvadex.AssistedClass.Key[7];
            for (int i = 0; i < 7; i++)
            {
                DataGridViewRow row = ViewTableKkm.Rows[i];
                bdKey[i] = new Garvadex.AssistedClass.Key(row.Cells["nameCol"].Value.ToString(), bool.Parse(row.Cells["disableCol"].Value.ToString()));
            }
            KKM.SetKey(bdKey);
        }

        #endregion

        #region ХарактеристикиТоваров

        /// <summary>
        /// Нажатие кнопки ХарактеристикиТоваров
        /// Читает информацию о характеристиках товаров с ККМ
        /// Отображает её на экране
        /// И включает кнопку для записи данных характеристик товаров на ККМ
        /// </summary>
        private void ReadGoods_Click(object sender, EventArgs e)
        {
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            // Only the columns are set here. backgroundReadGood_RunWorkerCompleted adds the rows,
            // in the same column order, when the worker ends.
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("nameCol", "Название товара");
            ViewTableKkm.Columns.Add("barcodeCol", "Штрих код");
            ViewTableKkm.Columns.Add("departmentCol", "Номер отдела");
            ViewTableKkm.Columns.Add("priceCol", "Цена, руб");

            // Progress starts at 0; backgroundReadGood_ProgressChanged moves the bar while
            // GetGoods runs.
            PercentBar.Value = 0;
            PercentBar.Visible = true;
            // The controls stay disabled until RunWorkerCompleted calls EnableAll, so the goods
            // buttons cannot start the worker a second time while it is busy.
            DisableAll();
            backgroundReadGood.RunWorkerAsync();
        }

        /// <summary>
        /// Нажатие на кнопку записать характеристики товаров на ККМ
        /// Данные берутся из ViewTableKkm
        /// </summary>
        private void WriteGoods_Click(object sender, EventArgs e)
        {
            // Builds the goods to send from the grid, keeping rows whose number lies between
            // FirstIndex and Count inclusive; Count works as the last number, not as a quantity.
            // For example, FirstIndex 3 and Count 5 send the rows numbered 3, 4 and 5, in grid
            // order.
            int index;
            // RowCount includes the empty new-row line at the bottom, and subtracting one leaves
            // it out. A grid with five goods has RowCount 6, so i runs from 0 to 4.
            int maxIndex = ViewTableKkm.RowCount - 1;
            List<Garvadex.AssistedClass.Good> bdGood = new List<Garvadex.AssistedClass.Good>();
            for (int i = 0; i < maxIndex; i++)
            {
                DataGridViewRow row = ViewTableKkm.Rows[i];
                // The first cell must hold an integer: numberCol after a read or a file load, idCol
                // in the grid filled by the open-DB item.
                index = int.Parse(row.Cells[0].Value.ToString());
                // The int index is compared with the decimal values of the two spinners.
                if (index >= FirstIndex.Value && index <= Count.Value)
                    bdGood.Add(new Garvadex.AssistedClass.Good(
                                    index,
                                    row.Cells["barcodeCol"].Value.ToString(),
                                    int.Parse(row.Cells["departmentCol"].Value.ToString()),
                                    double.Parse(row.Cells["priceCol"].Value.ToString()),
                                    row.Cells["nameCol"].Value.ToString()));
            }

            PercentBar.Value = 0;
            PercentBar.Visible = true;
            DisableAll();
            // Goods is assigned before RunWorkerAsync because backgroundWriteGood_DoWork reads it
            // once the worker starts.
            Goods = bdGood.ToArray();
            backgroundWriteGood.RunWorkerAsync();
        }

        #endregion

        #region Отчеты о товаре

        /// <summary>
        /// Заполнение таблицы для отображения отчета о товаре
        /// </summary>
        /// <param name="rows">Строки для отчета</param>
        private void ShowReportGood (Garvadex.AssistedClass.ReportGoodsRow[] rows)
        {
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("numberGoodCol", "Номер");
            ViewTableKkm.Columns.Add("nameGoodCol", "Название товара");
            ViewTableKkm.Columns.Add("Quantity", "Остаток");

            // Each report row costs one extra GetGoods call for a single good, to fetch its name.
            // When that call returns no good, the name cell is left empty.
            for (int i = 0; i < rows.Length; i++) 
            {
                Garvadex.AssistedClass.Good[] good = KKM.GetGoods(rows[i].NumberGood, 1);
                string name = "";
                if (good.Length > 0)
                    name = good[0].Name;

                // The first cell is the row's position in the report; the second is the good's
                // number from the register.
                ViewTableKkm.Rows.Add(i, rows[i].NumberGood, name, rows[i].Quantity);
            }
        }

        /// <summary>
        /// The two report buttons differ only in the flag passed to ReportGoods: true here, false
        /// in ReportGoodsNoClearTable_Click.
        /// </summary>
        private void ReportGoodsClearTable_Click(object sender, EventArgs e)
        {
            Garvadex.AssistedClass.ReportGoodsRow[] rows = KKM.ReportGoods(true);
            ShowReportGood(rows);
        }

        private void ReportGoodsNoClearTable_Click(object sender, EventArgs e)
        {
            Garvadex.AssistedClass.ReportGoodsRow[] rows = KKM.ReportGoods(false);
            ShowReportGood(rows);
        }

        #endregion

        #region Отчеты кассира

        /// <summary>
        /// Заполнение таблицы для отображения отчета кассы
        /// </summary>
        private void CashOutcome_Click(object sender, EventArgs e)
        {
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("typeCol", "Название операции");
            ViewTableKkm.Columns.Add("quantityCol", "Количество наличных");

            // Rows follow the dictionary's enumeration order and are numbered from 0 in that
            // order.
            Dictionary<String, double> dict = KKM.GetCashOutcome();
            int i = 0;
            foreach (string key in dict.Keys)
                ViewTableKkm.Rows.Add(i++, key, dict[key]);
        }

        #endregion

        #region Статус кассы

        /// <summary>
        /// Нажатие кнопки Состояние
        /// Читает информацию о статусе кассы
        /// Отображает её на экране
        /// </summary>
        private void Status_Click(object sender, EventArgs e)
        {
            // The state object is shown through its ToString in the status strip label.
            Garvadex.AssistedClass.State State = KKM.GetStateGarvadex();
            StatusKKM.Text = State.ToString();
        }

        #endregion

        #region Продажа без суммы / Надбавка без суммы

        /// <summary>
        /// Показ операций "Продажа без суммы" и "Надбавка без суммы"
        /// </summary>
        private void ReadSale_Click(object sender, EventArgs e)
        {
            InvisAllWrite();
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            // WriteSale_Click reads back the column names nameCol and valueCol.
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("nameCol", "Название операции");
            ViewTableKkm.Columns.Add("valueCol", "Значение наценки или скидки, %");

            // Получаем записи о скидках и надбавках.
            Garvadex.AssistedClass.Sale[] bdSale = KKM.GetSaleAndExtraCharge();
            for (int i = 0; i < bdSale.Length; i++)
                ViewTableKkm.Rows.Add(i.ToString(), bdSale[i].Name, bdSale[i].SaleValue);

            // Показываем кнопку для записи данных о скидках и надбавках на ККМ
            WriteSale.Visible = true;
        }

        /// <summary>
        /// Запись операций "Продажа без суммы" и "Надбавка без суммы"
        /// </summary>
        private void WriteSale_Click(object sender, EventArgs e)
        {
            // Reads exactly the first four rows. The value column is parsed with double.Parse
            // under the current culture, so a non-numeric cell throws before anything is sent.
            Garvadex.AssistedClass.Sale[] bdSale = new Garvadex.AssistedClass.Sale[4];
            for (int i = 0; i < 4; i++)
            {
                DataGridViewRow row = ViewTableKkm.Rows[i];
                bdSale[i] = new Garvadex.AssistedClass.Sale(row.Cells["nameCol"].Value.ToString(), double.Parse(row.Cells["valueCol"].Value.ToString()));
            }
            KKM.SetSaleAndExtraCharge(bdSale);
        }

        #endregion

        #region Конфигурация / Параметры печати

        /// <summary>
        /// Конфигурирование ККМ
        /// </summary>
        private void RootMenuPort_Click(object sender, EventArgs e)
        {
            // The port combo box is filled with the port names the system reports at this moment.
            string[] portNames = SerialPort.GetPortNames();

            PortSetting portSetting = new PortSetting();
            foreach (string item in portNames)
                portSetting.Port.Items.Add(item);

            // When a port is open, the dialog starts from its current name, speed and timeout.
            // Otherwise the fields keep the dialog's own defaults.
            if (KKM != null)
            {
                portSetting.Port.Text = KKM.PortName;
                portSetting.Speed.Text = KKM.PortSpeed.ToString();
                // The timeout is assigned to the spinner's decimal Value, so it has to lie inside
                // that control's range.
                portSetting.TimeOut.Value = KKM.PortTimeout;
            }

            // The dialog result is not examined. After the dialog closes, the port is reopened
            // from whatever the fields hold.
            portSetting.ShowDialog();

            // The old port is disposed before the new one is opened, since both may name the same
            // serial port; KKM stays null if the new one can't be opened.
            if (KKM != null)
                KKM.Dispose();
            KKM = null;

            // Only IOException and UnauthorizedAccessException are caught below. A speed that is
            // not an integer makes int.Parse throw FormatException out of this handler, with KKM
            // already null.
            try
            {
                KKM = new MelmeBex(portSetting.Port.Text, int.Parse(portSetting.Speed.Text));
                KKM.PortTimeout = (int)portSetting.TimeOut.Value;
                // Each new MelmeBex needs its own barcode handler; the subscription made on the
                // previous object does not carry over to this one.
                KKM.EventBarcode += new EventHandler<QueryBarcodeEventArgs>(EventBarcode);

                // Включаем все кнопки, т.к. включится ККМ
                foreach (Control ctrl in Controls)
                    if (ctrl != RootMenu)
                        ctrl.Enabled = true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show(ex.Message);
                // Отключаем все кнопки, т.к. работать невозможно
                foreach (Control ctrl in Controls)
                    if (ctrl != RootMenu)
                        ctrl.Enabled = false;
            }
        }

        #endregion

        #region Тестовые
        /// <summary>
        /// Запрос строки из ПЗУ ККМ
        /// Строку можно задать в тексте кнопки Прочитать строку
        /// </summary>
        private void ReadString_Click(object sender, EventArgs e)
        {
            // NumberString keeps the designer defaults, whole numbers from 0 to 100, so its
            // decimal Value prints without a fraction and int.Parse accepts it. The text returned
            // by ReadTest goes to the status strip.
            StatusKKM.Text = KKM.ReadTest(int.Parse(NumberString.Value.ToString())); 
        }
    #endregion

        /// <summary>
        /// Настройки параметров ККМ - ключ, времени и даты
        /// </summary>
        private void RootMenuSettingKKM_Click(object sender, EventArgs e)
        {
            // Without an open port there is no register to read the settings from.
            if (KKM == null)
                return;
            // Reads the system setting, date and time, and manager card from the register to fill
            // the dialog, then writes the edited values back after it closes. The dialog result is
            // not checked.
            SettingKkm settingForm = new SettingKkm();

            Garvadex.AssistedClass.SystemSetting systemSetting = KKM.SystemSetting;
            // The mode radio buttons stand for the two ModeKkm values; any mode other than Online
            // is shown as Offline.
            if (systemSetting.Mode == Garvadex.ModeKkm.Online)
                settingForm.Online.Checked = true;
            else
                settingForm.Offline.Checked = true;
            // Speed is carried as text in both directions.
            settingForm.Speed.Text = systemSetting.Speed;

            // The value read here is kept so that later the code can tell whether the date needs
            // to be sent.
            DateTime dateTimeKKM = KKM.GetDateTimeKKM();
            settingForm.dateTimeKKM.Value = dateTimeKKM;
            settingForm.ManagerCard.Text = KKM.GetManagerCard();
            settingForm.ShowDialog();

            Garvadex.ModeKkm mode;
            if (settingForm.Online.Checked)
                mode = Garvadex.ModeKkm.Online;
            else
                mode = Garvadex.ModeKkm.Offline;

            // The new setting carries the mode and speed from the dialog and passes 0 for the two
            // remaining arguments, whatever the register returned for them.
            Garvadex.AssistedClass.SystemSetting newSystemSetting =
                new Garvadex.AssistedClass.SystemSetting(
                    mode, //Online,Offline
                    settingForm.Speed.Text, 
                    0, 
                    0);
            KKM.SystemSetting = newSystemSetting;

            // The date is sent only when the picker differs from the value read, so a picker left
            // untouched writes nothing.
            if (settingForm.dateTimeKKM.Value != dateTimeKKM)
                KKM.SetDateTimeKKM(settingForm.dateTimeKKM.Value);

            // The manager card text is written every time, changed or not.
            KKM.SetManagerCard(settingForm.ManagerCard.Text);
        }

        #region Отделы

        /// <summary>
        /// Нажатие кнопки Отделы
        /// Читает информацию о отделах с ККМ
        /// Отображает её на экране
        /// И включает кнопку для записи данных по отделам на ККМ
        /// </summary>
        private void ReadDepartament_Click(object sender, EventArgs e)
        {
            InvisAllWrite();
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            // WriteDepartaments_Click reads nameCol, nameNumberTax, nameCapacity and disableCol by
            // these names.
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("nameCol", "Название");
            ViewTableKkm.Columns.Add("nameNumberTax", "Индекс налога");
            ViewTableKkm.Columns.Add("nameCapacity", "Разрядность отдела");
            DataGridViewColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
            checkBoxColumn.Name = "disableCol";
            checkBoxColumn.HeaderText = "Заблокирована?";
            checkBoxColumn.ValueType = Type.GetType("System.Boolean");
            ViewTableKkm.Columns.Add(checkBoxColumn);

            // Получаем информацию об отделах
            Garvadex.AssistedClass.Department[] departments = KKM.GetDepartments();
            for (int i = 0; i < departments.Length; i++)
                ViewTableKkm.Rows.Add(i.ToString(), departments[i].Name, departments[i].IndexTax, departments[i].Capacity, departments[i].DisableKey);

            // Показываем кнопку для записи данных об отделах на ККМ
            WriteDepartaments.Visible = true;
        }

        /// <summary>
        /// Нажатие на кнопку записать отделы на ККМ
        /// Данные берутся из ViewTableKkm
        /// </summary>
        private void WriteDepartaments_Click(object sender, EventArgs e)
        {
            // Reads exactly sixteen rows. Tax index and capacity go through byte.Parse, so each
            // must be a whole number from 0 to 255; a value of 256 throws OverflowException and
            // nothing is sent.
            Garvadex.AssistedClass.Department[] bdDep = new Garvadex.AssistedClass.Department[16];
            for (int i = 0; i < 16; i++)
            {
                DataGridViewRow row = ViewTableKkm.Rows[i];
                bdDep[i] = new Garvadex.AssistedClass.Department(
                    row.Cells["nameCol"].Value.ToString(),
                    byte.Parse(row.Cells["nameNumberTax"].Value.ToString()),
                    byte.Parse(row.Cells["nameCapacity"].Value.ToString()),
                    bool.Parse(row.Cells["disableCol"].Value.ToString()));
            }
            KKM.SetDepartments(bdDep);
        }

        #endregion

        #region Логотип

        /// <summary>
        /// Нажатие кнопки Логотип
        /// Читает информацию о логотипе с ККМ
        /// Отображает её на экране
        /// И включает кнопку для записи данных по логотипу на ККМ
        /// </summary>
        private void ReadLogo_Click(object sender, EventArgs e)
        {
            InvisAllWrite();
            // The logo is read before the columns are rebuilt. Each string from GetLogoString
            // becomes one numbered row.
            Garvadex.AssistedClass.Logo logo = KKM.LogoText;
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("logoText", "Логотип");
            
            string [] strLogo = logo.GetLogoString();
            for (int i = 0; i < strLogo.Length; i++)
                ViewTableKkm.Rows.Add(i, strLogo[i]);

            // Показываем кнопку для записи данных о логотипе на ККМ
            WriteLogo.Visible = true;
        }

        /// <summary>
        /// Нажатие на кнопку записать логотип на ККМ
        /// Данные берутся из ViewTableKkm
        /// </summary>
        private void WriteLogo_Click(object sender, EventArgs e)
        {
            // Takes the text of the first two grid rows only, from the logoText column, and sends
            // them as one Logo.
            string[] textArry = new string[2];

            for (short i = 0; i < 2; i++)
            {
                DataGridViewRow row = ViewTableKkm.Rows[i];
                textArry[i] = row.Cells["logoText"].Value.ToString();
            }
            Garvadex.AssistedClass.Logo logo = new Garvadex.AssistedClass.Logo(textArry);
            KKM.LogoText = logo;
        }
        #endregion

        #region Формат печати

        /// <summary>
        /// Конфигурация настроек печати
        /// </summary> 
        private void RootMenuPrintKKM_Click(object sender, EventArgs e)
        {
            // Without an open port there is nothing to read, so the dialog is not shown.
            if (KKM == null)
                return;
            // The four flags read here fill the dialog's check boxes and are sent back in the same
            // order after the dialog closes. The dialog result is not checked.
            Garvadex.AssistedClass.PrintPreferences printPref = KKM.PrintPreferences;

            PrintFormatKkm printForm = new PrintFormatKkm();
            printForm.КрупныйШрифт.Checked = printPref.LargeFont;
            printForm.ИнкассацияВКонцеСмены.Checked = printPref.Collection;
            printForm.ПолныйСменныйОтчет.Checked = printPref.FullSessionReport;
            printForm.ПечататьНалогиВЧеке.Checked = printPref.PrintTaxes;
            printForm.ShowDialog();
            KKM.PrintPreferences = new Garvadex.AssistedClass.PrintPreferences(printForm.КрупныйШрифт.Checked, printForm.ИнкассацияВКонцеСмены.Checked, printForm.ПолныйСменныйОтчет.Checked, printForm.ПечататьНалогиВЧеке.Checked);
        }

        #endregion

        #region Некоторые методы

        private void FirstIndex_ValueChanged(object sender, EventArgs e)
        {
            // The range spinners affect only goods, so changing the first index hides the other
            // write buttons and shows WriteGoods.
            InvisAllWrite();
            WriteGoods.Visible = true;
            // Raising Count's minimum to FirstIndex and resetting Count keeps Count, the last
            // number, from ever falling below the first. For example, setting FirstIndex to 50
            // gives Count 50, so a read then fetches one good. Setting Count.Value here also
            // raises Count_ValueChanged.
            Count.Minimum = FirstIndex.Value;
            Count.Value = FirstIndex.Value;
        }
        private void Count_ValueChanged(object sender, EventArgs e)
        {
            // Any change of the last number makes WriteGoods visible.
            WriteGoods.Visible = true;
        }

        private void NumberOperation_Click(object sender, EventArgs e)
        {
            // Устанавливаем названия колонок
            ViewTableKkm.Columns.Clear();
            ViewTableKkm.Columns.Add("numberCol", "№");
            ViewTableKkm.Columns.Add("nameCol", "Название операции");
            ViewTableKkm.Columns.Add("countCol", "Количество операции");

            // Counters are listed in dictionary order and numbered from 0.
            Dictionary<String, int> counters = KKM.GetNumberOperation();
            int num = 0;
            foreach (string key in counters.Keys)
                ViewTableKkm.Rows.Add(num++, key, counters[key]);
        }

        /// <summary>
        /// Нажатие на кнопку сохранить
        /// Сохраняет данные из таблицы пред этим выбрав пусть
        /// </summary>
        private void сохранитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // saveToFile writes the chosen path and overwrites any existing file.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = "c:\\";
            sfd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (sfd.FileName.Length > 0)
                    saveToFile(sfd.FileName);
            }
        }

        /// <summary>
        /// Закрывает порт по закрытию формы
        /// </summary>
        private void TestForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The port is released when the form closes; FormClosing has already saved its
            // settings by then.
            if (KKM != null)
                KKM.Dispose();
        }

        private void TestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the port name, speed and timeout under HKEY_CURRENT_USER, in the subkey of
            // SoftWareGARVADEX named by the form caption without its first seven characters. The
            // parent key is opened read-only, and only the section subkey is opened for writing.
            // OpenSubKey returns null when a key is missing, which makes the next call throw
            // NullReferenceException.
            if (KKM != null)
            {
                Microsoft.Win32.RegistryKey Root = Microsoft.Win32.Registry.CurrentUser;
                Microsoft.Win32.RegistryKey programm = Root.OpenSubKey("SoftWareGARVADEX");

                // Text.Remove(0, 7) throws ArgumentOutOfRangeException for a caption shorter than
                // seven characters. Every registry handler and both XML base paths build the same
                // section name this way.
                string section = this.Text.Remove(0, 7);
                Microsoft.Win32.RegistryKey sectionRegistry = programm.OpenSubKey(section, true);

                // Speed is stored as a string and the timeout as a number.
                sectionRegistry.SetValue("UsePort", KKM.PortName);
                sectionRegistry.SetValue("UseSpeed", KKM.PortSpeed.ToString());
                sectionRegistry.SetValue("UseTimeOut", KKM.PortTimeout);                
            }
        }

        /// <summary>
        /// Загружает данные из файла (название файла получит от пользователя)
        /// </summary>
        private void загрузитьИзФайлаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When the dialog is cancelled, fileName stays empty; loadGoodsFromFile then loads
            // nothing but still shows WriteGoods.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = "c:\\";
            openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            string fileName = "";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog.FileName.Length > 0)
                    fileName = openFileDialog.FileName;
            }
            loadGoodsFromFile(fileName);
        }

        /// <summary>
        /// Загрузка данных из файла fileName
        /// </summary>
        /// <param name="fileName">Имя файла для открытия(адрес)</param>
        private void loadGoodsFromFile(string fileName)
        {
            // Reads a cp1251 tab-separated file with one good per line: number, name, barcode,
            // department, price. This is the layout saveToFile writes for a five-column goods
            // grid. Each field is parsed on its own; a bad field gets a default and a message box
            // naming the line, and the line is still added. After loading, FirstIndex is 1 and
            // Count is the line count plus one.
            if (fileName != "")
            {
                int id = 0;
                string name = "";
                string barcode = "";
                int department = 0;
                double price = 0;
                // Line counter for the messages, starting at 1. After the loop it is one more than
                // the number of lines read.
                int i = 1;
            //// Очищаем таблицу, если там что-то было
            ViewTableKkm.Columns.Clear();
                // Устанавливаем названия колонок
                ViewTableKkm.Columns.Add("numberCol", "№");
                ViewTableKkm.Columns.Add("nameCol", "Название товара");
                ViewTableKkm.Columns.Add("barcodeCol", "Штрих код");
                ViewTableKkm.Columns.Add("departmentCol", "Номер отдела");
                ViewTableKkm.Columns.Add("priceCol", "Цена, руб");

                // Создаем экземпляр класса StreamReader
                StreamReader streamReader = new StreamReader(fileName, Encoding.GetEncoding(1251));
                // и начинаем читать из него строку за строкой
                while(!streamReader.EndOfStream)
                {
                    string str = streamReader.ReadLine();
                    #region Считывание ID
                    // Split always yields at least one part, so the first field can fail only by
                    // format or by overflow; the bare catch takes an OverflowException, as for
                    // 99999999999. A NULL that saveToFile wrote for an empty cell parses as a
                    // format error and becomes 0.
                    try
                    {
                        id = int.Parse(str.Split('\t')[0]);
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show("Номера в " + i + " сроке не является целочисленым. " +
                                                     "\nНомеру товара будет присвоен номер 0.");
                        id = 0;
                    }
                    catch
                    {
                        MessageBox.Show("Номера в " + i + " сроке не является целочисленым. " +
                                                     "\nНомеру товара будет присвоен номер 0.");
                        id = 0;
                    }
                    // Negative numbers are replaced with 0 as well.
                    if (id < 0)
                    {
                        MessageBox.Show("Номер в " + i + " строке не может быть меньше 0. " +
                                                        "\nНомеру товара будет присвоен номер 0.");
                        id = 0;
                    }
                    #endregion

                    #region Считывание Наименование
                    // A line without a tab has no second part, so indexing it throws
                    // IndexOutOfRangeException and the name becomes Не задано.
                    try
                        {
                            name = str.Split('\t')[1];
                        }
                        catch (IndexOutOfRangeException)
                        {
                            MessageBox.Show("В " + i + " строке отсутствует наименование. " +
                                                                    "\nБудет присвоено имя \"Не задано\".");
                            name = "Не задано";
                        }
                        catch
                        {
                            MessageBox.Show("В " + i + " строке неопределенный формат наименования. " +
                                                                    "\nБудет присвоено имя \"Не задано\".");
                            name = "Не задано";
                        }
                    #endregion

                    #region Считывание штрих кода
                    // A missing third field gets the fixed barcode shown in the message. A field
                    // that is present but empty stays empty, because an empty string raises no
                    // error.
                    try
                    {
                        barcode = str.Split('\t')[2];
                    }
                    catch (IndexOutOfRangeException)
                    {
                        MessageBox.Show("В " + i + " строке отсутствует штрих код. " +
                                                                "\nПрисвоен диапазон \"123456789101\".");
                        barcode = "123456789101";
                    }
                    catch
                    {
                        MessageBox.Show("В " + i + " строке неопределенный формат штрих кода. " +
                                                                "\nПрисвоен диапазон \"123456789101\".");
                        barcode = "123456789101";
                    }
                    #endregion

                    #region Считывание отдела
                    try
                    {
                        department = int.Parse(str.Split('\t')[3]);
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show("Ошибка в получении данных строке " + i + ", номера отдела. " + 
                                                    "\nБудет присвоен номер отдела 1.");
                        department=1;
                    }
                    catch (IndexOutOfRangeException)
                    {
                        MessageBox.Show("Ошибка в получении данных строке " + i + ", номера отдела. " +
                                                    "\nБудет присвоен номер отдела 1.");
                        department=1;
                    }
                    catch
                    {
                        MessageBox.Show("Ошибка в получении данных строке " + i + ", номера отдела. " +
                                                    "\nБудет присвоен номер отдела 1.");
                        department=1;
                    }
                    // Department must be 1 to 16; a value outside that range, such as 17, is
                    // replaced with 1 after a second message.
                    if (department < 1 || department > 16)
                    {
                        MessageBox.Show("Данный отдел не существует! Отдел для товара № " + i + "может принимать от 1 до 16." +
                                                    "\nБудет присвоен номер отдела 1.");
                        department = 1;
                    }
                    #endregion

                    #region Считывание цены
                    try
                    {
                        price = double.Parse(str.Split('\t')[4]);
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show("Не верный формат записи цены в " + i + " строке. " +
                                                                    "\nБудет присвоена цена = 0 рублей.");
                        price = 0;
                    }
                    catch (IndexOutOfRangeException)
                    {
                        MessageBox.Show("В " + i + " строке отсутствует цена. " +
                                                                    "\nБудет присвоена цена = 0 рублей.");
                        price = 0;
                    }
                    catch
                    {
                        MessageBox.Show("Не верный формат записи цены в " + i + " строке. " +
                                                                    "\nБудет присвоена цена = 0 рублей.");
                        price = 0;
                    }
                    #endregion
                    // Values go in positionally, matching the five columns set above.
                    ViewTableKkm.Rows.Add(id, name, barcode, department, price);
                    i++;
                }
                // закрываем файл
                streamReader.Close();
                // FirstIndex is set before Count because its change handler resets Count to
                // FirstIndex. With three lines read, i ends at 4 and Count becomes 4, so
                // WriteGoods sends numbers 1 to 4. A file of 10000 lines or more would set Count
                // above its maximum of 10000, which throws ArgumentOutOfRangeException.
                FirstIndex.Value = 1;
                Count.Value = (i);
            }
            WriteGoods.Visible = true;
            // The write-changes item stays disabled until the grid is compared with the base
            // again.
            пунктМенюЗаписатьИзменения.Enabled = false;
        }

        #endregion

        #region Поиск

        /// <summary>
        /// Поиск строки при нажатии enter
        /// </summary>
        private void textForFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the search box starts the same search as the Find menu item.
            if (e.KeyChar == (char)Keys.Enter)
                findInColum();
        }

        private void findInColum()
        {
            if (textForFind.Text == "Поиск:")
                MessageBox.Show("Введите текст для поиска!");

            // Searches only when exactly one cell is selected; it searches that cell's column from
            // the top.
            if (ViewTableKkm.SelectedCells.Count == 1)
            {
                string text = textForFind.Text;
                int colomIndex = ViewTableKkm.SelectedCells[0].ColumnIndex;

                foreach (DataGridViewRow row in ViewTableKkm.Rows)
                {
                    if (row.Cells[colomIndex].Value != null)
                    {
                        // The match is exact on the cell's text, case included, and the first
                        // matching row becomes the current cell.
                        if (row.Cells[colomIndex].Value.ToString() == text)
                        {
                            ViewTableKkm.CurrentCell = row.Cells[colomIndex];
                            break;
                        }
                    }

                    else
                    {
                        // A null cell ends the search with the not-found message. The empty
                        // new-row line at the bottom has null cells, so a search that finds
                        // nothing above it ends here; an empty cell higher up stops the search
                        // early too.
                        MessageBox.Show("Ничего не найдено!");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Функция для обработки события клика на строке ввода для поиска 
        /// </summary>
        private void textForFind_Click(object sender, EventArgs e)
        {
            // Clears the placeholder text on the first click, so typing starts in an empty box.
            if (textForFind.Text == "Поиск:")
                textForFind.Text = "";
        }

        /// <summary>
        /// Функция для обработки события клика на кнопку поиска
        /// </summary>
        private void найтиToolStripMenuItem_Click(object sender, EventArgs e)
        {
           findInColum();
        }
        #endregion

        #region Работа с БД

        private void RootMenuDefaultFile_Click(object sender, EventArgs e)
        {
            // The default-file dialog receives the same registry section name, built from the
            // caption.
            DefaultFile defaultFileForm = new DefaultFile();
            defaultFileForm.kkmName = this.Text.Remove(0, 7);
            defaultFileForm.ShowDialog();
        }

        /// <summary>
        /// Сохранение в реестр
        /// </summary>
        private void сохранитьПоУмолчаниюToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey Root = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey programm = Root.OpenSubKey("SoftWareGARVADEX");

            string section = this.Text.Remove(0, 7);
            Microsoft.Win32.RegistryKey sectionRegistry = programm.OpenSubKey(section, true);
            // A missing registry value makes GetValue return null, and ToString on it throws
            // NullReferenceException, which the catch turns into a message.
            try
            {
                string fileName = "";
                // The default goods file is used only for the goods grid (five columns, the third
                // headed as the barcode); the collection file only for three columns with a
                // matching third header. Any other grid shows the no-default-file message.
                if (ViewTableKkm.Columns.Count == 5 && ViewTableKkm.Columns[2].HeaderText == "Штрих код")
                    fileName = sectionRegistry.GetValue("DefaultFileGood").ToString();
                if (ViewTableKkm.Columns.Count == 3 && ViewTableKkm.Columns[2].HeaderText == "Время проведения инкассации")
                    fileName = sectionRegistry.GetValue("DefaultFileTimeInkass").ToString();
                if (fileName != "")
                    saveToFile(fileName);
                else
                    MessageBox.Show("Нет файла по умолчанию");
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("Сначала укажите в окне \"Работа с БД\" все файлы по умолчанию!");
            }
        }

        /// <summary>
        /// Сохранение в файл с выбором файла
        /// </summary>
        private void saveToFile(string fileName)
        {
            // Opens the file for overwriting in code page 1251, the encoding loadGoodsFromFile
            // reads.
            StreamWriter streamWriter = new StreamWriter(fileName, false, Encoding.GetEncoding(1251));
            // A grid with a timeInkass or dayInkass column gets a header line giving the period
            // since the last save: from the registry value lastInkas, or from now when that value
            // is absent, up to now. Now is then stored as the new lastInkas. If the last save was
            // yesterday morning, the line holds both times separated by a semicolon.
            if (ViewTableKkm.Columns["timeInkass"] != null || ViewTableKkm.Columns["dayInkass"] != null)
            {
                Microsoft.Win32.RegistryKey Root = Microsoft.Win32.Registry.CurrentUser;
                Microsoft.Win32.RegistryKey programm = Root.OpenSubKey("SoftWareGARVADEX");

                string section = this.Text.Remove(0, 7);
                Microsoft.Win32.RegistryKey sectionRegistry = programm.OpenSubKey(section, true);

                DateTime firstInk;
                if (sectionRegistry.GetValue("lastInkas") == null)
                    firstInk = DateTime.Now;
                else
                    firstInk = DateTime.Parse(sectionRegistry.GetValue("lastInkas").ToString());
                DateTime lastInk = DateTime.Now;
                // Two times on the same date give a single date.
                if (firstInk.Date == lastInk.Date)
                    streamWriter.WriteLine(lastInk);
                else
                    streamWriter.WriteLine(firstInk.ToString() + "; " + lastInk.ToString());
                // SetValue stores the DateTime as its text, and the next save reads it back with
                // DateTime.Parse under the current culture.
                sectionRegistry.SetValue("lastInkas", lastInk);
                sectionRegistry.Close();
            }


            foreach (DataGridViewRow row in ViewTableKkm.Rows)
            {
                // Skips the empty new-row line at the bottom, so a grid with three goods and that
                // line writes three lines.
                if (row.Index != ViewTableKkm.RowCount - 1)
                {
                    // Cells are joined with tabs with no tab after the last one; an empty cell is
                    // written as NULL, so every row keeps one field per column.
                    foreach (DataGridViewCell cell in row.Cells)
                        if (cell.Value == null)
                            streamWriter.Write(cell.ColumnIndex != row.Cells.Count - 1 ? "NULL\t" : "NULL");
                        else if (cell.ColumnIndex != row.Cells.Count - 1)
                            streamWriter.Write(cell.Value.ToString() + "\t");
                        else
                            streamWriter.Write(cell.Value.ToString());
                    streamWriter.WriteLine();
                }
            }

            streamWriter.Close();
        }

        /// <summary>
        /// Загрузка из файла по умолчанию
        /// </summary>
        private void загрузитьИзФайлаПоУмолчаниюToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey Root = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey programm = Root.OpenSubKey("SoftWareGARVADEX");
            string section = this.Text.Remove(0, 7);
            Microsoft.Win32.RegistryKey sectionRegistry = programm.OpenSubKey(section, true);
            try
            {
                // A missing DefaultFileGood value makes ToString throw NullReferenceException,
                // which is shown as a message. The finally block closes the registry key.
                string fileName = sectionRegistry.GetValue("DefaultFileGood").ToString();
                loadGoodsFromFile(fileName);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("Сначала укажите в окне \"Работа с БД\" файл по умолчанию!");
            }
            finally
            {
                sectionRegistry.Close();
            }
        }
        #endregion

        #region Родные события
        /// <summary>
        /// Начало считывания товаров
        /// </summary>
        private void backgroundReadGood_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread. Count is the last number, so the quantity is Count -
                // FirstIndex + 1; FirstIndex 1 and Count 10 read goods 1 to 10. The worker is
                // passed in so GetGoods can report progress.
                e.Result = KKM.GetGoods((int)FirstIndex.Value, (int)Count.Value - (int)FirstIndex.Value + 1, backgroundReadGood);
            }
            catch (Exception ex)
            {
                // On failure the message is shown and e.Result stays null, which
                // RunWorkerCompleted treats as no goods.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///  Конец считывания товаров
        /// </summary>
        private void backgroundReadGood_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Получем информацию о товарах
            Garvadex.AssistedClass.Good[] bdGood = (Garvadex.AssistedClass.Good[])e.Result;
            // Result is null when the read failed. Rows are added positionally in the column order
            // set by ReadGoods_Click.
            if (bdGood != null)
                for (int i = 0; i < bdGood.Length; i++)
                    ViewTableKkm.Rows.Add(bdGood[i].NumberGood, bdGood[i].Name, bdGood[i].Barcode, bdGood[i].Department, bdGood[i].Price);
            WriteGoods.Visible = true;

            PercentBar.Visible = false;
            // The scroll bars are switched off and then set to vertical, leaving the grid with
            // only a vertical bar after the new rows are added.
            ViewTableKkm.ScrollBars = ScrollBars.None;
            ViewTableKkm.ScrollBars = ScrollBars.Vertical;
            EnableAll();
        }

        /// <summary>
        /// The bar keeps the ProgressBar default range of 0 to 100, and setting Value outside that
        /// range throws.
        /// </summary>
        private void backgroundReadGood_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {PercentBar.Value = e.ProgressPercentage;
        }


        /// <summary>
        /// Начало процесса передачи товаров
        /// </summary>
        private void backgroundWriteGood_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // SetGoods sends every good in Goods and reports progress through the worker. An
                // exception is shown as a message, and the worker still completes.
                e.Result = 0;
                KKM.SetGoods(Goods, backgroundWriteGood);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///  Завешение процесса передачи товаров
        /// </summary>
        private void backgroundWriteGood_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after success and failure alike, re-enabling the controls and hiding the bar.
            EnableAll();
            PercentBar.Visible = false;
        }

        private void backgroundWriteGood_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PercentBar.Value = e.ProgressPercentage;
        }

        #endregion

	    #region База товаров
        /// <summary>
        /// Открывает БД из файла
        /// </summary>
        private void открытьБДToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the local base. The first column is named idCol, the name that
            // оставитьТолькоИзмененияToolStripMenuItem_Click and
            // отправитьСтрокуНаККМToolStripMenuItem_Click read.
            ViewTableKkm.Columns.Clear();

            ViewTableKkm.Columns.Add("idCol", "ID");
            ViewTableKkm.Columns.Add("nameCol", "Название товара");
            ViewTableKkm.Columns.Add("barcodeCol", "Штрих код");
            ViewTableKkm.Columns.Add("departmentCol", "Номер отдела");
            ViewTableKkm.Columns.Add("priceCol", "Цена, руб");

            // Each slot from 1 to maxGoods that holds a good becomes a row, in id order, with all
            // values shown as text.
            for (int i = 1; i <= maxGoods; i++)
                if (bdGoods[i] != null)
                    ViewTableKkm.Rows.Add(
                        i.ToString(),
                        bdGoods[i].Name,
                        bdGoods[i].Barcode,
                        bdGoods[i].Department.ToString(),
                        bdGoods[i].Price.ToString());

            WriteGoods.Visible = true;
            // FirstIndex is set first because its change handler resets Count. With maxGoods 120
            // the range becomes 1 to 120, covering every row shown; with an empty base, Count is
            // not set here.
            FirstIndex.Value = 1;
            if (maxGoods > 0)
                Count.Value = maxGoods;
            пунктМенюЗаписатьИзменения.Enabled = false;
        }

	    /// <summary>
	    /// Сохранение изменений товаров
	    /// </summary>
	    private void оставитьТолькоИзмененияToolStripMenuItem_Click(object sender, EventArgs e)
	    {
		    // Compares each grid row, except the new-row line, with the base slot for its id. A
		    // row equal in all four fields is removed from the grid; a differing row replaces the
		    // slot, and a row whose slot is empty fills it. The grid ends with only new and
		    // changed rows, the base holds the merged data, and the write item is enabled so it
		    // can be saved.
		    DataGridViewRow row;
		    int i = 0;
		    try
		    {
			    // Rows.Count is read on every pass, so the bound shrinks as rows are removed.
			    for (; i < ViewTableKkm.Rows.Count - 1; i++)
			    {
				    row = ViewTableKkm.Rows[i];
				    // Needs the idCol column, which only the grid shown by the open-base item has.
				    // On any other grid the lookup throws, and the catch reports it after the rows
				    // before it have already been processed. An id of 10000 or more is outside
				    // bdGoods and ends up in the same catch.
				    int id = int.Parse(row.Cells["idCol"].Value.ToString());
				    string name = row.Cells["nameCol"].Value.ToString();
				    string barcode = row.Cells["barcodeCol"].Value.ToString();
				    int dep = int.Parse(row.Cells["departmentCol"].Value.ToString());
				    double price = double.Parse(row.Cells["priceCol"].Value.ToString());

				    if (bdGoods[id] != null)
					    if (bdGoods[id].Name == name && bdGoods[id].Barcode == barcode
						    && bdGoods[id].Department == dep && bdGoods[id].Price == price)
					    {
						    //Совпадает - удаляем строку
						    i--;
						    // i was decremented first, so after the removal the loop's i++ comes
						    // back to the same index, which now holds the next row. Example: ids
						    // 1, 2 and 3 with 2 unchanged; once row 2 is removed, id 3 sits at
						    // index 1 and is checked next.
						    ViewTableKkm.Rows.Remove(row);
					    }
					    else
						    //Не верно - исправляем
						    bdGoods[id] = new Garvadex.AssistedClass.Good(id, barcode, dep, price, name);
				    else
					    bdGoods[id] = new Garvadex.AssistedClass.Good(id, barcode, dep, price, name);

				    // maxGoods grows to the largest id seen, so the XML writer and the open-base
				    // loop include new goods.
				    if (id > maxGoods)
					    maxGoods = id;
			    }
		    }
		    catch (Exception ex)
		    {
			    // Processing stops at the failing row; rows before it are already applied, and the
			    // write item is enabled anyway.
			    MessageBox.Show("Ошибка в обновлении таблицы!\r\n" + ex.Message);
		    }

		    пунктМенюЗаписатьИзменения.Enabled = true;
	    }

	    /// <summary>
	    /// Запись файла XML
	    /// </summary>
	    private void пунктМенюЗаписатьИзменения_Click(object sender, EventArgs e)
	    {
		    // Writes every good in bdGoods, ids 1 to maxGoods, as a Goods element under a Table
		    // root. The attributes id, name, barcode, dep and price are the names TestForm_Load
		    // reads back. The file name is a resource prefix, then the caption-derived section,
		    // then _BD.xml.
		    XmlDocument xmlDoc = new XmlDocument();
		    // XmlDocument.Save takes the file encoding from this declaration, so the file is
		    // written as UTF-16, like the empty file TestForm_Load can create.
		    XmlDeclaration xmlDelc = xmlDoc.CreateXmlDeclaration("1.0", "UTF-16", null);
		    xmlDoc.AppendChild(xmlDelc);
		    XmlNode root = xmlDoc.CreateElement("Table");
		    xmlDoc.AppendChild(root);

            string kkmName = this.Text.Remove(0, 7);

		    try
		    {
			    for (int i = 1; i <= maxGoods; i++)
				    if (bdGoods[i] != null)
				    {
					    XmlNode row = xmlDoc.CreateElement("Goods");
					    XmlAttribute id = xmlDoc.CreateAttribute("id");
					    id.Value = i.ToString();
					    row.Attributes.Append(id);
					    XmlAttribute name = xmlDoc.CreateAttribute("name");
					    name.Value = bdGoods[i].Name;
					    row.Attributes.Append(name);
					    XmlAttribute barcode = xmlDoc.CreateAttribute("barcode");
					    barcode.Value = bdGoods[i].Barcode.ToString();
					    row.Attributes.Append(barcode);
					    XmlAttribute dep = xmlDoc.CreateAttribute("dep");
					    dep.Value = bdGoods[i].Department.ToString();
					    row.Attributes.Append(dep);
					    XmlAttribute price = xmlDoc.CreateAttribute("price");
					    // Price is written with ToString under the current culture and parsed back
					    // by double.Parse in TestForm_Load.
					    price.Value = bdGoods[i].Price.ToString();
					    row.Attributes.Append(price);
					    xmlDoc.DocumentElement.AppendChild(row);
				    }

			    xmlDoc.Save(ResourceLookup.GetString(10144) + kkmName + "_BD.xml");
		    }
		    catch (Exception ex)
		    {
			    MessageBox.Show("Ошибка записи в БД!\r\n" + ex.Message);
		    }

		    // The item stays enabled after a save.
		    пунктМенюЗаписатьИзменения.Enabled = true;
	    }
        #endregion

        private void ViewTableKkm_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Запись базы данных при загрузке
        /// </summary>
        private void TestForm_Load(object sender, EventArgs e)
        {
            // Allocated once per form. Every id read from the file indexes this array, so an id of
            // 10000 or more throws IndexOutOfRangeException; the general catch handles it and
            // keeps the goods read before it.
            bdGoods = new Garvadex.AssistedClass.Good[10000]; //массив в котором хранится БД
            int id; //текущий id считываемой записи
            string kkmName = this.Text.Remove(0, 7); //имя файла БД
            XmlTextReader xmlReader = null;
            try
            {
                xmlReader = new XmlTextReader(ResourceLookup.GetString(10190) + kkmName + "_BD.xml");
                // With no resolver, external DTD or entity references are not fetched, and
                // whitespace nodes are skipped.
                xmlReader.XmlResolver = null;
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;

                while (xmlReader.Read())
                {
                    // Only Goods elements are read; each one fills its slot and raises maxGoods. A
                    // missing attribute makes GetAttribute return null, and int.Parse or
                    // double.Parse of null throws, which ends the load through the general catch.
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "Goods")
                    {
                        id = int.Parse(xmlReader.GetAttribute("id"));
                        if (id > maxGoods)
                            maxGoods = id;
                        bdGoods[id] = new Garvadex.AssistedClass.Good(id, xmlReader.GetAttribute("barcode"),
                            int.Parse(xmlReader.GetAttribute("dep")), double.Parse(xmlReader.GetAttribute("price")),
                            xmlReader.GetAttribute("name"));
                    }
                }
            }
            catch (FileNotFoundException)
            {
                //Возникает, когда нет файла БД
                if (MessageBox.Show("Отсуствует файл базы данных! \r\nХотите создать пустой?",
                    "Пустой файл!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // On request, a missing base file is replaced by an empty Table document in
                    // UTF-16, the same shape пунктМенюЗаписатьИзменения_Click writes. Declining
                    // leaves bdGoods empty.
                    XmlTextWriter xmlWriter = null;
                    try
                    {
                        xmlWriter = new XmlTextWriter(ResourceLookup.GetString(10384) + kkmName + "_BD.xml",
                            Encoding.Unicode);
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("Table");
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show("Ошибка при записи!\r\n" + ex2.Message);
                    }
                    finally
                    {
                        if (xmlWriter != null)
                        xmlWriter.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при загрузке БД!\r\n" + ex.Message);
            }
            finally
            {
                // The reader is closed in every path, including when the file was missing.
                if (xmlReader != null)
                xmlReader.Close();
            }
        }

        /// <summary>
        /// Договор на отправу строки товара на ККМ
        /// </summary>
        private void отправитьСтрокуНаККМToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the current grid row on its own to the register, synchronously on the UI
            // thread and without progress. It reads idCol by name, so it works on the grid from
            // the open-base item. CurrentRow is null when the grid has no current cell.
            DataGridViewRow row = ViewTableKkm.CurrentRow;
            int id = int.Parse(row.Cells["idCol"].Value.ToString());
            string name = row.Cells["nameCol"].Value.ToString();
            string barcode = row.Cells["barcodeCol"].Value.ToString();
            int dep = int.Parse(row.Cells["departmentCol"].Value.ToString());
            double price = double.Parse(row.Cells["priceCol"].Value.ToString());
            Garvadex.AssistedClass.Good[] goodsOnKkm = new Garvadex.AssistedClass.Good[1];
            goodsOnKkm[0] = new Garvadex.AssistedClass.Good(id, barcode, dep, price, name);
            KKM.SetGoods(goodsOnKkm);
        }
    }
}
