/*
 * Signals that a register reply did not arrive in time, with error code 1, the lowest in the
 * family. The parameterless constructor supplies a default message. The others forward a message,
 * an inner exception or serialization data to GeneralizedGarvadexException.
 */
using System;

namespace Garvadex.GarvadexException
{
    /// <summary>
    /// Исключения GarvadexException - Истекло время ожидания при отправке команды
    /// </summary>
    [Serializable]
    public class TimeoutSendCommandException : GeneralizedGarvadexException
    {
        public override int ErrorCode
        {
            get { return 1; }
        }

        public override string Message
        {
            get { return base.Message; }
        }

        public TimeoutSendCommandException()
            : base("Истекло время ожидания ответа ККМ")
        { }

        public TimeoutSendCommandException(string message)
            : base(message)
        { }

        public TimeoutSendCommandException(string message, Exception exception)
            : base(message, exception)
        { }

        /// <summary>
        /// Used when a serialized instance is rebuilt.
        /// </summary>
        protected TimeoutSendCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

    }
}
