/*
 * Signals a command the register did not recognise, carrying error code 5. Like its siblings, it
 * gives a default message when constructed without arguments and forwards a message, an inner
 * exception or serialization data to GeneralizedGarvadexException.
 */
using System;

namespace Garvadex.GarvadexException
{
    [Serializable]
    public class WrongCommandException:GeneralizedGarvadexException
    {
        public override int ErrorCode
        {
            get { return 5; }
        }

        public override string Message
        {
            get { return base.Message; }
        }

        public WrongCommandException()
            : base("Команда не распознана ККМ")
        { }

        public WrongCommandException(string message)
            : base(message)
        { }

        public WrongCommandException(string message, Exception exception)
            : base(message, exception)
        { }

        protected WrongCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
