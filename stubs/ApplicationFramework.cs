// Stand-in for the maker's application framework: the message and exception types that this module throws.
// A message is known by its key; the exception's Message is that key, so a caller can tell the errors apart.
using System;
using Qiagen.ApplicationFramework.Internationalization;

namespace Qiagen.ApplicationFramework.Internationalization
{
    public class QiagenMessage
    {
        public QiagenMessage(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}

namespace Qiagen.ApplicationFramework.Foundation.Exceptions
{
    public class QiagenException : Exception
    {
        public QiagenException(QiagenMessage message)
            : base(message.Key)
        {
        }

        public QiagenException(QiagenMessage message, Exception innerException)
            : base(message.Key, innerException)
        {
        }
    }
}
