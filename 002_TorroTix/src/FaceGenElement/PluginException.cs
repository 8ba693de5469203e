using System;

namespace FaceGenElement
{
    /// <summary>
    /// The error the plugin raises on geometry it cannot handle, such as an open loop.
    /// </summary>
    internal class PluginException : Exception
    {
        public PluginException(string message) : base(message)
        {
        }
    }
}
