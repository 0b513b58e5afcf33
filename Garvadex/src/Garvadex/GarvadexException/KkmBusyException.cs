/*
 * Signals that the register is busy with another command, reported with error code 2. The
 * parameterless constructor gives a default message; the others forward a message, an inner
 * exception or serialization data to GeneralizedGarvadexException unchanged.
 */
using System;

namespace Garvadex.GarvadexException
{
    /// <summary>
    /// Исключения GarvadexException - Пока выполняется команда другой пользователь подключился и начал управлять ККМ
    /// </summary>
    [Serializable]
    public class KkmBusyException : GeneralizedGarvadexException
    {
        public override int ErrorCode
        {
            get { return 2; }
        }

        public override string Message
        {
            get { return base.Message; }
        }

        public KkmBusyException()
            : base("ККМ занята выполнением другой команды")
        { }

        public KkmBusyException(string message)
            : base(message)
        { }

        public KkmBusyException(string message, Exception exception)
            : base(message, exception)
        { }


        /// <summary>
        /// Rebuilds an instance from serialized data during deserialization.
        /// </summary>
        protected KkmBusyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
