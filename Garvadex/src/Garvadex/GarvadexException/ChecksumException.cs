/*
 * Signals a failed checksum check and carries error code 3 within the family based on
 * GeneralizedGarvadexException. The parameterless constructor supplies a default message. The
 * other constructors pass a custom message, an inner exception or serialization data straight to
 * the base.
 */
using System;

namespace Garvadex.GarvadexException
{
    /// <summary>
    /// Исключения GarvadexException - Есть ошибка при проверки контрольной суммы
    /// ответа сервера
    /// </summary>
    [Serializable]
    public class ChecksumException :GeneralizedGarvadexException
    {
        public override int ErrorCode
        {
            get { return 3; }
        }

        public override string Message
        {
            get { return base.Message; }
        }

        public ChecksumException()
            : base("Ошибка контрольной суммы: ККМ не приняла команду")
        { }

        public ChecksumException(string message)
            : base(message)
        { }

        public ChecksumException(string message, Exception exception)
            : base(message, exception)
        { }

        /// <summary>
        /// Used when a serialized instance is rebuilt.
        /// </summary>
        protected ChecksumException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
