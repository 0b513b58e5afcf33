using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Garvadex;
using Garvadex.AssistedClass;
using Garvadex.GarvadexException;
using Xunit;

namespace Tests
{
    public sealed class DriverFixture : IDisposable
    {
        public readonly RegisterStandIn Register = new RegisterStandIn();
        public readonly MelmeBex Kkm;

        public DriverFixture()
        {
            Kkm = new MelmeBex(Register.Port, 57600);
        }

        public void Dispose()
        {
            Kkm.Dispose();
            Register.Dispose();
        }
    }

    /// <summary>MelmeBex against the register stand-in, as TestUtil and the add-in use it.</summary>
    public class DriverTests : IClassFixture<DriverFixture>
    {
        readonly DriverFixture fixture;
        readonly MelmeBex kkm;

        public DriverTests(DriverFixture fixture)
        {
            this.fixture = fixture;
            kkm = fixture.Kkm;
        }

        [Fact]
        public void StatusGivesSerialNumberAndClock()
        {
            State state = kkm.GetStateGarvadex();
            Assert.Equal("00012345", state.FactoryNumber);
            // Row 48 of the state file starts the register clock at 2026-12-13 17:05:07. The range
            // allows twenty minutes of test time after that, and DateAndTimeAreWrittenAndReadBack
            // sets the same time again.
            Assert.InRange(state.DateTimeKkm, new DateTime(2026, 12, 13, 17, 5, 7), new DateTime(2026, 12, 13, 17, 25, 7));
        }

        [Fact]
        public void CashiersAreWrittenAndReadBack()
        {
            // The sixth name has a leading space and trailing spaces and must come back unchanged,
            // because cashier names are compared untrimmed.
            Cashier[] cashiers = Enumerable.Range(1, 6).Select(i => new Cashier(i < 6 ? "Кассир " + i : " Кассир 6      ", "12345" + i)).ToArray();
            kkm.SetCashiers(cashiers);
            Cashier[] read = kkm.GetCashiers();
            Assert.Equal(cashiers.Select(c => c.Name + "/" + c.Password), read.Select(c => c.Name + "/" + c.Password));
        }

        [Fact]
        public void TaxesAreWrittenAndReadBack()
        {
            kkm.SetTaxes(new[] { new Tax("НДС 20%", 20), new Tax("НДС 10%", 10), new Tax("НДС 0%            ", 0), new Tax("Акциз", 12.5) });
            Tax[] read = kkm.GetTaxes();
            // Names come back padded and upper-cased, so they are trimmed here, and "Акциз" is
            // expected as "АКЦИЗ".
            Assert.Equal(new[] { "НДС 20%", "НДС 10%", "НДС 0%", "АКЦИЗ" }, read.Select(t => t.Name.Trim()));
            Assert.Equal(new[] { 20, 10, 0, 12.5 }, read.Select(t => t.Rate));
        }

        [Fact]
        public void DiscountsAndSurchargesAreWrittenAndReadBack()
        {
            kkm.SetSaleAndExtraCharge(new[] { new Sale("СКИДКА 5%", 5), new Sale("СКИДКА 10%", 10), new Sale("НАДБАВКА", 2.5), new Sale("НАДБАВКА 7%", 7) });
            Sale[] read = kkm.GetSaleAndExtraCharge();
            Assert.Equal(new[] { "СКИДКА 5%", "СКИДКА 10%", "НАДБАВКА", "НАДБАВКА 7%" }, read.Select(s => s.Name.Trim()));
            Assert.Equal(new[] { 5, 10, 2.5, 7 }, read.Select(s => s.SaleValue));
        }

        [Fact]
        public void DepartmentsAreWrittenAndReadBack()
        {
            // Across the sixteen departments the tax index cycles 1, 2, 3, 0 and the capacity runs
            // 1 to 9, 0, 1 to 6. Only department 5 has its key disabled.
            Department[] departments = Enumerable.Range(1, 16).Select(i => new Department("Отдел " + i, (byte)(i % 4), (byte)(i % 10), i == 5)).ToArray();
            kkm.SetDepartments(departments);
            Department[] read = kkm.GetDepartments();
            Assert.Equal(departments.Select(d => d.Name + d.IndexTax + d.Capacity + d.DisableKey),
                read.Select(d => d.Name.Trim() + d.IndexTax + d.Capacity + d.DisableKey));
        }

        [Fact]
        public void ReceiptLogoIsWrittenAndReadBack()
        {
            kkm.LogoText = new Logo(new[] { "МАГАЗИН", "СПАСИБО ЗА ПОКУПКУ" });
            Assert.Equal(new[] { "МАГАЗИН", "СПАСИБО ЗА ПОКУПКУ" }, kkm.LogoText.GetLogoString().Select(s => s.Trim()));
        }

        [Fact]
        public void CashTableGivesEveryEntry()
        {
            Dictionary<string, double> cash = kkm.GetCashOutcome();
            Assert.Equal(100, cash.Count);
            // The state file sets cash entry 0 to 125.5 and entry 99 to 1000, and every other
            // entry stays 0.
            Assert.Equal(125.5, cash["Монета1 (х0,01)"]);
            Assert.Equal(1000, cash["Монетастор. (х1000)"]);
            Assert.Equal(0, cash["Монета10 (х1)"]);
        }

        [Fact]
        public void ReadTestGivesTheRowAsTheRegisterAnswers()
        {
            kkm.LogoText = new Logo(new[] { "ПЕРВАЯ", "ВТОРАЯ" });
            Assert.StartsWith("\x02" + "0ВТОРАЯ", kkm.ReadTest(42));
            Assert.Throws<WrongCommandException>(() => kkm.ReadTest(60));
        }

        [Fact]
        public void BarcodeQueriesAreAnsweredFoundNotFoundOrError()
        {
            EventHandler<QueryBarcodeEventArgs> answer = (sender, e) =>
            {
                if (!MelmeBex.BarcodeChecksum(e.Barcode)) kkm.AnswerBarcodeError();
                else if (e.Barcode == "4601234567893") kkm.AnswerBarcodeQuery(new Good(5, e.Barcode, 3, 45.5, "Молоко", 1, ""));
                else kkm.GoodNotFound();
            };
            kkm.EventBarcode += answer;
            try
            {
                string found = fixture.Register.OwnFrame("barcode 4601234567893", kkm);
                Assert.StartsWith("answer: \\x02*500005540000" + "2?", found);
                Assert.Contains("МОЛОКО", found);
                // 4607001234562 has a valid check digit, so the handler answers it as not found.
                // 4601234567890 fails the check, so the handler answers it as an error.
                Assert.Matches(@"^answer: \\x02\?..$", fixture.Register.OwnFrame("barcode 4607001234562", kkm));
                Assert.Matches(@"^answer: \\x02\*..$", fixture.Register.OwnFrame("barcode 4601234567890", kkm));
            }
            finally
            {
                // The driver is shared with later tests, so a handler left attached would answer
                // their barcode frames too.
                kkm.EventBarcode -= answer;
            }
        }

        [Fact]
        public void RegisterFramesReachTheirEvents()
        {
            var seen = new List<string>();
            kkm.EventCloseReceipt += (s, e) => seen.Add("closed " + e.NumberReceipt);
            kkm.EventCancelReceipt += (s, e) => seen.Add("cancelled " + e.NumberReceipt);
            kkm.EventCloseSession += (s, e) => seen.Add("shift " + e.NumberSession);
            kkm.EventPutCashier += (s, e) => seen.Add("deposit " + e.Sum);
            kkm.EventOutCashier += (s, e) => seen.Add("payout " + e.Sum);
            var frames = new[] { "closed 12", "cancelled 7", "shift 5", "deposit 125", "payout 10" };
            var answers = new[] { "4", "0", "/", "-", "." };
            for (int i = 0; i < frames.Length; i++)
                Assert.Matches(@"^answer: \\x02" + System.Text.RegularExpressions.Regex.Escape(answers[i]) + "..$", fixture.Register.OwnFrame(frames[i], kkm));
            // OwnFrame waits for each answer before the next frame is sent, so the events must
            // arrive in the order the frames were sent.
            Assert.Equal(frames, seen);
        }

        [Fact]
        public void PrintSettingsEndInTheRegistersChecksumError()
        {
            Assert.Throws<ChecksumException>(() => kkm.PrintPreferences);
            Assert.Throws<ChecksumException>(() => kkm.PrintPreferences = new PrintPreferences(true, true, false, true));
        }

        [Fact]
        public void UnsupportedPortSpeedIsRefused()
        {
            Assert.Throws<SpeedErrorException>(() => new MelmeBex(fixture.Register.Port, 9600));
        }

        [Fact]
        public void BarcodeChecksumChecksTheEan13CheckDigit()
        {
            // Worked check for 4601234567893: the digits in odd places sum to 24, the digits in
            // even places sum to 31, and 24 + 3 × 31 = 117. The check digit is (10 − 7) % 10 = 3.
            Assert.True(MelmeBex.BarcodeChecksum("4601234567893"));
            Assert.True(MelmeBex.BarcodeChecksum("2000000000015"));
            Assert.False(MelmeBex.BarcodeChecksum("4601234567890"));
        }

        [Fact]
        public void GoodsRangeIsWrittenAndReadBackWithProgress()
        {
            Good[] goods =
            {
                new Good(10, "4601234567893", 1, 45.5, "Молоко"),
                new Good(11, "4607001234562", 12, 89.9, "Хлеб"),
                new Good(12, "2000000000015", 16, 120, "Сыр")
            };
            var progress = new List<int>();
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            // This BackgroundWorker has no synchronization context, so ProgressChanged runs on
            // thread-pool threads. The list is therefore locked, and the Sleep before the final
            // check gives late reports time to arrive.
            worker.ProgressChanged += (s, e) => { lock (progress) progress.Add(e.ProgressPercentage); };
            kkm.SetGoods(goods, worker);
            Good[] read = null;
            var done = new ManualResetEvent(false);
            worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += (s, e) => e.Result = kkm.GetGoods(10, 3, (BackgroundWorker)s);
            worker.RunWorkerCompleted += (s, e) => { read = (Good[])e.Result; done.Set(); };
            worker.RunWorkerAsync();
            // GetGoods runs inside DoWork so that it reports progress through a running worker.
            // The wait is capped at ten seconds.
            Assert.True(done.WaitOne(10000));
            Assert.Equal(goods.Select(g => g.NumberGood + g.Barcode + g.Department + g.Price + g.Name),
                read.Select(g => g.NumberGood + g.Barcode + g.Department + g.Price + g.Name));
            Thread.Sleep(200);
            lock (progress) Assert.Contains(100, progress);
        }

        [Fact]
        public void GoodsReportIsReadThenClearedByTheClearingRead()
        {
            Assert.Equal(new[] { "3:2", "26:1.25" }, kkm.ReportGoods(false).Select(r => r.NumberGood + ":" + r.Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            Assert.Equal(2, kkm.ReportGoods(true).Length);
            Assert.Empty(kkm.ReportGoods(false));
        }

        [Fact]
        public void OperationCountersAreRead()
        {
            Dictionary<string, int> counters = kkm.GetNumberOperation();
            // The state file sets counter 0 to 17 and counter 9 to 300, and the rest start at
            // zero.
            Assert.Equal(new[] { 17, 0, 0, 0, 0, 0, 0, 0, 0, 300 }, counters.Values);
        }

        [Fact]
        public void DateAndTimeAreWrittenAndReadBack()
        {
            var time = new DateTime(2026, 12, 13, 17, 5, 7);
            kkm.SetDateTimeKKM(time);
            // Both the direct read and the status read must show the written time, with at most
            // five seconds passed.
            Assert.InRange(kkm.GetDateTimeKKM(), time, time.AddSeconds(5));
            Assert.InRange(kkm.GetStateGarvadex().DateTimeKkm, time, time.AddSeconds(5));
        }

        [Fact]
        public void RegisterSettingsAreWrittenAndReadBackInBothModes()
        {
            foreach (SystemSetting setting in new[] { new SystemSetting(ModeKkm.Offline, "4800", 0, 0), new SystemSetting(ModeKkm.Online, "19200", 0, 0) })
            {
                kkm.SystemSetting = setting;
                SystemSetting read = kkm.SystemSetting;
                Assert.Equal(setting.Mode + setting.Speed, read.Mode + read.Speed);
            }
        }

        [Fact]
        public void ManagerCardIsWrittenAndReadBack()
        {
            kkm.SetManagerCard("87654321");
            Assert.Equal("87654321", kkm.GetManagerCard());
            fixture.Register.RefuseNextCommand();
            // A refused command (0x15 alone) must raise an exception and leave the card that was
            // written before.
            Assert.Throws<WrongCommandException>(() => kkm.SetManagerCard("11111111"));
            Assert.Equal("87654321", kkm.GetManagerCard());
        }

        [Fact]
        public void FunctionKeysAreWrittenAndReadBackWithOneBlocked()
        {
            Key[] keys = Enumerable.Range(1, 7).Select(i => new Key("КЛАВИША " + i, i == 3)).ToArray();
            kkm.SetKey(keys);
            Assert.Equal(keys.Select(k => k.Name + k.Disable), kkm.GetKey().Select(k => k.Name + k.Disable));
        }
    }
}
