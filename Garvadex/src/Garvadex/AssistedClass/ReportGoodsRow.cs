/*
 * Pairs a good's number with a sold quantity as one row of a goods report. Only the constructor
 * sets the values and both are exposed read-only, so a row cannot change after creation.
 */
using System.Diagnostics;

namespace Garvadex.AssistedClass
{
    public class ReportGoodsRow
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Quantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumberGood;

        /// <summary>
        /// Количество проданных товаров
        /// </summary>
        public double Quantity
        {
            get
            {
                return _Quantity;
            }
        }

        /// <summary>
        /// Номер товара
        /// </summary>
        public int NumberGood
        {
            get
            {
                return _NumberGood;
            }
        }

        public ReportGoodsRow(int NumberGood, double Quantity)
        {
            this._NumberGood = NumberGood;
            this._Quantity = Quantity;
        }
    }
}
