/*
 * Holds a cashier's name and password, normalising each as it is assigned through its property.
 * The name is trimmed, upper-cased and cut to 13 characters, and the password is trimmed and cut
 * to 6.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Garvadex.AssistedClass
{
    public class Cashier
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Password;

        public string Name
        {
            get
            {
                return _Name;
            }
            // Example: a name that is 21 characters long after trimming keeps only its first 13
            // upper-cased characters. A null value throws from Trim.
            set
            {
                // Trims and upper-cases, then keeps at most 13 characters of the trimmed value.
                _Name = (value.Trim().Length < 13) ? value.Trim().ToUpper(CultureInfo.CurrentCulture) : value.Trim().ToUpper(CultureInfo.CurrentCulture).Substring(0, 13);
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = (value.Trim().Length > 6) ? value.Trim().Substring(0, 6) : value.Trim();
            }
        }

        /// <summary>
        /// Assigns the fields directly, so these defaults skip the trimming, upper-casing and
        /// length rules.
        /// </summary>
        public Cashier()
        {
            this._Name = "Кассир1";
            this._Password = "1";
        }

        public Cashier(string Name, string Password)
        {
            this.Name = Name;
            this.Password = Password;
        }
    }
}
