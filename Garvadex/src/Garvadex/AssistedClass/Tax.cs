/*
 * Describes one register tax: a name limited to 15 upper-case characters and a rate checked to lie
 * between 0 and 99.99.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Garvadex.AssistedClass
{
    public class Tax
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Rate;

        /// <summary>
        /// Название налога
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            // Example: a name that is 18 characters long after trimming keeps its first 15
            // characters, which are then upper-cased. A null value throws.
            set
            {
                // Trims, then keeps at most 15 characters of the trimmed value.
                _Name = (value.Trim().Length <= 15) ? value.Trim().ToUpper(CultureInfo.CurrentCulture) : value.Trim().Substring(0, 15).ToUpper(CultureInfo.CurrentCulture); ;
            }
        }

        /// <summary>
        /// Величина ставки налога
        /// </summary>
        public double Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                // Both bounds are inclusive, so 0 and 99.99 are accepted. Values such as 100 or -1
                // throw OverflowException and leave the previous rate in place.
                if (value > 99.99 || value < 0) throw new OverflowException();
                _Rate = value;
            }
        }

        /// <summary>
        /// Leaves Rate at 0 and stores the name directly, bypassing the setter's rules.
        /// </summary>
        public Tax()
        {
            this._Name = "Налог";
        }

        public Tax(string Name, double Rate)
        {
            this.Name = Name;
            this.Rate = Rate;
        }
    }
}
