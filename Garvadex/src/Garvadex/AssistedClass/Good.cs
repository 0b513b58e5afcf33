/*
 * Represents one catalogue item: its number, barcode, department number, price and a name
 * normalised to a fixed 21-character width. The seven-argument constructor also records a quantity
 * and extra text. With the five-argument constructor these stay at zero and null, because their
 * setters are private. ToString builds a multi-line text of the catalogue fields and leaves out
 * quantity and extra text.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Garvadex.AssistedClass
{
    public class Good
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumberGood;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Barcode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Departament;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Price;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Quantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ExtraText;

        /// <summary>
        /// Номер товара
        /// </summary>
        public int NumberGood
        {
            get
            {
                return _NumberGood;
            }
            set
            {
                _NumberGood = value;
            }
        }

        public string Barcode
        {
            get
            {
                return _Barcode;
            }
            set
            {
                _Barcode = value;
            }
        }

        public int Department
        {
            get
            {
                return _Departament;
            }
            set
            {
                _Departament = value;
            }
        }

        public double Price
        {
            get
            {
                return _Price;
            }
            set
            {
                _Price = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            // Upper-cases, pads with spaces to 21 characters, then takes exactly 21. For example,
            // "milk" becomes "MILK" plus 17 spaces, and a 30-character name loses its last 9. A
            // null value throws.
            set
            {
                _Name = value.ToUpper(CultureInfo.CurrentCulture).PadRight(21).Substring(0, 21);
            }
        }

        /// <summary>
        /// Settable only inside the class, so it keeps the value from the seven-argument
        /// constructor or stays at 0.
        /// </summary>
        public double Quantity
        {
            get
            {
                return _Quantity;
            }
            private set
            {
                _Quantity = value;
            }
        }

        public string ExtraText
        {
            get
            {
                return _ExtraText;
            }
            private set
            {
                _ExtraText = value;
            }
        }

        /// <summary>
        /// Leaves Quantity at 0 and ExtraText null. The Name setter repeats this upper-casing, so
        /// the result is the same as passing the name unchanged.
        /// </summary>
        public Good(int NumberGood, string Barcode, int Department, double Price, string Name)
        {
            this.NumberGood = NumberGood;
            this.Barcode = Barcode;
            this.Department = Department;
            this.Price = Price;
            this.Name = Name.ToUpper(CultureInfo.CurrentCulture);
        }

        public Good(int NumberGood, string Barcode, int Department, double Price, string Name, double Quantity, string ExtraText)
        {
            this.NumberGood = NumberGood;
            this.Barcode = Barcode;
            this.Department = Department;
            this.Price = Price;
            this.Name = Name.ToUpper(CultureInfo.CurrentCulture);
            this.Quantity = Quantity;
            this.ExtraText = ExtraText;
        }

        /// <summary>
        /// Joins the fields with CRLF line breaks. Price is converted by plain concatenation, which
        /// formats it with the current culture, as the explicit conversions of the integers do.
        /// </summary>
        public override string ToString()
        {
            return "NumberGood = " + NumberGood.ToString(CultureInfo.CurrentCulture) + "\r\nBarcode = " + Barcode
                +
                "\r\n" + "Departament = " + Department.ToString(CultureInfo.CurrentCulture)
                +
                "\r\n" + "Price = " + Price + "\r\n" + "Name = " + Name;
        }
    }
}
