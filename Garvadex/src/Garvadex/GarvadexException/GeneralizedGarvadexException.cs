/*
 * Base of the Garvadex exception family. Each subclass overrides ErrorCode with its own fixed
 * value, while this class reports 13. It has no parameterless constructor, so every instance needs
 * a message.
 */
using System;

namespace Garvadex.GarvadexException
{
    [Serializable]
    public class GeneralizedGarvadexException:Exception
    {
        public virtual int ErrorCode
        {
            get { return 13; }
        }

        public override string Message
        {
            get
            {
                return base.Message;
            }
        }

        public GeneralizedGarvadexException(string message)
            : base(message)
        { }

        public GeneralizedGarvadexException(string message, Exception exception)
            : base(message, exception)
        { }

        protected GeneralizedGarvadexException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
