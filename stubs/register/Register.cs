// Stand-in for the cash register (KKM) that Garvadex.MelmeBex drives. It is not the device: it is a
// plain replacement that speaks the driver's protocol on one end of a pseudo-terminal pair and
// answers from its own state, so that the project's code can run here.
//   mono Register.exe <pty path> <state file>
// The state file gives the starting state, one item a line: "serial 12345678", "row N data",
// "goods N barcode department price name", "report N quantity", "cash N amount", "counter N value".
// Row 48 holds the clock; without it the clock starts at this machine's time.
// A line typed on standard input makes the register send one of its own frames and print the
// driver's answer: "barcode CODE", "closed N", "cancelled N", "shift N", "deposit SUM", "payout SUM".
// The line "refuse" makes it answer the driver's next command with 0x15 alone, a refusal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Register
{
    static class Program
    {
        const char Stx = '\x02';
        const int RowWidth = 40;
        const int GoodsWidth = 44;
        static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        static readonly Dictionary<int, string> rows = new Dictionary<int, string>();
        static readonly Dictionary<int, string> goods = new Dictionary<int, string>();
        static readonly SortedDictionary<int, double> report = new SortedDictionary<int, double>();
        static readonly double[] cash = new double[100];
        static readonly int[] counters = new int[10];
        static string serial = "00000000";
        static TimeSpan clockOffset = TimeSpan.Zero;

        static FileStream input, output;
        static readonly object writeLock = new object();
        static volatile bool awaitingAnswer, acknowledged, refuseNext;
        static string answer;
        // The pty pair relays with a few milliseconds of latency, now and then past the 20 ms after
        // which the driver re-sends a frame it has had no byte for. A frame identical to the one
        // before it that comes within this window is that re-send: already answered, it gets no
        // second answer, which would be left on the line for the driver's next command.
        static readonly TimeSpan ResendWindow = TimeSpan.FromMilliseconds(60);
        static string lastFrame;
        static DateTime lastFrameTime;
        static readonly AutoResetEvent answered = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            LoadState(args[1]);
            input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(ReadLine) { IsBackground = true }.Start();
            Console.WriteLine("ready");
            string line;
            while ((line = Console.ReadLine()) != null)
                if (line.Trim() != "")
                    Console.WriteLine(SendOwnFrame(line.Trim().Split(' ')));
        }

        static void LoadState(string path)
        {
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] w = line.Split(new[] { ' ' }, 3);
                if (w.Length < 2 || w[0].StartsWith("#")) continue;
                if (w[0] == "serial") { serial = w[1]; continue; }
                int n = int.Parse(w[1], Invariant);
                string rest = w.Length > 2 ? w[2] : "";
                switch (w[0])
                {
                    case "row": WriteRow(n, rest); break;
                    case "goods":
                        string[] g = rest.Split(new[] { ' ' }, 4);
                        goods[n] = Reverse(g[0]).PadRight(13) + (char)(int.Parse(g[1], Invariant) + 47)
                            + Digits(double.Parse(g[2], Invariant) * 100, 8) + g[3].ToUpper().PadRight(22);
                        break;
                    case "report": report[n] = double.Parse(rest, Invariant); break;
                    case "cash": cash[n] = double.Parse(rest, Invariant); break;
                    case "counter": counters[n] = int.Parse(rest, Invariant); break;
                }
            }
        }

        /// <summary>Reads the line byte by byte: the driver's frames and its answers to ours.</summary>
        static void ReadLine()
        {
            List<byte> frame = new List<byte>();
            byte[] buffer = new byte[256];
            int count;
            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                for (int i = 0; i < count; i++)
                {
                    byte b = buffer[i];
                    if (awaitingAnswer && !acknowledged && frame.Count == 0 && b == 0x06)
                        acknowledged = true;
                    else if (b != 0x03)
                        frame.Add(b);
                    else if (awaitingAnswer && acknowledged)
                    {
                        answer = Cp1251.GetString(frame.ToArray());
                        awaitingAnswer = false;
                        frame.Clear();
                        answered.Set();
                    }
                    else
                    {
                        string text = Cp1251.GetString(frame.ToArray());
                        DateTime now = DateTime.UtcNow;
                        if (refuseNext)
                        {
                            refuseNext = false;
                            Write("\x15");
                        }
                        else if (text != lastFrame || now - lastFrameTime > ResendWindow)
                        {
                            Write("\x06");
                            Write(Answer(text) + "\x03");
                        }
                        lastFrame = text;
                        lastFrameTime = now;
                        frame.Clear();
                    }
                }
        }

        /// <summary>The reply line to one command frame: STX, status, data, checksum.</summary>
        static string Answer(string frame)
        {
            if (frame.Length < 4 || frame[0] != Stx || CheckSum(frame.Substring(0, frame.Length - 2)) != frame.Substring(frame.Length - 2))
                return Reply('1', "");
            string payload = frame.Substring(2, frame.Length - 4);
            int number;
            switch (frame[1])
            {
                case '\x10':
                    return Reply('0', Reverse(serial.PadLeft(8, '0') + "00" + Clock().ToString("yyMMddHHmmss", Invariant)));
                case '\x11':
                    number = Hex(payload);
                    if (number < 1 || number > 48) return Reply('2', "");
                    return Reply('0', ReadRow(number));
                case '\x16':
                    number = Hex(payload.Substring(0, 2));
                    if (number < 1 || number > 48) return Reply('2', "");
                    WriteRow(number, payload.Substring(2));
                    return Reply('0', "");
                case '\x12':
                    string record;
                    if (!goods.TryGetValue(Hex(payload), out record))
                        record = new string(' ', 13) + '/' + new string('0', 8) + new string(' ', 22);
                    return Reply('0', record);
                case '\x17':
                    goods[Hex(payload.Substring(0, 4))] = payload.Substring(4).PadRight(GoodsWidth);
                    return Reply('0', "");
                case '\x13':
                    string table = string.Concat(report.Select(r => ToHex(r.Key, 4) + Digits(r.Value * 1000, 8) + "   "));
                    if (payload == "1") report.Clear();
                    return Reply('0', table);
                case '\x14':
                    return Reply('0', string.Concat(cash.Select(c => Digits(c * 100, 10) + "000")) + "00");
                case '\x15':
                    return Reply('0', string.Concat(counters.Select(c => ToHex(c, 4) + "000")));
                default:
                    return Reply('2', "");
            }
        }

        static string ReadRow(int number)
        {
            if (number == 48) return Reverse(Clock().ToString("yyMMddHHmmss", Invariant)).PadRight(RowWidth, '0');
            string row;
            return rows.TryGetValue(number, out row) ? row : new string('0', RowWidth);
        }

        static void WriteRow(int number, string data)
        {
            if (number == 48)
                clockOffset = DateTime.ParseExact(Reverse(data.Substring(0, 12)), "yyMMddHHmmss", Invariant) - DateTime.Now;
            rows[number] = data.PadRight(RowWidth, '0');
        }

        static DateTime Clock()
        {
            return DateTime.Now + clockOffset;
        }

        /// <summary>Sends one of the register's own frames, waits for the driver's 0x06 and answer.</summary>
        static string SendOwnFrame(string[] w)
        {
            string frame;
            switch (w[0])
            {
                case "barcode": frame = "\x18" + Reverse(w[1]); break;
                case "closed": frame = "\x19" + Digits(double.Parse(w[1], Invariant), 4); break;
                case "cancelled": frame = "\x1D" + "00" + Digits(double.Parse(w[1], Invariant), 4); break;
                case "shift": frame = "\x1A" + Digits(double.Parse(w[1], Invariant), 4); break;
                case "payout": frame = "\x1B" + Digits(double.Parse(w[1], Invariant) * 100, 8); break;
                case "deposit": frame = "\x1C" + Digits(double.Parse(w[1], Invariant) * 100, 8); break;
                case "refuse": refuseNext = true; return "refusing the next command";
                default: return "unknown: " + string.Join(" ", w);
            }
            frame = Stx + frame;
            acknowledged = false;
            awaitingAnswer = true;
            Write(frame + CheckSum(frame) + "\x03");
            if (!answered.WaitOne(10000))
            {
                awaitingAnswer = false;
                return "no answer";
            }
            return "answer: " + string.Concat(answer.Select(c => c < ' ' ? "\\x" + ((int)c).ToString("X2") : c.ToString()));
        }

        static string Reply(char status, string data)
        {
            string line = Stx + status.ToString() + data;
            return line + CheckSum(line);
        }

        static void Write(string text)
        {
            lock (writeLock)
            {
                byte[] bytes = Cp1251.GetBytes(text);
                output.Write(bytes, 0, bytes.Length);
                output.Flush();
            }
        }

        /// <summary>XOR of every byte after the first, as two hex digits low digit first.</summary>
        static string CheckSum(string text)
        {
            byte[] bytes = Cp1251.GetBytes(text);
            int sum = bytes[1];
            for (int i = 2; i < bytes.Length; i++) sum ^= bytes[i];
            return ToHex(sum, 2);
        }

        static string ToHex(int value, int width)
        {
            return Reverse(value.ToString("X")).PadRight(width, '0');
        }

        static int Hex(string lowDigitFirst)
        {
            return int.Parse(Reverse(lowDigitFirst), NumberStyles.HexNumber, Invariant);
        }

        static string Digits(double value, int width)
        {
            return Reverse(((long)Math.Round(value)).ToString(Invariant)).PadRight(width, '0');
        }

        static string Reverse(string text)
        {
            char[] chars = text.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }
    }
}
