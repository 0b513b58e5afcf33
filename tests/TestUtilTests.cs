using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Garvadex;
using Microsoft.Win32;
using TestUtil;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The register stand-in, the register's registry section as Main creates it, and the goods
    /// database that TestForm loads at start (name from the caption and path markers of ResourceLookup).
    /// </summary>
    public sealed class TestUtilFixture : IDisposable
    {
        public readonly RegisterStandIn Register = new RegisterStandIn();
        public const string Section = @"SoftWareGARVADEX\14042";
        public readonly string LoadedDatabase = Path.GetFullPath("res-id-1019014042_BD.xml");
        public readonly string WrittenDatabase = Path.GetFullPath("res-id-1014414042_BD.xml");

        public TestUtilFixture()
        {
            // OpenSubKey gives null for a missing section, and the tests that write to the section
            // would then throw.
            Registry.CurrentUser.CreateSubKey(Section).Close();
            File.WriteAllText(LoadedDatabase, "<?xml version=\"1.0\"?><Table>" +
                "<Goods id=\"1\" name=\"МОЛОКО\" barcode=\"4601234567893\" dep=\"1\" price=\"45\" />" +
                "<Goods id=\"2\" name=\"ХЛЕБ\" barcode=\"4607001234562\" dep=\"2\" price=\"89\" /></Table>");
        }

        public void Dispose()
        {
            File.Delete(LoadedDatabase);
            File.Delete(WrittenDatabase);
            Register.Dispose();
        }
    }

    /// <summary>TestForm as Main starts it, against the register stand-in, under Xvfb.</summary>
    public class TestUtilTests : IClassFixture<TestUtilFixture>
    {
        readonly TestUtilFixture fixture;

        public TestUtilTests(TestUtilFixture fixture)
        {
            this.fixture = fixture;
        }

        static object Call(Form form, string handler, params object[] args)
        {
            return typeof(TestForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static T Field<T>(Form form, string name)
        {
            // Public is included as well, so fields declared public are also found.
            return (T)typeof(TestForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
        }

        static string[] Rows(DataGridView grid)
        {
            // The grid's placeholder new row is skipped. A null cell value becomes "" through
            // Convert.ToString, and values are trimmed before they are joined.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value).Trim()))).ToArray();
        }

        /// <summary>
        /// Runs an action while closing every modal message box it shows, and the port dialog with
        /// the port given entered; gives their count.
        /// </summary>
        static int ClosingMessageBoxes(Action action, string port = null)
        {
            int closed = 0;
            // A Windows Forms timer ticks on the UI thread even while a modal box runs its own
            // message loop. That is what lets it close boxes that would otherwise block the
            // action.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The list is copied first because closing a form changes Application.OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    if (box is PortSetting)
                        ((PortSetting)box).Port.Text = port;
                    box.Close();
                    closed++;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer stops it, so dialogs shown by later steps are not closed.
                timer.Dispose();
            }
            return closed;
        }

        void WithForm(Action<TestForm> job)
        {
            var form = new TestForm(fixture.Register.Port, 57600, 2000);
            form.Show();
            try
            {
                job(form);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void GoodsFileIsLoadedWithFallbacksThenSavedAndReadBackThroughTheDefaultFile()
        {
            string file = Path.GetTempFileName();
            // The file holds one valid line and the line "abc", which does not parse and is
            // expected to load as a row of defaults.
            File.WriteAllText(file, "1\tМОЛОКО\t4601234567893\t12\t45\r\nabc\r\n", Encoding.GetEncoding(1251));
            using (RegistryKey section = Registry.CurrentUser.OpenSubKey(TestUtilFixture.Section, true))
                section.SetValue("DefaultFileGood", file);
            WithForm(form =>
            {
                var grid = Field<DataGridView>(form, "ViewTableKkm");
                var expected = new[] { "1|МОЛОКО|4601234567893|12|45", "0|Не задано|123456789101|1|0" };
                Assert.Equal(5, ClosingMessageBoxes(() => Call(form, "загрузитьИзФайлаПоУмолчаниюToolStripMenuItem_Click", null, EventArgs.Empty)));
                Assert.Equal(expected, Rows(grid));

                // With the file gone, the save writes a new file at the path stored in the
                // registry, and the reload below reads that file back.
                File.Delete(file);
                // A barcode cleared to null is expected to come back as "NULL" after the save and
                // reload.
                grid.Rows[1].Cells["barcodeCol"].Value = null;
                Assert.Equal(0, ClosingMessageBoxes(() => Call(form, "сохранитьПоУмолчаниюToolStripMenuItem_Click", null, EventArgs.Empty)));
                grid.Columns.Clear();
                Assert.Equal(0, ClosingMessageBoxes(() => Call(form, "загрузитьИзФайлаПоУмолчаниюToolStripMenuItem_Click", null, EventArgs.Empty)));
                Assert.Equal(new[] { expected[0], "0|Не задано|NULL|1|0" }, Rows(grid));
            });
        }

        [Fact]
        public void GoodsDatabaseLoadedAtStartKeepsOnlyChangesAndWritesThem()
        {
            WithForm(form =>
            {
                var grid = Field<DataGridView>(form, "ViewTableKkm");
                Call(form, "открытьБДToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "1|МОЛОКО|4601234567893|1|45", "2|ХЛЕБ|4607001234562|2|89" }, Rows(grid));

                grid.Rows[1].Cells["priceCol"].Value = "99";
                // Only the row whose price changed is expected to remain.
                Call(form, "оставитьТолькоИзмененияToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "2|ХЛЕБ|4607001234562|2|99" }, Rows(grid));

                Call(form, "пунктМенюЗаписатьИзменения_Click", null, EventArgs.Empty);
                var written = new XmlDocument();
                written.Load(fixture.WrittenDatabase);
                // The written database still holds both goods, with only the changed price
                // differing from the loaded file.
                Assert.Equal(new[] { "1:45", "2:99" }, written.SelectNodes("/Table/Goods").Cast<XmlElement>()
                    .Select(g => g.GetAttribute("id") + ":" + g.GetAttribute("price")));

                Call(form, "WriteGoods_Click", null, EventArgs.Empty);
                var worker = Field<BackgroundWorker>(form, "backgroundWriteGood");
                // The test runs on the UI thread, so messages are pumped for the worker's
                // completion. The wait is capped at 500 × 20 ms = 10 s.
                for (int i = 0; i < 500 && worker.IsBusy; i++, Thread.Sleep(20))
                    Application.DoEvents();
                Assert.Equal(99, Field<MelmeBex>(form, "KKM").GetGoods(2, 1)[0].Price);
            });
        }

        [Fact]
        public void SearchFindsTheRowInTheSelectedColumn()
        {
            WithForm(form =>
            {
                var grid = Field<DataGridView>(form, "ViewTableKkm");
                Call(form, "открытьБДToolStripMenuItem_Click", null, EventArgs.Empty);
                // Search looks in the column of the current cell, which is why the barcode column
                // is selected first.
                grid.CurrentCell = grid.Rows[0].Cells["barcodeCol"];
                Field<ToolStripTextBox>(form, "textForFind").Text = "4607001234562";
                Call(form, "найтиToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(1, grid.CurrentCell.RowIndex);
            });
        }

        [Fact]
        public void CurrentRowIsSentToTheRegister()
        {
            WithForm(form =>
            {
                var grid = Field<DataGridView>(form, "ViewTableKkm");
                Call(form, "открытьБДToolStripMenuItem_Click", null, EventArgs.Empty);
                grid.CurrentCell = grid.Rows[1].Cells["nameCol"];
                grid.Rows[1].Cells["departmentCol"].Value = "14";
                Call(form, "отправитьСтрокуНаККМToolStripMenuItem_Click", null, EventArgs.Empty);
                var good = Field<MelmeBex>(form, "KKM").GetGoods(2, 1)[0];
                Assert.Equal("4607001234562|14|89|ХЛЕБ", good.Barcode + "|" + good.Department + "|" + good.Price + "|" + good.Name.Trim());
            });
        }

        [Fact]
        public void BarcodeQueriesOfTheRegisterAreAnswered()
        {
            WithForm(form =>
            {
                var kkm = Field<MelmeBex>(form, "KKM");
                Assert.Matches(@"^answer: \\x02\?..$", fixture.Register.OwnFrame("barcode 4601234567893", kkm));
                Assert.Matches(@"^answer: \\x02\*..$", fixture.Register.OwnFrame("barcode 4601234567890", kkm));
            });
        }

        [Fact]
        public void PortDialogReopensThePortAndTheRegisterMenuItemsWaitForIt()
        {
            TestForm form = null;
            // A port that does not exist shows exactly one message box while the form is being
            // built.
            Assert.Equal(1, ClosingMessageBoxes(() => form = new TestForm("/nonexistent/kkm", 57600, 2000)));
            form.Show();
            try
            {
                // With no driver, these menu handlers must return without throwing.
                Call(form, "RootMenuSettingKKM_Click", null, EventArgs.Empty);
                Call(form, "RootMenuPrintKKM_Click", null, EventArgs.Empty);

                Assert.Equal(1, ClosingMessageBoxes(() => Call(form, "RootMenuPort_Click", null, EventArgs.Empty), fixture.Register.Port));
                Assert.Equal(fixture.Register.Port, Field<MelmeBex>(form, "KKM").PortName);
                Assert.True(Field<Button>(form, "ReadCashiers").Enabled);

                // Two boxes are closed here, the port dialog and the one that follows the failed
                // open. After this the driver is null and the register buttons are disabled.
                Assert.Equal(2, ClosingMessageBoxes(() => Call(form, "RootMenuPort_Click", null, EventArgs.Empty), "/nonexistent/kkm"));
                Assert.Null(Field<MelmeBex>(form, "KKM"));
                Assert.False(Field<Button>(form, "ReadCashiers").Enabled);
                Call(form, "RootMenuSettingKKM_Click", null, EventArgs.Empty);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void PortSettingsStoredOnCloseAreUsedByMainAtTheNextStart()
        {
            using (RegistryKey section = Registry.CurrentUser.OpenSubKey(TestUtilFixture.Section, true))
            {
                section.SetValue("UsePort", fixture.Register.Port);
                section.SetValue("UseSpeed", "38400");
                // UseTimeOut is stored as a number, while the port and speed are stored as
                // strings.
                section.SetValue("UseTimeOut", 1500);
            }
            // Main runs the form's message loop and blocks, so it gets its own thread.
            var main = new Thread(() => typeof(TestForm).Assembly.EntryPoint.Invoke(null, null));
            main.Start();
            TestForm form = null;
            // This polls for up to 600 × 50 ms = 30 s for the form to become visible.
            for (int i = 0; i < 600 && form == null; i++, Thread.Sleep(50))
                form = Application.OpenForms.OfType<TestForm>().FirstOrDefault(f => f.Visible);
            Assert.NotNull(form);
            var kkm = Field<MelmeBex>(form, "KKM");
            Assert.Equal(fixture.Register.Port + "|38400|1500", kkm.PortName + "|" + kkm.PortSpeed + "|" + kkm.PortTimeout);

            // The values are deleted first, so any found below can only have been written when the
            // form closed.
            using (RegistryKey section = Registry.CurrentUser.OpenSubKey(TestUtilFixture.Section, true))
                foreach (string name in new[] { "UsePort", "UseSpeed", "UseTimeOut" })
                    section.DeleteValue(name);
            // The form belongs to Main's thread, so it is closed through Invoke.
            form.Invoke(new Action(form.Close));
            Assert.True(main.Join(10000));
            using (RegistryKey section = Registry.CurrentUser.OpenSubKey(TestUtilFixture.Section))
                Assert.Equal(fixture.Register.Port + "|38400|1500",
                    section.GetValue("UsePort") + "|" + section.GetValue("UseSpeed") + "|" + section.GetValue("UseTimeOut"));
        }
    }
}
