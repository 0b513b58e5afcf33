/*
 * Talks to a device over a serial port using short text frames. Each request starts with the start
 * character and a command character, followed by fields written low digit first, either as hex or
 * as decimal digits, and ends with a two-character XOR checksum. SendCommand sends the frame with
 * a 0x03 terminator, retries, waits for the reply and rejects error statuses. The public methods
 * lock locker, build a frame, call SendCommand and read fixed offsets from the reply once its
 * checksum matches. Messages the device sends on its own arrive through ReadSerial, which
 * acknowledges them, answers them and raises the events. The caller answers barcode requests
 * through AnswerBarcodeQuery, GoodNotFound or AnswerBarcodeError.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using Garvadex.AssistedClass;
using Garvadex.GarvadexException;
using System.Threading;

namespace Garvadex
{
    /// <summary>
    /// One SerialPort carries all traffic. The table methods and the DataReceived handler all take
    /// locker, so a request and its reply are not interleaved with handling of a message the device
    /// sent on its own.
    /// </summary>
    public class MelmeBex : IDisposable
    {
        /// <summary>
        /// Held for a whole request and reply. Monitor locks are re-entrant, so an event subscriber
        /// running inside ReadSerial on the same thread can call the locking methods without
        /// blocking itself.
        /// </summary>
        private Object locker;
        private SerialPort _port;
        /// <summary>
        /// Largest number of times SendCommand writes a request while nothing has arrived.
        /// newGarvadex sets it to 2.
        /// </summary>
        private byte IterationsCommand;
        /// <summary>
        /// Multiplied by 5 to give the number of 20 ms polls SendCommand makes after an accepted
        /// request. The value 10 gives 50 polls, about one second. This is separate from the port's
        /// own timeouts.
        /// </summary>
        private byte Timeout;
        /// <summary>
        /// Created first in newGarvadex, so every member can trace once construction has got that
        /// far.
        /// </summary>
        private TraceSource trc;

        #region Параметры ККМ
        /// <summary>
        /// Each member is a one-character string built from a single byte through code page 1251.
        /// All the bytes are below 0x80, so each character has the same code as its byte. CheckSum
        /// skips the first character of a frame, so StartPack never enters a checksum.
        /// </summary>
        private static class SysChar
        {
            public static string StartPack = Encoding.GetEncoding(1251).GetString(new byte[] { 0x02 });
            /// <summary>
            /// The table-1 read and write commands are followed by a two-character low-first hex
            /// row number, and table-2 goods rows by a four-character one. The readers for tables
            /// 4, 5 and 6 take no row.
            /// </summary>
            public static string ReadStrTable1 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x11 });
            public static string ReadStrTable2 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x12 });
            public static string ReadStrTable4 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x13 });
            public static string ReadStrTable5 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x14 });
            public static string ReadStrTable6 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x15 });
            public static string WriteStrTable2 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x17 });
            public static string RequestStatys = Encoding.GetEncoding(1251).GetString(new byte[] { 0x10 });
            public static string WriteStrTable1 = Encoding.GetEncoding(1251).GetString(new byte[] { 0x16 });
        }
        #endregion

        #region Events
        /// <summary>
        /// All six events are raised by ReadSerial's helpers on the serial port's event thread
        /// while locker is held. Each is raised after the reply frame for its message has been
        /// written, so a subscriber that blocks delays every other device call.
        /// </summary>
        public event EventHandler<QueryBarcodeEventArgs> EventBarcode;
        public event EventHandler<CloseReceiptEventArgs> EventCloseReceipt;
        public event EventHandler<CancelReceiptEventArgs> EventCancelReceipt;
        public event EventHandler<PutCashierEventArgs> EventPutCashier;
        public event EventHandler<OutCashierEventArgs> EventOutCashier;
        public event EventHandler<CloseSessionEventArgs> EventCloseSession;
        #endregion

        #region GarvadexProperty
        /// <summary>
        /// Таймаут коммуникации с ККМ
        /// </summary>
        public int PortTimeout
        {
            get
            {
                // Returns only the read timeout; the setter keeps both timeouts equal.
                return _port.ReadTimeout;
            }
            set
            {
                // The value is in milliseconds and applies to ReadByte, ReadLine and writes. The
                // 20 ms polling loops in SendCommand do not use it.
                _port.ReadTimeout = value;
                _port.WriteTimeout = value;
                // The port is reopened so the object stays open after the change. Open throws if
                // the port can no longer be opened.
                _port.Close();
                _port.Open();
                return;
            }
        }

        /// <summary>
        /// COM-порт
        /// </summary>
        public string PortName
        {
            get
            {
                return _port.PortName;
            }
        }

        /// <summary>
        /// Скорость ком-порта
        /// </summary>
        public int PortSpeed
        {
            get
            {
                return _port.BaudRate;
            }
        }
        #endregion

        #region GarvadexMethod

        /// <summary>
        /// Вернуть состояние ККМ (Состояние ККМ, Состояние принтера, Серийный номер, Текущее время)
        /// </summary>
        public State GetStateGarvadex()
        {
            lock (locker)
            {
                trc.TraceEvent(TraceEventType.Information, 0, "Trying to get State of working keyboard");
                trc.Flush();

                string strCommand;
                string result;
                // A status request carries no row. For the bytes 0x02 0x10 the checksum is 0x10,
                // which is sent as "01".
                strCommand = SysChar.StartPack + SysChar.RequestStatys;
                strCommand += CheckSum(strCommand);

                result = SendCommand(strCommand);

                // The last two characters of every reply are its checksum over the rest, computed
                // by CheckSum. A mismatch ends in ChecksumKkmException and nothing is returned.
                if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                {
                    // Reversing the whole reply turns its low-first fields into normal digit
                    // order, and the offsets below then count from the reply's end. Positions 0-1
                    // hold the reversed checksum, 2-9 the serial number, and 12-23 year, month,
                    // day, hour, minute and second as two-digit pairs.
                    char[] temp = result.ToCharArray();
                    Array.Reverse(temp);
                    string buffer = new string(temp);

                    string strSerial = buffer.Substring(2, 8);
                    // The two-digit year is added to 2000. Int32.Parse throws FormatException on
                    // non-digits, and the DateTime constructor throws ArgumentOutOfRangeException
                    // for an impossible date.
                    DateTime dateTime = new DateTime(2000 + Int32.Parse(buffer.Substring(12, 2)), Int32.Parse(buffer.Substring(14, 2)), Int32.Parse(buffer.Substring(16, 2)),
                                Int32.Parse(buffer.Substring(18, 2)), Int32.Parse(buffer.Substring(20, 2)), Int32.Parse(buffer.Substring(22, 2)));
                    // The first two State arguments are fixed at 1; only the serial number and
                    // clock come from the reply.
                    return new State(1, 1, strSerial, dateTime);
                }
                throw new ChecksumKkmException();
            }
        }

        /// <summary>
        /// Установка или считывания настроек КУМ
        /// </summary>
        public SystemSetting SystemSetting
        {
            get
            {
                lock (locker)
                {
                    string strCommand;

                    // IntToHex(23) is "71", already two characters, so this row needs no padding.
                    strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(23);
                    strCommand += CheckSum(strCommand);

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        ModeKkm modeKkm;
                        string strSpeed;
                        // Reply fields start at index 2, after the first two characters, while
                        // request fields start at 4. Reply index 26 and the setter's index 28 are
                        // therefore the same field, and so are 30 and 32.
                        if (result[26] == '1') modeKkm = ModeKkm.Offline; else modeKkm = ModeKkm.Online;
                        // Codes 0-3 map to 2400-19200; any other character gives an empty speed
                        // string.
                        switch (result[30])
                        {
                            case '0':
                                strSpeed = "2400";
                                break;
                            case '1':
                                strSpeed = "4800";
                                break;
                            case '2':
                                strSpeed = "9600";
                                break;
                            case '3':
                                strSpeed = "19200";
                                break;
                            default:
                                strSpeed = "";
                                break;
                        }
                        // The last two arguments are constants, not values read from the reply.
                        return new SystemSetting(modeKkm, strSpeed, 2, 1);
                    }
                    throw new ChecksumKkmException();
                }
            }
            set
            {
                lock (locker)
                {
                    // The four header characters are followed by 29 fixed data characters. Only
                    // positions 28 and 32 of the whole frame are changed below; the rest is sent
                    // as given.
                    StringBuilder strCommand = new StringBuilder(SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(23).PadRight(2, '0') + "00000000000100000000000000000");
                    // Online leaves the template's '0' in place.
                    if (value.Mode == ModeKkm.Offline) strCommand[28] = '1';
                    switch (value.Speed)
                    {
                        case "2400":
                            strCommand[32] = '0';
                            break;
                        case "4800":
                            strCommand[32] = '1';
                            break;
                        case "9600":
                            strCommand[32] = '2';
                            break;
                        case "19200":
                            strCommand[32] = '3';
                            break;
                        default:
                            // An unrecognised speed is written as code 0, the same as 2400.
                            strCommand[32] = '0';
                            break;
                    }
                    strCommand.Append(CheckSum(strCommand.ToString()));
                    // The reply is not parsed, but SendCommand still throws on an error status.
                    SendCommand(strCommand.ToString());
                }
            }
        }

        /// <summary>
        /// Получить таблицу кассиров
        /// </summary>
        public Cashier[] GetCashiers()
        {
            // Rows 1 to 6 of table 1 hold the six cashiers. An exception ends the loop, and no
            // partial array is returned.
            Cashier[] cashiers = new Cashier[6];
            lock (locker)
            {
                for (int i = 1; i <= 6; i++)
                {
                    // For 1-6 this gives the same as IntToHex(i).PadRight(2, '0'): 1 becomes "01",
                    // reversed to "10".
                    char[] strTemp = i.ToString(CultureInfo.CurrentCulture).PadLeft(2, '0').ToCharArray();
                    Array.Reverse(strTemp);

                    string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + new string(strTemp);
                    strCommand += CheckSum(strCommand);

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        cashiers[i - 1] = new Cashier();
                        // The name is the 13 characters from index 2, trimmed. The password is six
                        // digits at index 26 stored low digit first, and reversing restores normal
                        // order.
                        cashiers[i - 1].Name = result.Substring(2, 13).Trim();
                        char[] temp = result.Substring(26, 6).ToCharArray();
                        Array.Reverse(temp);
                        cashiers[i - 1].Password = new string(temp);
                    }
                    else throw new ChecksumKkmException();
                }
            }
            return cashiers;
        }

        /// <summary>
        /// Установить таблицу кассиров
        /// </summary>
        public void SetCashiers(Cashier[] cashiers)
        {
            lock (locker)
            {
                // cashiers needs at least six entries with non-null Name and Password. Otherwise
                // IndexOutOfRangeException or NullReferenceException stops the loop after the rows
                // already written.
                for (int i = 1; i <= 6; i++)
                {
                    char[] strTemp = i.ToString(CultureInfo.CurrentCulture).PadLeft(2, '0').ToCharArray();
                    Array.Reverse(strTemp);

                    string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + new string(strTemp);

                    // PadRight only lengthens a string, so a name over 24 characters is sent whole
                    // and shifts the fields after it.
                    strCommand += cashiers[i - 1].Name.PadRight(24);

                    char[] temp = cashiers[i - 1].Password.ToCharArray();
                    Array.Reverse(temp);
                    string val = new string(temp);

                    // The password is reversed to low digit first and zero-filled to 15
                    // characters: "1234" becomes "4321" followed by eleven zeros.
                    val = val.PadRight(15, '0');
                    strCommand += val;

                    strCommand += CheckSum(strCommand);

                    SendCommand(strCommand);
                }
            }
            return;
        }

        /// <summary>
        /// Вернуть налоги
        /// </summary>
        public Tax[] GetTaxes()
        {
            // Rows 7-10 fill taxes[0] to taxes[3]. IntToHex(7) is "7", which is padded to "70".
            Tax[] taxes = new Tax[4];
            lock (locker)
            {
                for (int i = 7; i <= 10; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to get Taxes " + i);
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(i).PadRight(2, '0');
                    strCommand += CheckSum(strCommand);

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        // The name is the 15 characters from index 2, kept with its padding.
                        string name = result.Substring(2, 15);
                        // The rate is four decimal digits, low first, in hundredths: "0081"
                        // reverses to 1800, giving 18.0.
                        double rate = (double)BcdToInt(result.Substring(26, 4)) / 100;

                        taxes[i - 7] = new Tax(name, rate);
                    }
                    else throw new ChecksumKkmException();
                }
            }
            return taxes;
        }

        /// <summary>
        /// Установить налоги
        /// </summary>
        public void SetTaxes(Tax[] taxes)
        {
            lock (locker)
            {
                for (int i = 7; i <= 10; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to put Taxes " + i);
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(i).PadRight(2, '0');

                    // taxes needs at least four entries with non-null names.
                    strCommand += taxes[i - 7].Name.PadRight(24);

                    // The rate is multiplied by 100, with the cast dropping any fraction, then
                    // written low first and zero-filled to 15. For 18.0 this gives 1800, then
                    // "0081", then eleven zeros.
                    string indexRate = IntToBcd((int)(taxes[i - 7].Rate * 100)).PadRight(15, '0');
                    strCommand += indexRate;

                    strCommand += CheckSum(strCommand);

                    SendCommand(strCommand);
                }
            }
            return;
        }

        /// <summary>
        /// Вернуть значения закреплённых клавиш
        /// </summary>
        public Key[] GetKey()
        {
            // Rows 11-17 give seven keys. Row 11 is "B", padded to "B0".
            Key[] keys = new Key[7];
            lock (locker)
            {
                for (int i = 11; i <= 17; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to get keys " + i.ToString(CultureInfo.CurrentCulture));
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(i).PadRight(2, '0');
                    strCommand += CheckSum(strCommand);

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        string name = result.Substring(2, 24).Trim();

                        Boolean disable;
                        // 'A' at index 26 marks the key disabled; any other character means
                        // enabled.
                        if (result.Substring(26, 1) == "A") disable = true; else disable = false;

                        keys[i - 11] = new Key(name, disable);
                    }
                    else throw new ChecksumKkmException();
                }
            }
            return keys;
        }

        /// <summary>
        /// Установить значения закрепленных клавиш
        /// </summary>
        public void SetKey(Key[] keys)
        {
            lock (locker)
            {
                for (int i = 11; i <= 17; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to put key " + i.ToString(CultureInfo.CurrentCulture));
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(i).PadRight(2, '0');
                    // keys needs at least seven entries. A name over 24 characters is sent whole,
                    // followed by the flag character 'A' or '0'.
                    strCommand += keys[i - 11].Name.PadRight(24);

                    if (keys[i - 11].Disable) strCommand += "A";
                    else strCommand += "0";

                    strCommand += CheckSum(strCommand);

                    SendCommand(strCommand);

                }
            }
            return;
        }

        /// <summary>
        /// Вернуть Значения наценок и скидок
        /// </summary>
        public Sale[] GetSaleAndExtraCharge()
        {
            // Rows 19-22 fill sale[0] to sale[3]. Row 19 is hex "13", which becomes "31".
            Sale[] sale = new Sale[4];
            lock (locker)
            {
                for (int i = 19; i <= 22; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to get sale & extra charge " + i.ToString(CultureInfo.CurrentCulture));
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(i).PadRight(2, '0');
                    strCommand += CheckSum(strCommand);

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        // The name is the 24 characters from index 2, untrimmed.
                        string name = result.Substring(2, 24);

                        // The value is four decimal digits, low first, in hundredths, read as in
                        // GetTaxes.
                        double saleValue = (double)BcdToInt(result.Substring(26, 4)) / 100;

                        sale[i - 19] = new Sale(name, saleValue);
                    }
                    else throw new ChecksumKkmException();
                }
            }
            return sale;
        }

        /// <summary>
        /// Записать значения наценок и скидок
        /// </summary>
        public void SetSaleAndExtraCharge(Sale[] sale)
        {
            lock (locker)
            {
                // Writes one row per entry, numbered 19 plus the index; four entries fill rows
                // 19-22.
                for (int i = 0; i < sale.Length; i++)
                {
                    string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(i + 19).PadRight(2, '0');

                    strCommand += sale[i].Name.PadRight(24);
                    // Here the value field is zero-filled to 16 characters.
                    strCommand += (IntToBcd((int)(sale[i].SaleValue * 100))).PadRight(16, '0');
                    strCommand += CheckSum(strCommand);

                    SendCommand(strCommand);
                }
            }
            return;
        }

        /// <summary>
        /// Получить таблицу отделов
        /// </summary>
        public Department[] GetDepartments()
        {
            // Rows 25-40 give the 16 departments. Row 25 is hex "19", sent as "91"; row 40 is
            // "28", sent as "82".
            Department[] departments = new Department[16];
            lock (locker)
            {
                for (int i = 25; i <= 40; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to get department - " + i.ToString(CultureInfo.CurrentCulture));
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(i).PadRight(2, '0');
                    strCommand += CheckSum(strCommand);

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        // The name is 15 characters from index 2, untrimmed.
                        string name = result.Substring(2, 15);

                        // The tax index and the price limit are one digit each, read from indexes
                        // 26 and 28. BcdToInt returns 0 for a non-digit.
                        Byte indexTax = (byte)BcdToInt(result.Substring(26, 1));

                        Byte indexPriceLimit = (byte)BcdToInt(result.Substring(28, 1));

                        bool disable;
                        // 'A' at index 38 marks the department key disabled.
                        if (result.Substring(38, 1) == "A") disable = true; else disable = false;

                        departments[i - 25] = new Department(name, indexTax, indexPriceLimit, disable);
                    }
                    else throw new ChecksumKkmException();
                }
            }
            return departments;
            
        }

        /// <summary>
        /// Установить таблицу отделов
        /// </summary>
        public void SetDepartments(Department[] departments)
        {
            
            lock (locker)
            {
                for (int i = 25; i <= 40; i++)
                {
                    trc.TraceEvent(TraceEventType.Information, 0, "Trying to put department - " + i.ToString(CultureInfo.CurrentCulture));
                    trc.Flush();
                    string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(i).PadRight(2, '0');

                    string name = departments[i - 25].Name.PadRight(24);

                    // departments needs at least 16 entries with non-null names.
                    string indexTax = IntToBcd(departments[i - 25].IndexTax).PadRight(2, '0');

                    string capacity = IntToBcd(departments[i - 25].Capacity).PadRight(10, '0');

                    string disable;
                    if (departments[i - 25].DisableKey) disable = "A"; else disable = "0";

                    // The data is laid out as name (24), tax index (2), Capacity (10) and key flag
                    // (1). Adding the two reply header characters gives the read offsets 26, 28
                    // and 38.
                    strCommand += name + indexTax + capacity + disable;
                    strCommand += CheckSum(strCommand);

                    SendCommand(strCommand);
                }
            }
            return;
        }

        /// <summary>
        /// Вернуть значения товаров из таблицы (кол-во)
        /// </summary>
        public Good[] GetGoods(int start, int count)
        {
            // With no worker, no progress is reported.
            return GetGoods(start, count, null);
        }

        /// <summary>
        /// Вернуть значения товаров из таблицы (кол-во, процент готовности)
        /// </summary>
        public Good[] GetGoods(int start, int count, BackgroundWorker w)
        {
            double percent = 0;
            Good[] goods = new Good[count];
            lock (locker)
            {
                // Reads goods rows start to start + count - 1 of table 2 into goods[i - start].
                for (int i = start; i < start + count; i++)
                {
                    if (w != null)
                    {
                        // Each row adds 100/count before it is read. A count of 4 reports 25, 50,
                        // 75 and 100, then 100 once more at the end. The clamp catches rounding
                        // past 100.
                        percent += 100.0 / count;
                        if (percent > 100.0) percent = 100.0;
                        // BackgroundWorker.ReportProgress throws InvalidOperationException unless
                        // WorkerReportsProgress is set.
                        w.ReportProgress((int)percent);
                    }

                    // A goods row uses a four-character low-first hex number: 300 is "12C",
                    // reversed to "C21" and padded to "C210".
                    string strCommand = SysChar.StartPack + SysChar.ReadStrTable2 + IntToHex(i).PadRight(4, '0');
                    strCommand += CheckSum(strCommand);

                    trc.TraceEvent(TraceEventType.Start, i, "Trying to get good");
                    trc.Flush();

                    string result = SendCommand(strCommand);

                    if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    {
                        if (result != "d") //Проверка на пустую запись 0x64 - пустая запись но её номер отсутствует в запросе
                        {

                            // The barcode is 13 characters at index 2, stored low first; reversing
                            // restores reading order.
                            char[] tempBarcode = result.Substring(2, 13).ToCharArray();
                            Array.Reverse(tempBarcode);
                            string barcode = new string(tempBarcode);

                            // The department is sent as the byte Department + 47, so the byte
                            // less 47 gives it back.
                            int departament = Encoding.GetEncoding(1251).GetBytes(result.Substring(15, 1))[0] - 47;

                            // The price is eight decimal digits, low first, in hundredths:
                            // "05210000" reverses to 1250, giving 12.5.
                            double price = (double)BcdToInt(result.Substring(16, 8)) / 100;

                            // The name is the 22 characters from index 24, trimmed.
                            string name = result.Substring(24, 22).Trim();

                            goods[i - start] = new Good(i, barcode, departament, price, name);

                            trc.TraceEvent(TraceEventType.Stop, i, "Good - " + goods[i - start].ToString());
                            trc.Flush();
                        }
                        else
                        {
                            // An empty row still fills its slot, with an empty barcode and name
                            // and zero department and price.
                            goods[i - start] = new Good(i - start, "", 0, 0, "");

                            trc.TraceEvent(TraceEventType.Stop, i, "Empty note (0x64)");
                            trc.Flush();
                        }
                    }
                    else throw new ChecksumKkmException();
                }
            }
            // The closing 100 is reported after the lock is released.
            if (w != null) w.ReportProgress(100);
            return goods;
        }

        /// <summary>
        /// Установить значения в таблицу товаров (Удаление или установка)
        /// </summary>
        public void SetGoods(Good[] goods)
        {
            // With no worker, no progress is reported.
            SetGoods(goods, null);
        }

        /// <summary>
        /// Установить значения в таблицу товаров (Удаление или установка, процент готовности)
        /// </summary>
        public void SetGoods(Good[] goods, BackgroundWorker w)
        {
            double percent = 0;
            lock (locker)
            {
                // Each entry needs non-null Name and Barcode. It is written to the row given by
                // its NumberGood, not by its array position.
                for (int i = 0; i < goods.Length; i++)
                {
                    if (w != null)
                    {
                        percent += 100.0 / goods.Length;
                        if (percent > 100.0) percent = 100.0;
                        w.ReportProgress((int)percent);
                    }

                    // The name is padded to 22 and upper-cased in the current culture. An entry
                    // whose result is 22 'F' characters is skipped, and nothing is sent for it.
                    String name = goods[i].Name.PadRight(22).ToUpper(CultureInfo.CurrentCulture);
                    if (name != "FFFFFFFFFFFFFFFFFFFFFF")
                    {
                        trc.TraceEvent(TraceEventType.Start, i, "Trying to put good");
                        trc.Flush();
                        string strCommand = SysChar.StartPack + SysChar.WriteStrTable2 + IntToHex(goods[i].NumberGood).PadRight(4, '0');

                        char[] temp = goods[i].Barcode.ToCharArray();
                        Array.Reverse(temp);
                        // The barcode is reversed to low first and padded with spaces to 13; a
                        // longer one is sent whole.
                        string barcode = new string(temp).PadRight(13);

                        // Department d is sent as the byte d + 47, so department 1 becomes byte
                        // 48, the character '0'.
                        string department = Encoding.GetEncoding(1251).GetString(new byte[] { (byte)(goods[i].Department + 47) });

                        // For a price of 12.5: 1250, reversed to "0521", then zero-filled to
                        // "05210000".
                        string price = (IntToBcd((int)((goods[i].Price) * 100))).PadRight(8, '0');

                        strCommand += barcode + department + price + name;

                        strCommand += CheckSum(strCommand);

                        SendCommand(strCommand);
                    }

                }
                // The closing 100 is reported while the lock is still held.
                if (w != null) w.ReportProgress(100);
            }
            
            return;
        }

        /// <summary>
        /// Вернуть отчет по остаткам товаров (Все или товаров, которые закончились)
        /// </summary>
        public ReportGoodsRow[] ReportGoods(bool all)
        {
            ReportGoodsRow[] table;
            lock (locker)
            {
                String strCommand = SysChar.StartPack + SysChar.ReadStrTable4;

                if (all)
                {
                    trc.TraceEvent(TraceEventType.Start, 0, "Trying to get report goods (all good)");
                    // 1 asks for all goods and 0 for those that have run out. IntToHex gives a
                    // single unpadded digit.
                    strCommand += IntToHex(1);
                }
                else
                {
                    trc.TraceEvent(TraceEventType.Start, 0, "Trying to get report goods (good empty)");
                    strCommand += IntToHex(0);
                }
                strCommand += CheckSum(strCommand);

                string result = SendCommand(strCommand);
                // Each row is 15 characters, after leaving out four characters of header and
                // checksum. A 49-character reply holds three rows, and integer division drops any
                // remainder.
                table = new ReportGoodsRow[(result.Length - 4) / 15];
                if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                {
                    // Once the header and checksum are removed, row i starts at i * 15. It holds
                    // four hex characters of goods number and eight decimal characters of
                    // remaining quantity; its last three characters are not read.
                    result = result.Remove(0, 2);
                    result = result.Remove(result.Length - 2, 2);

                    for (int i = 0; i < table.Length; i++)
                    {
                        // "C210" reverses to "012C", loses its leading zero and gives 300.
                        int numberGood = HexToInt(result.Substring(i * 15, 4).Trim());

                        // The quantity is in thousandths: "00521000" reverses to 12500, giving
                        // 12.5.
                        double remnant = (double)BcdToInt(result.Substring(i * 15 + 4, 8).Trim()) / 1000;

                        table[i] = new ReportGoodsRow(numberGood, remnant);
                    }

                    trc.TraceEvent(TraceEventType.Stop, 0, "End of command");
                    trc.Flush();
                }
                else throw new ChecksumKkmException();
            }
            return table;
        }
        #endregion

        #region Serial Port Event
        /// <summary>
        /// Runs on the serial port's event thread when bytes arrive, and waits while a public
        /// method holds locker. If SendCommand has already read the bytes, BytesToRead is zero by
        /// the time the lock is free, and the handler does nothing.
        /// </summary>
        private void ReadSerial(object sender, SerialDataReceivedEventArgs e)
        {
            lock (locker)
            {
                if (_port.IsOpen && _port.BytesToRead > 0)
                {
                    // The byte 0x06 is written before anything is read. The handler then sleeps
                    // 600 ms with locker held so the rest can arrive, and ReadLine reads up to the
                    // 0x03 terminator. ReadLine throws TimeoutException after ReadTimeout if no
                    // terminator comes.
                    Byte[] acknowledgement = new Byte[1] { 0x06 };
                    _port.Write(acknowledgement, 0, 1);
                    Thread.Sleep(600); 

                    string result = _port.ReadLine();

                    trc.TraceEvent(TraceEventType.Information, 0, "Some device sent info: " + result);
                    trc.Flush();

                    // Index 1 holds the message code. Codes not listed are acknowledged and traced
                    // but otherwise ignored, and a frame shorter than two characters makes
                    // result[1] throw.
                    switch (result[1])
                    {
                        case (char)0x18: //Запрос штрих-кода
                            PreparationBarcodeQuery(sender, result);
                            break;
                        case (char)0x19: //Закрыт чек
                            CloseReceipt(sender, result);
                            break;
                        case (char)0x1D: //Отмена текущей операции
                            CancelReceipt(sender, result);
                            break;
                        case (char)0x1A: //Закрытие сессии
                            CloseSession(sender, result);
                            break;
                        case (char)0x1B: //Сумма для выдачи
                            OutCashier(sender, result);
                            break;
                        case (char)0x1C: //Сумма принята
                            PutCashier(sender, result);
                            break;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Replies with '-' and its checksum before raising the event, so the reply is sent even
        /// with no subscriber or one that throws.
        /// </summary>
        private void PutCashier(object sender, string result) //Сумма принята
        {
            trc.TraceEvent(TraceEventType.Information, 0, "Command Put Cashier");
            trc.Flush();
            string strCommand = SysChar.StartPack + "-";
            strCommand += CheckSum(strCommand);
            _port.WriteLine(strCommand);
            if (EventPutCashier != null)
            {
                // The amount is eight decimal digits from index 2, low first, in hundredths:
                // "05210000" gives 12.5.
                double value = BcdToInt(result.Substring(2, 8)) / 100.0;
                EventPutCashier(sender, new PutCashierEventArgs(value));
            }
        }

        private void OutCashier(object sender, string result) //Сумма для выдачи
        {
            trc.TraceEvent(TraceEventType.Information, 0, "Command Out Cashier");
            trc.Flush();
            // Same pattern as PutCashier, with '.' as the reply character.
            string strCommand = SysChar.StartPack + ".";
            strCommand += CheckSum(strCommand);
            _port.WriteLine(strCommand);
            if (EventOutCashier != null)
            {
                double value = BcdToInt(result.Substring(2, 8)) / 100.0;
                EventOutCashier(sender, new OutCashierEventArgs(value));
            }
        }

        private void CloseSession(object sender, string result) //Закрытие сессии
        {
            trc.TraceEvent(TraceEventType.Information, 0, "Command Close Session");
            trc.Flush();
            // Replies with '/' and its checksum before the event is considered.
            string strCommand = SysChar.StartPack + "/";
            strCommand += CheckSum(strCommand);
            _port.WriteLine(strCommand);
            if (EventCloseSession != null)
            {
                double cash = 0;
                int numberCashier = 0;
                // Only the first field is decoded from the frame. The cash and cashier values
                // passed to the event are always zero here.
                int numberSession = BcdToInt(result.Substring(2, 4));

                EventCloseSession(sender, new CloseSessionEventArgs(numberSession, cash, numberCashier));

            }
        }

        private void CancelReceipt(object sender, string result) //Отмена текущей операции
        {
            trc.TraceEvent(TraceEventType.Information, 0, "Command Cancel Receipt");
            trc.Flush();
            // Replies with '0' and its checksum.
            string strCommand = SysChar.StartPack + "0";
            strCommand += CheckSum(strCommand);
            _port.WriteLine(strCommand);
            if (EventCancelReceipt != null)
            {
                // Four decimal digits starting at index 4, low first.
                int returnReceipt = BcdToInt(result.Substring(4, 4));
                EventCancelReceipt(sender, new CancelReceiptEventArgs(returnReceipt));
            }
        }

        private void CloseReceipt(object sender, string result) //Закрыт чек
        {
            trc.TraceEvent(TraceEventType.Information, 0, "Command Close Receipt");
            trc.Flush();
            // Replies with '4' and its checksum.
            String strCommand = SysChar.StartPack + "4";
            strCommand += CheckSum(strCommand);
            _port.WriteLine(strCommand);
            if (EventCloseReceipt != null)
            {
                // Four decimal digits from index 2, low first: "3200" reverses to 23.
                int numberReceipt = BcdToInt(result.Substring(2, 4));
                EventCloseReceipt(sender, new CloseReceiptEventArgs(numberReceipt));
            }
        }

        private void PreparationBarcodeQuery(object sender, string result) //Подготовка запрос штрих-кода
        {
            // The trace shows 15 characters from index 2; the barcode uses the first 13 of them.
            trc.TraceEvent(TraceEventType.Information, 0, "Command Preparation Barcode Query, Barcode: " + result.Substring(2, 15));
            trc.Flush();
            char[] temp = result.Substring(2, 13).ToCharArray();
            Array.Reverse(temp);
            string barcode = new string(temp);
            // Nothing is sent here. The device gets its answer only when the caller calls
            // AnswerBarcodeQuery, GoodNotFound or AnswerBarcodeError, none of which take locker.
            QueryBarcodeEventArgs e = new QueryBarcodeEventArgs(barcode);
            if (EventBarcode != null) EventBarcode(sender, e);
        }

        /// <summary>
        /// Ответ на запрос штрих-кода - ошибка контрольной суммы
        /// </summary>
        public void AnswerBarcodeError()
        {
            // The frame is the start character, '*' and a checksum over '*' alone, which is "A2".
            // It is written directly, without SendCommand's retries or reply check.
            string strResult = SysChar.StartPack + "*";
            strResult += CheckSum(strResult);

            trc.TraceData(TraceEventType.Error, 0, "Checksum barcode error");
            trc.Flush();

            _port.WriteLine(strResult);
            return;
        }

        /// <summary>
        /// Проверка контрольной суммы штрихкода
        /// </summary>
        /// <returns>результат проверки - корректен/не корректен</returns>
        public static bool BarcodeChecksum(string barcode)
        {
            int oddSum = 0;
            int evenSum = 0;
            // A leading zero gives an 8-digit code the 13-digit layout, so the digit before the
            // check digit always has weight 3.
            if (barcode.Length % 2 == 0) barcode = "0" + barcode;

            // Digits are taken in pairs: the first of each pair has weight 1 and the second weight
            // 3. The loop stops before the last digit, which is the check digit. For
            // "4006381333931", 3 × 23 + 20 = 89 and 10 − 9 = 1, matching the final 1.
            for (int i = 0; i < barcode.Length - 1;)
            {
                evenSum += int.Parse(barcode.Substring(i++, 1), CultureInfo.CurrentCulture);
                oddSum += int.Parse(barcode.Substring(i++, 1), CultureInfo.CurrentCulture);
            }

            int checkSum = oddSum * 3 + evenSum;
            checkSum = 10 - (checkSum % 10);
            // A weighted sum already divisible by 10 gives check digit 0.
            if (checkSum == 10) checkSum = 0;

            // int.Parse throws FormatException on any non-digit character.
            if (int.Parse(barcode.Substring(barcode.Length - 1, 1), CultureInfo.CurrentCulture) == checkSum) return true;
            return false;
        }

        /// <summary>
        /// Ответ на запрос штрих-кода - товар не найден
        /// </summary>
        public void GoodNotFound()
        {
            trc.TraceData(TraceEventType.Error, 0, "Good not found");
            trc.Flush();

            // The frame is the start character, '?' and the checksum of '?', which is "F3",
            // written directly to the port.
            string strResult = SysChar.StartPack + "?";
            strResult += CheckSum(strResult);
            _port.WriteLine(strResult);
        }

        /// <summary>
        /// Ответ на запрос штрих-кода - товар найден
        /// </summary>
        public void AnswerBarcodeQuery(Good good)
        {

            // The first part holds '*', the goods number as four low-first hex characters, the
            // price as eight decimal characters in hundredths, the department as the byte
            // Department + 47, and '?'.
            string result = SysChar.StartPack + "*" + IntToHex(good.NumberGood).PadRight(4, '0') + IntToBcd((int)(good.Price * 100)).PadRight(8, '0') +
                            Encoding.GetEncoding(1251).GetString(new byte[] { (byte)(good.Department + 47) }) + "?";
            // CheckSum skips its argument's first character, so this inner checksum covers
            // everything after '*' up to and including '?'.
            String cs = result + CheckSum("*" + IntToHex(good.NumberGood).PadRight(4, '0') + IntToBcd((int)(good.Price * 100)).PadRight(8, '0') + Encoding.GetEncoding(1251).GetString(new byte[] { (byte)(good.Department + 47) }) + "?");
            // The name is padded to 22 and ExtraText to 24. A second checksum then covers the
            // whole frame after the start character, and the frame is written directly without
            // locker.
            cs = cs + good.Name.PadRight(22) + good.ExtraText.PadRight(24);
            cs = cs + CheckSum(cs);

            trc.TraceData(System.Diagnostics.TraceEventType.Information, 0, "Trying to send barcode " + cs);
            trc.Flush();

            _port.WriteLine(cs);
            return;
        }


        /// <summary>
        /// Получение количества денег определённого типа для приёма и выдачи
        /// </summary>
        private static double getCash(string str, int number)
        {
            // Entry number occupies 13 characters from number * 13, and only the first 10 are
            // read. They are reversed from low first and parsed as a decimal count in hundredths.
            // Unlike BcdToInt, a non-numeric field throws FormatException.
            char[] temp = str.Substring(number * 13, 10).ToCharArray();
            Array.Reverse(temp);
            string res = new String(temp);

            double returnValue = Double.Parse(res, CultureInfo.CurrentCulture) / 100.0;
            return returnValue;

        }

        /// <summary>
        /// Вернуть таблицу приёма и выдачи денег
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, double> GetCashOutcome()
        {
            Dictionary<string, double> cashTable = new Dictionary<string, double>();
            lock (locker)
            {
                string strCommand = SysChar.StartPack + SysChar.ReadStrTable5;
                strCommand += CheckSum(strCommand);

                string result = SendCommand(strCommand);
                if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                {
                    // Drops the two header characters and the checksum, then two more characters
                    // at the end. The remaining data must reach 99 * 13 + 10 = 1297 characters, or
                    // Substring throws.
                    result = result.Substring(2, result.Length - 4);
                    result = result.Remove(result.Length - 2, 2);

                    // The loops and fixed entries cover entries 0 through 99, 100 in all. Every
                    // label is distinct, so Dictionary.Add meets no duplicate key.
                    for (int i = 0; i <= 15; i++)
                    {
                        cashTable.Add("Монета" + (i + 1) + " (х0,01)", getCash(result, i));
                    }
                    for (int i = 16; i <= 31; i++)
                    {
                        cashTable.Add("Монета" + (i - 15) + " (х0,05)", getCash(result, i));
                    }
                    for (int i = 32; i <= 36; i++)
                    {
                        cashTable.Add("Монета" + (i - 31) + " (х0,1)", getCash(result, i));
                    }
                    for (int i = 37; i <= 41; i++)
                    {
                        cashTable.Add("Монета" + (i - 36) + " (х0,5)", getCash(result, i));
                    }
                    cashTable.Add("Монета" + 10 + " (х1)", getCash(result, 42));
                    cashTable.Add("Монета" + 10 + " (х2)", getCash(result, 43));
                    cashTable.Add("Монета" + 10 + " (х5)", getCash(result, 44));
                    cashTable.Add("Монета" + 100 + " (х10)", getCash(result, 45));
                    cashTable.Add("Монета" + 100 + " (х100)", getCash(result, 46));
                    cashTable.Add("Монета" + 100 + " (УФК)", getCash(result, 47));
                    cashTable.Add("Монета" + 100 + " (х50)", getCash(result, 48));
                    cashTable.Add("Монета" + 100 + " (х500)", getCash(result, 49));
                    cashTable.Add("Монета" + 1000 + " (х1000)", getCash(result, 50));
                    for (int i = 51; i <= 74; i++)
                    {
                        cashTable.Add("Банкнота" + (i - 51) + " Лат(х" + (i - 50) + ")", getCash(result, i));
                    }
                    for (int i = 75; i <= 98; i++)
                    {
                        cashTable.Add("Банкнота" + (i - 75) + " Руб(х" + (i - 74) + ")", getCash(result, i));
                    }
                    cashTable.Add("Монета" + "стор." + " (х1000)", getCash(result, 99));
                }
                else throw new ChecksumKkmException();
            }
            return cashTable;
        }

        /// <summary>
        /// Установить/Считать текст логотипа чека
        /// </summary>
        public Logo LogoText
        {
            set
            {
                lock (locker)
                {
                    string[] logo = value.GetLogoString();
                    for (int i = 41; i <= 42; i++)
                    {
                        // Rows 41 and 42 are sent as "92" and "A2". GetLogoString must return at
                        // least two lines, each padded to 32 characters; a longer line is sent
                        // whole.
                        string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(i).PadRight(2, '0') + logo[i - 41].PadRight(32);
                        strCommand += CheckSum(strCommand);
                        SendCommand(strCommand);
                    }
                }
            }
            get
            {
                lock (locker)
                {
                    string[] logo = new string[2];
                    for (int i = 41; i <= 42; i++)
                    {
                        string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(i).PadRight(2, '0');
                        strCommand += CheckSum(strCommand);

                        string result = SendCommand(strCommand);

                        if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                            logo[i - 41] = result.Substring(2, 23);
                        else throw new ChecksumKkmException();
                    }
                    return new Logo(logo);
                }
            }
        }

        /// <summary>
        /// Установить/Считать дату и время из памяти ККМ
        /// </summary>
        public DateTime GetDateTimeKKM()
        {
            lock (locker)
            {
                // Row 48 is hex "30", sent as "03".
                String strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(48).PadRight(2, '0');
                strCommand += CheckSum(strCommand);

                string result = SendCommand(strCommand);
                if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                {
                    // Twelve digits from index 2 are reversed to yyMMddHHmmss order. The year is
                    // 2000 plus the first pair.
                    result = result.Substring(2, 12);
                    char[] temp = result.ToCharArray();
                    Array.Reverse(temp);
                    string strTime = new string(temp);
                    return new DateTime(2000 + Int32.Parse(strTime.Substring(0, 2)), Int32.Parse(strTime.Substring(2, 2)), Int32.Parse(strTime.Substring(4, 2)), Int32.Parse(strTime.Substring(6, 2)), Int32.Parse(strTime.Substring(8, 2)), Int32.Parse(strTime.Substring(10, 2)));

                }
                throw new ChecksumKkmException();
            }
        }

        public void SetDateTimeKKM(DateTime dateTime)
        {
            lock (locker)
            {
                // Formatting as yyMMddHHmmss and then reversing sends the digits low first, the
                // order that GetDateTimeKKM and GetStateGarvadex reverse back. Example: 07 seconds
                // start the frame as "70".
                string time = dateTime.ToString("yyMMddHHmmss");
                char[] temp = time.ToCharArray();
                Array.Reverse(temp);
                string strTime = new string(temp);

                // Row 48 is written with the twelve low-first digits built above.
                string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(48).PadRight(2, '0') + strTime;
                strCommand += CheckSum(strCommand);

                SendCommand(strCommand);
            }
        }

        /// <summary>
        /// Установить/Считать номер карты менеджера системы
        /// </summary>
        public string GetManagerCard()
        {
            lock (locker)
            {

                // Row 47 is hex "2F", sent as "F2".
                String strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(47).PadRight(2, '0');
                strCommand += CheckSum(strCommand);

                string result = SendCommand(strCommand);
                // The card is eight characters at reply index 19, which is data offset 17, where
                // SetManagerCard places it.
                if (CheckSum(result.Substring(0, result.Length - 2)) == result.Substring(result.Length - 2))
                    return result.Substring(19, 8);
                else throw new ChecksumKkmException();
            }
        }

        public void SetManagerCard(string key)
        {
            lock (locker)
            {
                // The key is padded to 8, then zeros are prepended to reach 25, so "1234" becomes
                // 17 zeros, "1234" and four spaces. A key longer than eight characters shortens
                // the zero run or pushes the field past 25.
                string strCommand = SysChar.StartPack + SysChar.WriteStrTable1 + IntToHex(47).PadRight(2, '0') + key.PadRight(8).PadLeft(25, '0');
                strCommand += CheckSum(strCommand);

                SendCommand(strCommand);
            }
        }

        /// <summary>
        /// Установить/Считать дополнительные параметры печати
        /// </summary>
        private PrintPreferences _printPreferences;
        public PrintPreferences PrintPreferences
        {
            set
            {
                lock (locker)
                {
                    // The cache is replaced with a copy before anything is sent, so the getter
                    // returns the new values even if a later SendCommand throws.
                    _printPreferences = new PrintPreferences(value.LargeFont, value.Collection, value.FullSessionReport, value.PrintTaxes);
                    // Each flag selects one of two fixed frames, sent in the order font,
                    // collection, report detail, taxes. The replies are not parsed.
                    if (value.LargeFont == false) SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{@¸ê("); else SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{P¸ê("); //Шрифт
                    if (value.Collection == true) SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{\x2¸ê(`¸"); else SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{0¸ê("); //INKASS
                    if (value.FullSessionReport == true) SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{p¸ê("); else SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{~ê("); //Детализация отчета
                    if (value.PrintTaxes == true) SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{ê("); else SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{ ê("); //Печать налогов
                }
            }
            get
            {
                // Read once and then cached. A change made on the device afterwards is not seen
                // until the setter replaces the cache.
                if (_printPreferences == null)
                {
                    lock (locker)
                    {
                        _printPreferences = new PrintPreferences();

                        string strCommand;
                        string result;

                        strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(18).PadRight(2, '0');
                        strCommand += CheckSum(strCommand);

                        result = SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{êD(");
                        // Character 26 of each reply decides a flag. For LargeFont '1' means
                        // false, while for the other three flags '1' means true.
                        if (result[26] == '1') _printPreferences.LargeFont = false; else _printPreferences.LargeFont = true;

                        strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(24).PadRight(2, '0');
                        strCommand += CheckSum(strCommand);

                        result = SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{´D(");
                        if (result[26] == '1') _printPreferences.Collection = true; else _printPreferences.Collection = false;

                        strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(45).PadRight(2, '0');
                        strCommand += CheckSum(strCommand);

                        result = SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{ÎD(");
                        if (result[26] == '1') _printPreferences.FullSessionReport = true; else _printPreferences.FullSessionReport = false;

                        strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(46).PadRight(2, '0');
                        strCommand += CheckSum(strCommand);

                        result = SendCommand("SeÝn(¹z^n)\"^n0¸2¸ím(2¸)4¸ó©£ø@Á\x2¸`¯aø¹\0Á`{òD(");
                        if (result[26] == '1') _printPreferences.PrintTaxes = true; else _printPreferences.PrintTaxes = false;
                    }
                }
                return _printPreferences;
            }
        }


        /// <summary>
        /// Вернуть показания счётчиков операций
        /// </summary>
        public Dictionary<string, int> GetNumberOperation()
        {
            int[] counters = new int[10];
            Dictionary<string, Int32> result = new Dictionary<string, int>();

            lock (locker)
            {
                string strCommand = SysChar.StartPack + SysChar.ReadStrTable6;
                strCommand += CheckSum(strCommand);

                string answer = SendCommand(strCommand);

                // Drops the two header and two checksum characters. Counter i occupies seven
                // characters from i * 7, and only its first four are read.
                answer = answer.Substring(2, answer.Length - 4);
                for (int i = 0; i < 10; i++)
                {
                    // Spaces are trimmed, then trailing zeros, which are the high digits in
                    // low-first order. "C200" becomes "C2", reversed to "2C", which is 44.
                    counters[i] = HexToInt(answer.Substring(i * 7, 4).Trim(' ').TrimEnd('0'));
                }
            }

            // The dictionary is filled after the lock is released, in fixed counter order.
            result.Add("Количество продаж", counters[0]);
            result.Add("Количество возвратных продаж", counters[1]);
            result.Add("Количество операций аннулирования", counters[2]);
            result.Add("Количество операций внесений", counters[3]);
            result.Add("Количество операций выдач", counters[4]);
            result.Add("Количество отмен чеков", counters[5]);
            result.Add("Количество отмен сессии", counters[6]);
            result.Add("Количество закрытых сессий", counters[7]);
            result.Add("Количество открытых смен менеджером с карты", counters[8]);
            result.Add("Количество открытых смен кассиром", counters[9]);

            return result;
        }
        #endregion
        #region Проверка связи
        /// <summary>
        /// Само-тест
        /// </summary>
        public string ReadTest(int command)
        {
            lock (locker)
            {
                // Reads any table-1 row and returns the raw reply, header and checksum included,
                // without comparing the checksum.
                string strCommand = SysChar.StartPack + SysChar.ReadStrTable1 + IntToHex(command).PadRight(2, '0');
                strCommand += CheckSum(strCommand);
                return SendCommand(strCommand);
            }
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Отправить команду в ККМ
        /// </summary>
        private string SendCommand(string stringCommand)
        {
            int step;
            string Out;

            trc.TraceEvent(TraceEventType.Start, 0, "Trying to send command - " + stringCommand + "<" + stringCommand.Length);
            trc.Flush();

            // Writes the frame, which WriteLine ends with 0x03, then polls every 20 ms until a
            // byte arrives. With IterationsCommand at 2 it writes at most twice, about 40 ms in
            // all, before TimeoutSendCommandException.
            for (step = 0; _port.BytesToRead == 0 && step++ < IterationsCommand; Thread.Sleep(20))
                _port.WriteLine(stringCommand);
            if (_port.BytesToRead == 0) throw new TimeoutSendCommandException(); //Превышен таймаут / Количество попыток отправки команды

            // The first byte decides what follows: 0x06 leads to waiting for the reply, 0x05 to a
            // longer wait, and anything else to WrongCommandException.
            int result = _port.ReadByte();

            switch (result)
            {
                case 0x06:
                    trc.TraceInformation("Answer 0x06");
                    trc.Flush();
                    // Up to Timeout * 5 polls of 20 ms. ReadLine then waits up to ReadTimeout for
                    // the 0x03 that ends the reply.
                    for (step = 0; _port.BytesToRead == 0 && step++ < Timeout * 5 ; Thread.Sleep(20));//Ожидание таймаута

                    if (_port.BytesToRead == 0) throw new TimeoutSendCommandException();
                    Out = _port.ReadLine();
                    break;
                case 0x05:
                    trc.TraceInformation("Answer 0x05, kkm is busy {0:X}", result);
                    trc.Flush();
                    // The wait lasts up to 600 polls of 20 ms, about 12 seconds, before
                    // KkmBusyException.
                    step = 0;
                    while (_port.BytesToRead == 0 && step++ < 600) Thread.Sleep(20); //Задержка, для не очереди
                    if (_port.BytesToRead == 0) throw new KkmBusyException(); //ККМ занято
                    Out = _port.ReadLine();
                    break;
                default:
                    throw new WrongCommandException(); //ККМ не приняла команду
            }

            // Character 1 of what ReadLine returned is a status: '1' throws ChecksumException and
            // '2' throws WrongCommandException. Any other character lets the reply through.
            if (Out[1] == '1') throw new ChecksumException(); //Ошибка контр. суммы
            if (Out[1] == '2') throw new WrongCommandException(); //Команда не распознана
            trc.TraceEvent(TraceEventType.Stop, 0, "Command answered - " + Out + "<" + Out.Length);
            trc.Flush();

            return Out;
        }

        /// <summary>
        /// Расчет контрольной суммы
        /// </summary>
        private static string CheckSum(string command)
        {
            // Converts the text to code page 1251 bytes, then XORs every byte from index 1 onward,
            // leaving out the first character. An argument shorter than two characters throws
            // IndexOutOfRangeException.
            byte[] temp = Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding(1251), Encoding.Unicode.GetBytes(command));
            int result = temp[1];
            for (int i = 2; i < temp.Length; i++) result ^= temp[i];
            // IntToHex sends the result low digit first: 0x10 becomes "01", and 0x05 becomes "5",
            // padded to "50".
            return IntToHex(result).PadRight(2, '0');
        }

        /// <summary>
        /// Преобразование в шестнадцатеричное число (младшая цифра первой)
        /// </summary>
        private static string IntToHex(int value)
        {
            // Upper-case hex digits, reversed: 23 gives "71" and 300 gives "C21". Callers pad on
            // the right, which adds high-order zeros.
            char[] digits = value.ToString("X", CultureInfo.CurrentCulture).ToCharArray();
            Array.Reverse(digits);
            return new string(digits);
        }

        /// <summary>
        /// Преобразование другую систему счисления в десятичную
        /// </summary>
        private static int BaseToDecimal(string value, int fromBase)
        {
            // Only upper-case characters from this alphabet are accepted, after an optional
            // leading '-'.
            const string alphabet = "0123456789ABCDEF";
            if (fromBase < 2 || fromBase > alphabet.Length)
                throw new ArgumentOutOfRangeException("fromBase", fromBase, "Base must be between 2 and " + alphabet.Length);

            int decimalValue = 0;
            bool negative = false;
            if (value.StartsWith("-", StringComparison.CurrentCulture))
            {
                negative = true;
                value = value.Substring(1);
            }

            for (int i = 0; i < value.Length; i++)
            {
                int digit = alphabet.IndexOf(value[i]);
                // Lower-case letters give IndexOf -1 and throw like any other invalid character.
                if (digit >= fromBase || digit < 0)
                    throw new ArgumentOutOfRangeException(
                      "Invalid character at position "
                      + i
                      + ". ",
                      value[i],
                      "Base "
                      + fromBase
                      + " excepted");
                // Each digit is weighted by fromBase raised to its distance from the end: "12C" in
                // base 16 is 1·256 + 2·16 + 12 = 300.
                decimalValue += digit * (int)Math.Pow(fromBase, value.Length - i - 1);
            }

            if (negative) decimalValue *= -1;

            return decimalValue;
        }

        /// <summary>
        /// Преобразование в BCD в десятичную систему счисления
        /// </summary>
        private static int BcdToInt(string value)
        {
            // Reverses the low-first digits and parses them as decimal: "0521" gives 1250.
            char[] temp = value.ToCharArray();
            Array.Reverse(temp);
            try
            {
                return Int32.Parse(new string(temp), CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                // A FormatException gives 0, but an OverflowException for a value beyond Int32
                // still propagates.
                return 0;
            }
        }

        /// <summary>
        /// Преобразование из шестнадцатеричной системы счисления (младшая цифра первой) в десятичную
        /// </summary>
        private static int HexToInt(string value)
        {
            // Reverses the text and drops leading zeros before BaseToDecimal: "C210" becomes
            // "012C", then "12C", then 300.
            char[] temp = value.ToCharArray();
            Array.Reverse(temp);
            string tempString = new string(temp);
            return BaseToDecimal(tempString.TrimStart('0'), 16);
        }

        private static string IntToBcd(int value)
        {
            // The decimal digits of value, low first: 1250 gives "0521".
            char[] digits = value.ToString(CultureInfo.CurrentCulture).ToCharArray();
            Array.Reverse(digits);
            return new string(digits);
        }
        #endregion

        #region Constructor
        public MelmeBex()
        {
            // The default is COM1 at 57600, one of the two speeds newGarvadex accepts.
            newGarvadex("COM1", 57600);
        }

        /// <summary>
        /// Конструктор программы работы с принтером (COM-порт, скорость)
        /// </summary>
        public MelmeBex(string PortName, int PortSpeed)
        {
            newGarvadex(PortName, PortSpeed);
        }

        private void newGarvadex(string PortName, int PortSpeed)
        {
            trc = new TraceSource("GarvadexTrace");
            // All levels are traced. TraceSource takes its listeners from the application
            // configuration for this source name.
            trc.Switch.Level = SourceLevels.All;
            // Only 57600 and 38400 are accepted; any other speed throws SpeedErrorException before
            // a port object is created.
            switch (PortSpeed)
            {
                case 57600:
                case 38400:
                    break;
                default:
                    throw new SpeedErrorException();
            }
            _port = new SerialPort(PortName, PortSpeed);
            _port.ReadTimeout = 2000;
            _port.WriteTimeout = 2000;
            IterationsCommand = 2;
            Timeout = 10;
            // Code page 1251 gives port text the same one-byte encoding that CheckSum uses.
            _port.Encoding = Encoding.GetEncoding(1251);
            // Every WriteLine appends this single 0x03 byte and every ReadLine stops at it, so it
            // delimits frames in both directions.
            _port.NewLine = Encoding.ASCII.GetString(new byte[] { 0x03 });
            _port.DataReceived += new SerialDataReceivedEventHandler(ReadSerial);

            // locker is set before Open, so ReadSerial, which can run only once the port is open,
            // always finds it assigned.
            locker = new Object();
            _port.Close();
            // Open throws if the port cannot be opened, so construction fails rather than
            // returning an object with a closed port.
            _port.Open();

            trc.TraceData(TraceEventType.Start, 1, "Port - '" + _port.PortName + "' speed - " + _port.BaudRate + " created");
            trc.Flush();
        }
        #endregion

        #region Public Function
        #region Dispose

        /// <summary>
        /// Закрыть порт, освободить ресурсы
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Closes the port only when called from Dispose() and the port is open; with disposing
            // false nothing happens.
            if (disposing && _port.IsOpen)
            {
                _port.Close();
            }
        }

        /// <summary>
        /// Безопасно закрыть порт
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
