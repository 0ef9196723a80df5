// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mafi
{
    /// <summary>Marks a class that the game constructs once, at load, through its resolver.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class GlobalDependencyAttribute : Attribute
    {
        public readonly RegistrationMode RegistrationMode;
        public readonly bool OnlyInDebug;
        public readonly bool OnlyInDevOnly;

        public GlobalDependencyAttribute(RegistrationMode registrationMode, bool onlyInDebug = false, bool onlyInDevOnly = false)
        {
            RegistrationMode = registrationMode;
            OnlyInDebug = onlyInDebug;
            OnlyInDevOnly = onlyInDevOnly;
        }
    }
}
