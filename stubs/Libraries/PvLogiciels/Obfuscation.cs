// Replaces PvLogiciels.dotNetProtector.Runtime (the dotNetProtector obfuscator's runtime): its Obfuscation attribute, a marker that does nothing here.
using System;

namespace PvLogiciels.dotNetProtector.Runtime
{
    /// <summary>Tells the protector which feature to apply to the marked code; it does nothing here.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public sealed partial class ObfuscationAttribute : Attribute
    {
        public string Feature { get; set; }
    }
}
