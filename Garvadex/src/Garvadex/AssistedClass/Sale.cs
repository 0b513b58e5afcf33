/*
 * Describes a discount or surcharge by name and amount, both fixed at construction through private
 * setters. The amount is stored as given, with no sign, range or rounding applied. The name is
 * neither trimmed nor upper-cased, unlike the names in Cashier, Department, Good and Tax.
 */
using System.Diagnostics;

namespace Garvadex.AssistedClass
{
    public class Sale
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Sale;

        /// <summary>
        /// Название скидки/надбавки
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            private set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Сумма
        /// </summary>
        public double SaleValue
        {
            get
            {
                return _Sale;
            }
            private set
            {
                _Sale = value;
            }
        }

        public Sale(string Name, double Sale)
        {
            this.Name = Name;
            this.SaleValue = Sale;
        }
    }
}
