/*
 * Records one sale receipt: when it was made, its number and a table of sold goods stored as rows
 * of integers. Only derived code can construct it, and the goods table is reachable only through a
 * private accessor.
 */
using System;
using System.Diagnostics;

namespace Garvadex.AssistedClass
{
    internal class Check
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _datetimeCheck;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _numberCheck;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int[][] _goodsTable;

        /// <summary>
        /// Время вводки товара
        /// </summary>
        public DateTime datetimeCheck
        {
            get
            {
                return _datetimeCheck;
            }
            private set
            {
                _datetimeCheck = value;
            }
        }

        /// <summary>
        /// Номер чека
        /// </summary>
        public int numberCheck
        {
            get
            {
                return _numberCheck;
            }
            private set
            {
                _numberCheck = value;
            }
        }

        /// <summary>
        /// Массив проданного товара
        /// </summary>
        private int[][] getGoodsTable()
        {
            return _goodsTable;
        }

        /// <summary>
        /// Copies the outer array into a new one of the same length, so replacing a row in the
        /// caller's array later does not reach this object. The inner row arrays are still shared.
        /// A null goodsTable throws.
        /// </summary>
        protected Check(DateTime datetime, int numberCheck, int[][] goodsTable)
        {
            this.datetimeCheck = datetime;
            this.numberCheck = numberCheck;
            this._goodsTable = new int[goodsTable.Length][];
            goodsTable.CopyTo(this._goodsTable, 0);
        }
    }
}
