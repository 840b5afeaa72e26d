// Stand-in for the Unity container's Interception extension: the tag that marks the calls to log.
// Nothing here intercepts or logs a call.
using System;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class TagAttribute : Attribute
    {
        public TagAttribute(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; private set; }
    }
}
