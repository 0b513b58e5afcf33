/*
 * Describes a cash-register department: its upper-cased name, the index of a tax from the
 * register's list, how many digits are typed to select it, and a key flag. Every setter is
 * private, so all values are fixed through the constructor.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Garvadex.AssistedClass
{
    public class Department
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _indexTax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _Capacity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disableKey;

        /// <summary>
        /// Разрешить продажу товаров отдела по нажатию номера
        /// </summary>
        public bool DisableKey
        {
            get
            {
                return _disableKey;
            }
            private set
            {
                _disableKey = value;
            }
        }

        /// <summary>
        /// Название отдела
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            // Upper-cases with the current culture, so the stored name can differ between machines
            // with different culture settings. A null name throws.
            private set
            {
                _Name = value.ToUpper(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Номер налога из списка предусмотренных в ККМ
        /// </summary>
        public byte IndexTax
        {
            get
            {
                return _indexTax;
            }
            private set
            {
                _indexTax = value;
            }
        }

        /// <summary>
        /// Разрядность ввода номера отдела при продаже (1-3)
        /// </summary>
        public byte Capacity
        {
            get
            {
                return _Capacity;
            }
            // Stored as given; the 1–3 range in the summary is not checked here.
            private set
            {
                _Capacity = value;
            }
        }

        /// <summary>
        /// Assigns through the private setters, so only Name is transformed and the other values
        /// are kept exactly as passed.
        /// </summary>
        public Department(string Name, byte indexTax, byte Capacity, bool DisableKey)
        {
            this.Name = Name;
            this.IndexTax = indexTax;
            this.Capacity = Capacity;
            this.DisableKey = DisableKey;
        }
    }
}
