/*
 * Signals a checksum error found in the register's reply, with error code 4. Apart from its code
 * and default message, it behaves like the other subclasses and forwards a message, an inner
 * exception or serialization data to the base.
 */
using System;

namespace Garvadex.GarvadexException
{
    /// <summary>
    /// Исключения GarvadexException - Есть ошибка при проверки контрольной суммы
    /// ККМ
    /// </summary>
    [Serializable]
    public class ChecksumKkmException :GeneralizedGarvadexException
    {
        public override int ErrorCode
        {
            get { return 4; }
        }

        public override string Message
        {
            get { return base.Message; }
        }

        public ChecksumKkmException()
            : base("Ошибка контрольной суммы в ответе ККМ")
        { }

        public ChecksumKkmException(string message)
            : base(message)
        { }

        public ChecksumKkmException(string message, Exception exception)
            : base(message, exception)
        { }

        /// <summary>
        /// Required for deserializing an instance; passes the data to the base unchanged.
        /// </summary>
        protected ChecksumKkmException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
