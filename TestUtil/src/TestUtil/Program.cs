using System;
using System.Windows.Forms;

namespace TestUtil
{
    static class Program
    {
        /// <summary>
        /// Запуск: создаёт раздел реестра ККМ, если его нет, и открывает главное окно
        /// с настройками порта, сохранёнными при прошлом закрытии
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Microsoft.Win32.RegistryKey sectionRegistry = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                "SoftWareGARVADEX\\" + ResourceLookup.GetString(14042).Remove(0, 7));
            object port = sectionRegistry.GetValue("UsePort");
            if (port != null)
                Application.Run(new TestForm(port.ToString(), int.Parse(sectionRegistry.GetValue("UseSpeed").ToString()),
                    (int)sectionRegistry.GetValue("UseTimeOut")));
            else
                Application.Run(new TestForm());
        }
    }
}
