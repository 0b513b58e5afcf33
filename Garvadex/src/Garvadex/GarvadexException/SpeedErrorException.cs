/*
 * Signals an unsupported serial port speed, with error code 6; its default message names the
 * accepted speeds. The other constructors pass a custom message, an inner exception or
 * serialization data to GeneralizedGarvadexException.
 */
using System;

namespace Garvadex.GarvadexException
{
    [Serializable]
    public class SpeedErrorException:GeneralizedGarvadexException
    {
        public override int ErrorCode
        {
            get { return 6; }
        }

        /// <summary>
        /// Adds no behaviour; the text comes from the base.
        /// </summary>
        public override string Message
        {
            get { return base.Message; }
        }

        public SpeedErrorException()
            : base("Недопустимая скорость порта: допустимы 57600 и 38400")
        { }

        public SpeedErrorException(string message)
            : base(message)
        { }

        public SpeedErrorException(string message, Exception exception)
            : base(message, exception)
        { }

        protected SpeedErrorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
