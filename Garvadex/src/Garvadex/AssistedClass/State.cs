/*
 * Holds a snapshot of register status: a shift state code, a check state code, the factory number
 * and the register's clock. Every value is set once through the constructor and is read-only
 * afterwards. ToString formats them as text.
 */
using System;
using System.Diagnostics;

namespace Garvadex.AssistedClass
{
    public class State
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _StateShift;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _StateCheck;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _FactoryNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _DateTimeKkm;

        /// <summary>
        /// Raw status code kept as a byte; nothing here interprets its values.
        /// </summary>
        public byte StateShift
        {
            get
            {
                return _StateShift;
            }
            private set
            {
                _StateShift = value;
            }
        }

        public byte StateCheck
        {
            get
            {
                return _StateCheck;
            }
            private set
            {
                _StateCheck = value;
            }
        }

        public string FactoryNumber
        {
            get
            {
                return _FactoryNumber;
            }
            private set
            {
                _FactoryNumber = value;
            }
        }

        public DateTime DateTimeKkm
        {
            get
            {
                return _DateTimeKkm;
            }
            private set
            {
                _DateTimeKkm = value;
            }
        }

        public State(byte StateShift, byte StateCheck, string FactoryNumber, DateTime DateTimeKkm)
        {
            this.StateShift = StateShift;
            this.StateCheck = StateCheck;
            this.FactoryNumber = FactoryNumber;
            this.DateTimeKkm = DateTimeKkm;
        }

        /// <summary>
        /// Produces one "name = value" line per field, each ended by CRLF, including the last. The
        /// byte codes and the DateTime are converted by concatenation, so the date and time follow
        /// the current culture's format.
        /// </summary>
        public override string ToString()
        {
            return "StateShift = " + StateShift + "\r\nStateCheck = " + StateCheck + "\r\nFactoryNumber = " + FactoryNumber + "\r\nDateTimeKkm = " + DateTimeKkm + "\r\n";
        }
    }
}
