/*
 * Exposes a cash register on a COM port to the 1C host as a COM add-in. The host looks up
 * properties and methods by Russian or English name, gets back numbers from the Props and Methods
 * enums, and calls CallAsFunc, which dispatches to the private Open, Close, UploadGoods,
 * DownloadReport, LoadSucces, DeviceTest and EventProcessed helpers. Open has to come first,
 * because it returns the connection id that Close, UploadGoods, DownloadReport, LoadSuccess and
 * EventProcessed take back. The static ports and cashs dictionaries map that id to a port number,
 * and the port number to one Garvadex.MelmeBex shared by every id and instance on that port.
 * Device events go to the host through V81Data.AsyncEvent. Device failures that the helpers catch
 * are stored in lastError and textLastError for GetLastError to return.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

using Garvadex.GarvadexException;
using Garvadex.AssistedClass;
using MELMEBEX.AddInLib;

namespace MELMEBEX
{
    /// <summary>
    /// The COM attributes let the host create the component by ProgId. LicenseManager.Validate in
    /// the constructor uses the LicenseProvider attribute to choose Licensing.LicenseKeyProvider.
    /// </summary>
    [Guid("0339E962-6744-4844-9408-1A795828CCBF")]
    [ComVisible(true)]
    [ProgId("AddIn.MELMEBEX")]
    [LicenseProviderAttribute(typeof(Licensing.LicenseKeyProvider))]
    public class GARVADEXComponent : IInitDone, ILanguageExtender
    {
        //Для взаимодействия с 1С
        private const string c_AddinName = "MELMEBEX";
        /// <summary>
        /// The property numbers handed to the host are these enum values, 0 through 7, so this
        /// order is shared by FindProp, GetPropVal, SetPropVal and IsPropWritable. LastProp has to
        /// stay last, because GetNProps reports its value, 8, as the property count.
        /// </summary>
        private enum Props
        {
            Quantity,       //Пользователем установленное кол-во товара
            Price,          //Пользователем установленная цена
            Amount,         //Пользователем установленная сумма
            BarCode,        //Результат, штрихкод товара, распознанный ККМ
            Name,           //Наименование позиции
            numberReceipt,  //Номер чека (сквозная нумерация за всё время работы кассы)
            numberSession,  //Номер смены (сквозная нумерация за всё время работы кассы)
            numberGoods,    //Номер позиции в чеке (для пользовательских чеков → назначается пользователем, для фискальных чеков → назначается кассой)
            LastProp        //Реквизитов всего

        }
        /// <summary>
        /// Method numbers work the same way. FindMethod returns these values, GetNParams and
        /// CallAsFunc switch on them, and LastMethod, 10, is the count reported by GetNMethods, so
        /// any new method goes before it.
        /// </summary>
        private enum Methods
        {
            GetVersion,
            GetLastError,
            Open,
            Close,
            UploadGoods,
            DownloadReport,
            LoadSuccess,
            PurgeBase,
            DeviceTest,
            EventProcessed,
            LastMethod
        }

        #region Для обработки внешних событий
        public Int32 m_Enter = 0;

        /// <summary>
        /// Системные средства для работы с объектами 1С
        /// </summary>
        public object AppDispatch;
        /// <summary>
        ///  Таймер для работы с внешними события (1С)
        /// </summary>
        private static System.Timers.Timer tm = new System.Timers.Timer();

        #endregion

        #region Переменные для хранения значений свойств и обработка внешнего события
        /// <summary>
        /// Records which device event is waiting for an answer. kkm_EventBarcode sets barcodeQuery,
        /// and EventProcessed acts only on that value.
        /// </summary>
        private enum eventNum
        {
            barcodeQuery,
            closeCheck
        }
        private eventNum eventLastNum;
        /// <summary>
        /// Holds the connection id from the latest Open on this instance, set even when that Open
        /// fails. Every ExternalEvent raised by the handlers uses it as the event source, so after
        /// several Opens on one instance, events carry the newest id.
        /// </summary>
        private String logNum;
        #region Переменные хранения значений свойств AddIn'а
        /// <summary>
        /// Код ошибки
        /// </summary>
        private Int32 lastError;
        /// <summary>
        /// Текстовое описание ошибки
        /// </summary>
        private String textLastError;
        /// <summary>
        /// These are the backing values of the Props entries, one set per instance. Quantity,
        /// BarCode, numberReceipt and numberSession are filled from device events. Price, Amount,
        /// Name and numberGoods are written by the host through SetPropVal.
        /// </summary>
        private Double Quantity;
        private Double Price;
        private Double Amount;
        private String BarCode;
        private String Name;
        private Int32 numberReceipt;
        private Int32 numberSession;
        private Int32 numberGoods;
        
        #endregion

        /// <summary>
        /// Словарь для сопоставления тайм-аут (номер подключения) и номер порта
        /// </summary>
        private static Dictionary<String, Int64> ports = new Dictionary<String, Int64>();
        /// <summary>
        /// Словарь для сопоставления порта и подключения  MELMEBEX
        /// </summary>
        private static Dictionary<Int64, Garvadex.MelmeBex> cashs = new Dictionary<Int64, Garvadex.MelmeBex>();
        #endregion

        /// <summary>
        /// Construction throws when license validation fails, so without a valid key no instance is
        /// ever created for the host.
        /// </summary>
        public GARVADEXComponent()
        {
            LicenseManager.Validate(typeof(GARVADEXComponent));
        }

        #region Внутренние процедуры AddIn'a
        /// <summary>
        /// Открываем соединение с ККМ, генерим номер подключения, настраиваем обработчики событий
        /// </summary>
        /// <param name="V81Object">Объект, из которого вызывается AddIn</param>
        /// <param name="address">номер подключения</param>
        /// <returns>признак успешности</returns>
        private Boolean Open(ref OneCObjectWrapper V81Object, out String address)
        {
            // The id is a new Guid string, so the ports.Add below cannot hit an existing key.
            address = Guid.NewGuid().ToString();
            logNum = address;
            // Port settings come from the host object's Port method, by index: 0 is the port
            // number, 1 the speed, 2 the timeout, and 3 whether to subscribe to device events. The
            // unboxing casts need the host to return exactly Int32 and Boolean values.
            Int32 port = (Int32)V81Object.InvokeMethod("Port", 0).Obj; //Получим номер COM-порта (см ОписаниеПараметровРМ.Параметр(0))
            Int32 tBaund = (Int32)V81Object.InvokeMethod("Port", 1).Obj; // Скорость соединения (см ОписаниеПараметровРМ.Параметр(1))
            Int32 tTimout = (Int32)V81Object.InvokeMethod("Port", 2).Obj;  //Получим тайм-аут порта (см ОписаниеПараметровРМ.Параметр(2))
            Boolean tLog = (Boolean)V81Object.InvokeMethod("Port", 3).Obj;
            // Open always returns a fresh connection id, and each id is added to ports. Several
            // ids can point at the same port, and through it at one shared MelmeBex in cashs.
            ports.Add(address, port); //добавляем в словарь ports строку подключения к порту
            Garvadex.MelmeBex kkm;
            // When the port is already in cashs, the existing object is reused as it is. The speed
            // and timeout read above are not applied, and lastError keeps whatever value it had
            // before.
            if (!cashs.TryGetValue(port, out kkm))
            {
                try
                {
                    // For example, port 3 at speed 9600 opens "COM3" at that speed. The timeout is
                    // set before the object is stored, so every id sharing it gets the same
                    // timeout.
                    kkm = new Garvadex.MelmeBex("COM" + port, tBaund);
                    kkm.PortTimeout = tTimout;
                    cashs.Add(port, kkm); //добавляем в словарь cashs открытый порт и созданное подключение
                    lastError = 0;
                    textLastError = "Соединение открыто успешно";
                }
                catch (GeneralizedGarvadexException e)
                {
                    // Errors from the device library keep their own code and message for
                    // GetLastError, while any other exception is reported as code 7.
                    lastError = e.ErrorCode;
                    textLastError = e.Message;
                }
                catch (Exception)
                {
                    lastError = 7; //(см AssistedClass.ERR_NOT_INITIALIZE)
                    textLastError = "Подключение к ККМ не установлено";
                }
            }

            // When construction throws, kkm stays null, the id is taken out of ports again and Open
            // returns false. Only lastError and textLastError record why.
            if (kkm != null)
            {
                // Handlers are subscribed once per component on whichever object is shared; a
                // handler already subscribed by an earlier Open is taken off first.
                if (tLog)
                {
                    kkm.EventBarcode -= kkm_EventBarcode;
                    kkm.EventBarcode += kkm_EventBarcode;
                    kkm.EventCloseReceipt -= kkm_EventCloseReceipt;
                    kkm.EventCloseReceipt += kkm_EventCloseReceipt;
                    kkm.EventCancelReceipt -= kkm_EventCancelReceipt;
                    kkm.EventCancelReceipt += kkm_EventCancelReceipt;
                    kkm.EventCloseSession -= kkm_EventCloseSession;
                    kkm.EventCloseSession += kkm_EventCloseSession;
                }
                // Success is returned whenever a device object exists, whether it was created just
                // now or found already shared.
                return true;
            }
            ports.Remove(address);
            return false;
        }

        /// <summary>
        /// Stores the session number for the NumberSession property and forwards it to the host as
        /// FinishPrint. Receipt close and cancel below raise the same FinishPrint name, but with a
        /// receipt number instead.
        /// </summary>
        void kkm_EventCloseSession(object sender, Garvadex.CloseSessionEventArgs e)
        {
            numberSession = e.NumberSession;
            V81Data.AsyncEvent.ExternalEvent(logNum, "FinishPrint", e.NumberSession.ToString());
        }

        /// <summary>
        /// Cancelling and closing a receipt are handled the same way: the receipt number is stored
        /// for NumberReceipt and sent with FinishPrint.
        /// </summary>
        void kkm_EventCancelReceipt(object sender, Garvadex.CancelReceiptEventArgs e)
        {
            numberReceipt = e.NumberReceipt;
            V81Data.AsyncEvent.ExternalEvent(logNum, "FinishPrint", e.NumberReceipt.ToString());
        }

        void kkm_EventCloseReceipt(object sender, Garvadex.CloseReceiptEventArgs e)
        {
            numberReceipt = e.NumberReceipt;
            V81Data.AsyncEvent.ExternalEvent(logNum, "FinishPrint", e.NumberReceipt.ToString());
        }

        /// <summary>
        /// Обрабатываем внешние события
        /// </summary>
        /// <param name="address"></param>
        /// <param name="tStatus"></param>
        /// <returns>Результат обработчия</returns>
        private Boolean EventProcessed(String address, Boolean tStatus)
        {
            // Completes a barcode query started by kkm_EventBarcode. The host looks up the
            // barcode, sets Price and Name through SetPropVal, and then calls this with tStatus
            // true if the item was found. An unknown id, or a port with no device object, returns
            // false without touching lastError.
            Int64 port;
            if (ports.TryGetValue(address, out port)) //Извлекаем порр подключения из словаря ports
            {

                Garvadex.MelmeBex kkm;
                if (cashs.TryGetValue(port, out kkm)) //Извлекаем подключение к ККМ из словаря cashs
                {
                    // Only a pending barcodeQuery is answered; any other value ends at return
                    // false.
                    switch (eventLastNum)
                    {
                        case eventNum.barcodeQuery:
                            try
                            {
                                if (tStatus)
                                {
                                    // The reply always uses position number 1, replacing whatever
                                    // the host wrote to NumberGoods. For example, barcode B with
                                    // Price 50 and Name N set by the host produces Good(1, B, 1,
                                    // 50, N, 1, ""), where the last 1 is the Quantity the barcode
                                    // event set.
                                    numberGoods = 1;
                                    kkm.AnswerBarcodeQuery(new Garvadex.AssistedClass.Good(numberGoods, BarCode, 1, Price, Name, Quantity, ""));
                                    // AddProduct is raised only after AnswerBarcodeQuery has
                                    // returned without throwing.
                                    V81Data.AsyncEvent.ExternalEvent(logNum, "AddProduct", BarCode);
                                }
                                else kkm.GoodNotFound();
                                // A not-found reply also counts as a handled event, so both
                                // branches return true.
                                return true;
                            }
                            catch (Exception)
                            {
                                // A failure while replying (the answers are written straight to
                                // the port) is recorded in lastError, and the method returns false.
                                lastError = 7; //Не инициализирован
                                textLastError = "Подключение к ККМ не установлено";
                                break;
                            }
                        default: break;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Starts a barcode query. Quantity is reset to 1, the scanned barcode is stored, the
        /// pending kind is recorded, and the host is sent BarcodeEvent so it can answer through
        /// EventProcessed.
        /// </summary>
        void kkm_EventBarcode(object sender, Garvadex.QueryBarcodeEventArgs e)
        {
            Quantity = 1;
            BarCode = e.Barcode;
            eventLastNum = eventNum.barcodeQuery;
            V81Data.AsyncEvent.ExternalEvent(logNum, "BarcodeEvent", e.Barcode);
        }
        /// <summary>
        /// Тест устройства
        /// </summary>
        /// <param name="V81Object"></param>
        /// <param name="answer"></param>
        /// <returns></returns>
        private Boolean DeviceTest(ref OneCObjectWrapper  V81Object, out String answer)
        {
            // Reads the same first three Port settings as Open, but opens a temporary device
            // object of its own. That object is never stored in ports or cashs, so a test adds
            // nothing to the connection dictionaries.
            Int32 port = (Int32)V81Object.InvokeMethod("Port", 0).Obj; //Получим номер COM-порта
            Int32 tBaund = (Int32)V81Object.InvokeMethod("Port", 1).Obj; // Скорость соединения
            Int32 tTimout = (Int32)V81Object.InvokeMethod("Port", 2).Obj; //Получим тайм-аут порта (см ОписаниеПараметровРМ.Параметр(2))
            Garvadex.MelmeBex tKKM = null;
            try
            {
                tKKM = new Garvadex.MelmeBex("COM" + port, tBaund);
                tKKM.PortTimeout = tTimout;
                // The test passes only if the device answers a state query. Its factory number is
                // put into the answer text, which reaches the host through the second parameter.
                answer = "ККТ прошла тест, заводской номер " + tKKM.GetStateGarvadex().FactoryNumber;
                // The port is released on success here, and after the catches on failure.
                tKKM.Dispose();
                return true;
            }
            catch (GeneralizedGarvadexException e)
            {
                answer = e.Message;
            }
            catch (Exception)
            {
                answer = "ККТ не прошла тест внутренние ошибки";
            }
            if (tKKM != null) tKKM.Dispose();
            return false;
        }
        private Boolean Close(String address)
        {
            // For an unknown id, TryGetValue leaves port at 0, so the cashs lookup below runs with
            // port 0.
            Int64 port;
            ports.TryGetValue(address, out port);
            ports.Remove(address);
            // The device stays open while any other id still maps to the same port. For example,
            // with ids A and B on port 3, Close(A) finds B and returns, and Close(B) finds no
            // other id and disposes the device.
            foreach (Int64 s in ports.Values)
            {
                if (s == port) return true;
            }
            Garvadex.MelmeBex kkm;
            // The last id on a port disposes the shared object and removes it, so a later Open on
            // that port creates a new one.
            if (cashs.TryGetValue(port, out kkm))
            {
                kkm.Dispose();
                cashs.Remove(port);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Close returns true in every case, including for an unknown id.
            return true;
        }
        private Boolean UploadGoods(String address, ref OneCObjectWrapper GoodString)
        {
            // Column positions are resolved by name from arrPosition before the id is checked.
            // Найти gets the column by its name, and Индекс turns it into the index that is later
            // passed to Значение.
            OneCObjectWrapper item = GoodString.GetProperty("arrPosition");
            Int32 i_number = (Int32)item.InvokeMethod("Индекс", new Object[1] { item.InvokeMethod("Найти", new Object[1] { "Номер" }).Obj }).Obj;
            Int32 i_barcode = (Int32)item.InvokeMethod("Индекс", new Object[1] { item.InvokeMethod("Найти", new Object[1] { "Штрихкод" }).Obj }).Obj;
            Int32 i_name = (Int32)item.InvokeMethod("Индекс", new Object[1] { item.InvokeMethod("Найти", new Object[1] { "Наименование" }).Obj }).Obj;
            Int32 i_price = (Int32)item.InvokeMethod("Индекс", new Object[1] { item.InvokeMethod("Найти", new Object[1] { "Цена" }).Obj }).Obj;

            Int64 tPort;
            if (ports.TryGetValue(address, out tPort))
            {


                Garvadex.MelmeBex tKKM;
                if (cashs.TryGetValue(tPort, out tKKM))
                {
                    // Each row of the host collection becomes one Good with 1 as its third
                    // argument, and all rows go to the device in a single SetGoods call. Rows are
                    // read outside the try, so a cast or conversion that throws there leaves
                    // lastError unchanged and the exception reaches the caller.
                    Int32 SizeArray = (Int32)GoodString.InvokeMethod("Количество").Obj;
                    Garvadex.AssistedClass.Good[] tGood = new Garvadex.AssistedClass.Good[SizeArray];
                    for (Int32 i = 0; i < SizeArray; i++)
                    {
                        OneCObjectWrapper tArr = GoodString.InvokeMethod("Получить", i);
                        int goodNumber = (Int32)tArr.InvokeMethod("Значение", i_number).Obj;
                        string sBarCode = tArr.InvokeMethod("Значение", i_barcode).Obj.ToString();
                        string sGoodName = tArr.InvokeMethod("Значение", i_name).Obj.ToString();
                        double sGoodPrice = Convert.ToDouble(tArr.InvokeMethod("Значение", i_price).Obj);
                        tGood[i] = new Garvadex.AssistedClass.Good(goodNumber, sBarCode, 1, sGoodPrice, sGoodName);
                    }
                    try
                    {
                        tKKM.SetGoods(tGood);
                        return true;
                    }
                    catch (GeneralizedGarvadexException e)
                    {
                        lastError = e.ErrorCode;
                        textLastError = e.Message;
                    }
                    catch (Exception)
                    {
                        lastError = 7; //Не инициализирован
                        textLastError = "Подключение к ККМ не установлено";
                    }
                }
                
            }
            return false;
        }
        private Boolean DownloadReport(String address, ref OneCObjectWrapper tReport)
        {
            // Resolves the positions of the Номер, Количество, Сумма and Цена columns, then
            // disposes the helper wrappers once the indexes are known.
            OneCObjectWrapper item = tReport.GetProperty("arrPosition");
            OneCObjectWrapper c_number = item.InvokeMethod("Найти", "Номер");
            Int32 i_number = (Int32)item.InvokeMethod("Индекс", c_number.Obj).Obj;
            OneCObjectWrapper c_quantity = item.InvokeMethod("Найти", "Количество");
            Int32 i_quantity = (Int32)item.InvokeMethod("Индекс", c_quantity.Obj).Obj;
            OneCObjectWrapper c_sum = item.InvokeMethod("Найти", "Сумма");
            Int32 i_sum = (Int32)item.InvokeMethod("Индекс", c_sum.Obj).Obj;
            OneCObjectWrapper c_price = item.InvokeMethod("Найти", "Цена");
            Int32 i_price = (Int32)item.InvokeMethod("Индекс", c_price.Obj).Obj;
            item.Dispose();
            c_number.Dispose();
            c_quantity.Dispose();
            c_sum.Dispose();
            c_price.Dispose();

            Int64 port;
            if (ports.TryGetValue(address, out port))
            {
                
                Garvadex.MelmeBex kkm;
                if (cashs.TryGetValue(port, out kkm))
                {
                    // The target is cleared before the device is read, so after a failure it may
                    // hold no rows, or only the rows added before the error.
                    tReport.InvokeMethod("Очистить");

                    try
                    {
                        // For each row from ReportGoods(false), a row is added with the good
                        // number and quantity. The price is read back with GetGoods(number, 1),
                        // taking its first element, and the sum is price times quantity. For
                        // example, quantity 4 at price 12.5 gives a sum of 50.
                        foreach (ReportGoodsRow reportGoodsRow in kkm.ReportGoods(false))
                        {
                            OneCObjectWrapper item2 = tReport.InvokeMethod("Добавить");
                            item2.InvokeMethod("Установить", i_number, reportGoodsRow.NumberGood);
                            item2.InvokeMethod("Установить", i_quantity, reportGoodsRow.Quantity);
                            Good[] goods = kkm.GetGoods(reportGoodsRow.NumberGood, 1);
                            item2.InvokeMethod("Установить", i_price, goods[0].Price);
                            item2.InvokeMethod("Установить", i_sum, goods[0].Price * reportGoodsRow.Quantity);
                        }
                        return true;
                    }
                    catch (GeneralizedGarvadexException e)
                    {
                        lastError = e.ErrorCode;
                        textLastError = e.Message;
                    }
                    catch (Exception)
                    {
                        lastError = 7; //Не инициализирован
                        textLastError = "Подключение к ККМ не установлено";
                    }

                }
                
            }
            return false;
        }
        /// <summary>
        /// Reached through LoadSuccess after DownloadReport. It makes the same ReportGoods call,
        /// but with true instead of false, and returns true when that call does not throw.
        /// </summary>
        private Boolean LoadSucces(String address)
        {
            Int64 port;
            if (ports.TryGetValue(address, out port))
            {
                Garvadex.MelmeBex kkm;
                if (cashs.TryGetValue(port, out kkm))
                {
                    try
                    {
                        kkm.ReportGoods(true);
                        return true;
                    }
                    catch (GeneralizedGarvadexException e)
                    {
                        lastError = e.ErrorCode;
                        textLastError = e.Message;
                    }
                    catch (Exception)
                    {
                        lastError = 7; //Не инициализирован
                        textLastError = "Подключение к ККМ не установлено";
                    }
                }
                
            }
            return false;
        }
        #endregion

        #region IInitDone Members
        //См. интерфейс 8.2 COM-Компонент.pdf

        //Процедура вызывается после загрузки компоненты v8 и получения указателя на её интерфейс IDispatch
        public void Init([MarshalAs(UnmanagedType.IDispatch)] Object disp)
        {
            
            // The host dispatch object is stored before any method call. Both V81Data and
            // OneCObjectWrapper need it to call back into the host.
            V81Data.V81Object = disp;
            OneCObjectWrapper.Init(disp);
        }

        /// <summary>
        /// Nothing is released here; device objects opened through Open are disposed only by Close.
        /// </summary>
        public void Done()
        {

        }

        #endregion

        #region ILanguageExtender implementation
        //См. гл 2.
        public void GetInfo(ref object pInfo)
        {
            // Данная функция возвращает версию компоненты.
            // 2000 - для версии 1.0
            // 2001 - для версии 2.0
            ((Array)pInfo).SetValue("2000", 0);
        }

        //Устанавливаем имя компоненты, это имя, которое будет использоваться в скрипте для доступа к объекту
        public void RegisterExtensionAs(ref string bstrExtensionName)
        {
            // The host script reaches the component by this name, which is the same text as
            // c_AddinName.
            bstrExtensionName = "MELMEBEX";
        }

        //Регистрация свойств AddIn'a
        #region Реализация свойств AddIn'a
        //Свойства доступны для чтения с основного языка, по-умолчанию доступны для записи на основном языке
        
        public void GetNProps(ref Int32 plProps)
        {
            plProps = (Int32)Props.LastProp;
        }
        public void FindProp(String bsPropName, ref Int32 plPropNum)
        {
            // A lookup is answered only when the license check passes; otherwise plPropNum keeps
            // the value the host passed. Each property answers to a Russian and an English name,
            // and an unknown name gives -1.
            if (Licensing.LicenseKeyProvider.Check()) //Проверка лицензии
                switch (bsPropName)
                {
                    case "Количество":
                    case "Quantity":
                        plPropNum = (Int32)Props.Quantity;
                        break;
                    case "Цена":
                    case "Price":
                        plPropNum = (Int32)Props.Price;
                        break;
                    case "Сумма":
                    case "Amount":
                        plPropNum = (Int32)Props.Amount;
                        break;
                    case "Наименование":
                    case "Name":
                        plPropNum = (Int32)Props.Name;
                        break;
                    case "Штрихкод":
                    case "BarCode":
                        plPropNum = (Int32)Props.BarCode;
                        break;
                    case "НомерЧека":
                    case "NumberReceipt":
                        plPropNum = (Int32)Props.numberReceipt;
                        break;
                    case "НомерСмены":
                    case "NumberSession":
                        plPropNum = (Int32)Props.numberSession;
                        break;
                    case "НомерПозиции":
                    case "NumberGoods":
                        plPropNum = (Int32)Props.numberGoods;
                        break;
                    default:
                        plPropNum = -1;
                        break;
                }
        }
        public void GetPropName(Int32 lPropNum, Int32 lPropAlias, ref String pbsPropName)
        {
            pbsPropName = "";
        }
        public void GetPropVal(Int32 lPropNum, ref Object pvarPropVal)
        {
            if (Licensing.LicenseKeyProvider.Check())
            {
                // Starting from null means an index outside the enum returns null. When the
                // license check fails, the variant is left as the host passed it.
                pvarPropVal = null;
                switch ((Props)lPropNum)
                {
                    case Props.Quantity:
                        pvarPropVal = Quantity;
                        break;
                    case Props.Price:
                        pvarPropVal = Price;
                        break;
                    case Props.Amount:
                        pvarPropVal = Amount;
                        break;
                    case Props.Name:
                        pvarPropVal = Name;
                        break;
                    case Props.BarCode:
                        pvarPropVal = BarCode;
                        break;
                    case Props.numberReceipt:
                        pvarPropVal = numberReceipt;
                        break;
                    case Props.numberSession:
                        pvarPropVal = numberSession;
                        break;
                    case Props.numberGoods:
                        pvarPropVal = numberGoods;
                        break;
                    default: break;
                }
            }
        }
        public void SetPropVal(Int32 lPropNum, ref Object varPropVal)
        {
            // These writes must match IsPropWritable. Quantity, BarCode, numberReceipt and
            // numberSession ignore any value they are given. Numbers are converted from whatever
            // numeric variant the host sends.
            switch ((Props)lPropNum)
            {
                case Props.Quantity:
                    break;
                case Props.Price:
                    Price = Convert.ToDouble(varPropVal);
                    break;
                case Props.Amount:
                    Amount = Convert.ToDouble(varPropVal);
                    break;
                case Props.Name:
                    Name = (String)varPropVal;
                    break;
                case Props.BarCode:
                    break;
                case Props.numberReceipt:
                    break; //Нельзя менять 
                case Props.numberSession:
                    break;
                case Props.numberGoods:
                    numberGoods = Convert.ToInt32(varPropVal);
                    break;
                default: break;
            }
        }
        /// <summary>
        /// Every index is reported as readable, including one outside Props.
        /// </summary>
        public void IsPropReadable(Int32 lPropNum, ref Boolean pboolPropRead)
        {
            switch ((Props)lPropNum)
            {
                default:
                    pboolPropRead = true;
                    break;
            }
        }
        /// <summary>
        /// The read-only set here is the same set SetPropVal ignores. Price, Amount, Name and
        /// numberGoods stay writable, and Price and Name have to be set before EventProcessed
        /// answers a barcode query.
        /// </summary>
        public void IsPropWritable(Int32 lPropNum, ref Boolean pboolPropWrite)
        {
            switch ((Props)lPropNum)
            {
                case Props.Quantity:
                case Props.BarCode:
                case Props.numberReceipt:
                case Props.numberSession:
                    pboolPropWrite = false;
                    break;
                default:
                    pboolPropWrite = true;
                    break;
            }

        }
        #endregion

        //Регистрация методов AddIn'a
        #region Реализация методов AddIn'a
        public void GetNMethods(ref Int32 plMethods)
        {
            plMethods = (Int32)Methods.LastMethod;
        }
        public void FindMethod(String bsMethodName, ref Int32 plMethodNum)
        {
            // Works like FindProp, except that plMethodNum is set to -1 before the switch, so an
            // unknown name gives -1 whenever the license check passes.
            if (Licensing.LicenseKeyProvider.Check())
            {
                plMethodNum = -1;
                switch (bsMethodName)
                {
                    case "УзнатьВерсию":
                    case "GetVersion":
                        plMethodNum = (Int32)Methods.GetVersion;
                        break;
                    case "УзнатьОписаниеОшибки":
                    case "GetLastError":
                        plMethodNum = (Int32)Methods.GetLastError;
                        break;
                    case "Открыть":
                    case "Open":
                        plMethodNum = (Int32)Methods.Open;
                        break;
                    case "Закрыть":
                    case "Close":
                        plMethodNum = (Int32)Methods.Close;
                        break;
                    case "ЗагрузитьТовары":
                    case "UploadGoods":
                        plMethodNum = (Int32)Methods.UploadGoods;
                        break;
                    case "ВыгрузитьОтчет":
                    case "DownloadReport":
                        plMethodNum = (Int32)Methods.DownloadReport;
                        break;
                    case "ПодтвердитьВыгрузку":
                    case "LoadSuccess":
                        plMethodNum = (Int32)Methods.LoadSuccess;
                        break;
                    case "ОчиститьБазу":
                    case "PurgeBase":
                        plMethodNum = (Int32)Methods.PurgeBase;
                        break;
                    case "ТестУстройства":
                    case "DeviceTest":
                        plMethodNum = (Int32)Methods.DeviceTest;
                        break;
                    case "ОбработкаВнешнегоСобытия":
                    case "EventProcessed":
                        plMethodNum = (Int32)Methods.EventProcessed;
                        break;
                    default: break;
                }
            }
        }
        public void GetMethodName(Int32 lMethodNum, Int32 lMethodAlias, ref String pbsMethodName)
        {
            pbsMethodName = "";
        }

        /// <summary>
        /// These counts have to match the paParams indexes that CallAsFunc reads and writes. For
        /// example, Open takes 2 (the settings object at 0 and the returned id at 1), and
        /// GetLastError takes 1, the slot that receives the error text.
        /// </summary>
        public void GetNParams(Int32 lMethodNum, ref Int32 plParams)
        {
            switch ((Methods)lMethodNum)
            {
                case Methods.GetVersion:
                    plParams = 0;
                    break;
                case Methods.GetLastError:
                    plParams = 1;
                    break;
                case Methods.Open:
                    plParams = 2;
                    break;
                case Methods.Close:
                    plParams = 1;
                    break;
                case Methods.UploadGoods:
                    plParams = 2;
                    break;
                case Methods.DownloadReport:
                    plParams = 2;
                    break;
                case Methods.LoadSuccess:
                    plParams = 2;
                    break;
                case Methods.PurgeBase:
                    plParams = 1;
                    break;
                case Methods.DeviceTest:
                    plParams = 2;
                    break;
                case Methods.EventProcessed:
                    plParams = 2;
                    break;
                default: break;
            }
        }
        public void GetParamDefValue(Int32 lMethodNum, Int32 lParamNum, ref Object pvarParamDefValue)
        {
            pvarParamDefValue = null;
        }

        // Checks if a method has a return value.
        public void HasRetVal(Int32 lMethodNum, ref Boolean pboolRetValue)
        {
            // Every method number is reported as having a return value. All dispatch is done in
            // CallAsFunc, and CallAsProc has an empty body.
            pboolRetValue = true;
        }

        // As a procedure (returning no value).
        public void CallAsProc(Int32 lMethodNum, ref System.Array paParams)
        {
        }
        // As a function (returning a value).
        public void CallAsFunc(Int32 lMethodNum, ref Object pvarRetValue, ref System.Array paParams)
        {
            // A failed license check leaves the return value and parameters unchanged. The return
            // value starts at 0, which is what a method number without a case returns, and also
            // what LoadSuccess returns with a false flag.
            if (Licensing.LicenseKeyProvider.Check())
            {
                pvarRetValue = 0;
                switch ((Methods)lMethodNum)
                {
                    case Methods.GetVersion:
                        pvarRetValue = "1.7";
                        break;
                    case Methods.GetLastError:
                        // The error text goes into the first parameter and the code is the return
                        // value. For example, after Open fails with a non-library exception, the
                        // host gets 7 and "Подключение к ККМ не установлено".
                        paParams.SetValue(textLastError, 0);
                        pvarRetValue = lastError;
                        break;
                    case Methods.Open:
                        // The host's settings object is wrapped so that Open can call its Port
                        // method through OneCObjectWrapper.
                        OneCObjectWrapper p = new OneCObjectWrapper();
                        p.Obj = paParams.GetValue(0);
                        String adres;
                        pvarRetValue = Open(ref p, out adres);
                        // The new connection id is written into the second parameter. It is
                        // written even when Open fails, and that id is then not registered in
                        // ports.
                        paParams.SetValue(adres, 1);
                        break;
                    case Methods.Close:
                        pvarRetValue = Close((String)paParams.GetValue(0));
                        break;
                    case Methods.UploadGoods:
                        // UploadGoods and DownloadReport take the connection id first and the host
                        // collection second. The collection is wrapped so that calls can go back
                        // into the host.
                        OneCObjectWrapper p1 = new OneCObjectWrapper();
                        p1.Obj = paParams.GetValue(1);
                        pvarRetValue = UploadGoods((String)paParams.GetValue(0), ref p1);
                        break;
                    case Methods.DownloadReport:
                        OneCObjectWrapper p2 = new OneCObjectWrapper();
                        p2.Obj = paParams.GetValue(1);
                        pvarRetValue = DownloadReport((String)paParams.GetValue(0), ref p2);
                        break;
                    case Methods.LoadSuccess:
                        // The second parameter confirms the download. Only true calls LoadSucces;
                        // false returns 0 and sends nothing to the device.
                        if ((Boolean)paParams.GetValue(1))
                        {
                            pvarRetValue = LoadSucces((String)paParams.GetValue(0));
                        }
                        else
                        {
                            //Отмена
                        }
                        break;
                    case Methods.DeviceTest:
                        // DeviceTest needs no connection id. The settings object comes first, and
                        // the result text is written to the second parameter whether the test
                        // passes or fails.
                        OneCObjectWrapper p3 = new OneCObjectWrapper();
                        p3.Obj = paParams.GetValue(0);
                        String answer;
                        pvarRetValue = DeviceTest(ref p3, out answer);
                        paParams.SetValue(answer, 1);
                        break;
                    case Methods.EventProcessed:
                        // Both parameters are cast directly, so the host must pass a string id and
                        // a Boolean found flag.
                        pvarRetValue = EventProcessed((String)paParams.GetValue(0), (Boolean)paParams.GetValue(1));
                        break;
                    default: break;
                }
            }
        }
        #endregion
        #endregion
    }
}
