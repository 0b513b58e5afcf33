using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using Garvadex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the register stand-in through stubs/register/kkm.sh with a state file that the test
    /// makes, and stops it by closing its standard input.
    /// </summary>
    public sealed class RegisterStandIn : IDisposable
    {
        public const string State = @"serial 00012345
row 1 КАССИР1                 100000000000000
row 48 705071312162
goods 1 4601234567893 1 45 МОЛОКО
goods 2 4607001234562 2 89 ХЛЕБ
report 3 2
report 26 1.25
cash 0 125.5
cash 99 1000
counter 0 17
counter 9 300
";
        readonly Process process;
        public readonly string Port;

        public RegisterStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "KkmSuite.slnx")))
                root = Path.GetDirectoryName(root);
            string state = Path.GetTempFileName();
            File.WriteAllText(state, State, new UTF8Encoding(false));
            process = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(root, "stubs/register/kkm.sh") + "\" --state \"" + state + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            });
            Port = process.StandardOutput.ReadLine().Substring("port: ".Length);
            Assert.Equal("ready", process.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Makes the register send one of its own frames, lets the driver take it, and returns the
        /// driver's answer as the stand-in printed it. Mono never raises SerialPort.DataReceived on
        /// Linux, so once the frame is on the line this raises it the way the serial port does.
        /// </summary>
        public string OwnFrame(string line, MelmeBex kkm)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            SerialPort port = (SerialPort)typeof(MelmeBex).GetField("_port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kkm);
            for (int i = 0; i < 100 && port.BytesToRead == 0; i++)
                Thread.Sleep(20);
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance,
                null, new object[] { SerialData.Chars }, null);
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(SerialDataReceivedEventArgs) }, null).Invoke(port, new[] { args });
            return process.StandardOutput.ReadLine();
        }

        /// <summary>Makes the register answer the driver's next command with 0x15 alone.</summary>
        public void RefuseNextCommand()
        {
            process.StandardInput.WriteLine("refuse");
            process.StandardInput.Flush();
            Assert.Equal("refusing the next command", process.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            process.StandardInput.Close();
            process.WaitForExit(5000);
        }
    }
}
