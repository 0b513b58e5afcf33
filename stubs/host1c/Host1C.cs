// Stand-in for the part of the 1C:Enterprise host that loads the MELMEBEX add-in: the host itself
// is not rebuilt. Mono has no COM, so where the host would create AddIn.MELMEBEX by its ProgId this
// creates GARVADEXComponent itself, then calls Init with its connection, RegisterExtensionAs,
// FindMethod and CallAsFunc as the host does, and prints what comes back.
//   mono Host1C.exe [method]      (GetVersion by default)
using System;
using System.ComponentModel;
using MELMEBEX;
using MELMEBEX.AddInLib;

namespace Host1C
{
    class Connection : IAsyncEvent
    {
        public void ExternalEvent(string source, string message, string data)
        {
            Console.WriteLine("event " + message + " from " + source + ": " + data);
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string method = args.Length > 0 ? args[0] : "GetVersion";
            try
            {
                GARVADEXComponent addIn = new GARVADEXComponent();
                addIn.Init(new Connection());
                string name = "";
                addIn.RegisterExtensionAs(ref name);
                int number = -1;
                addIn.FindMethod(method, ref number);
                object result = null;
                Array parameters = new object[2];
                addIn.CallAsFunc(number, ref result, ref parameters);
                Console.WriteLine(name + "." + method + " (method " + number + ") returned: " + (result ?? "nothing"));
                return 0;
            }
            catch (LicenseException e)
            {
                Console.WriteLine("refused: " + e.Message);
                return 1;
            }
        }
    }
}
