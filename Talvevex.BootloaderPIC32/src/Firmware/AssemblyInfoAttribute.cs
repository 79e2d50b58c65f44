/*
 * Declares an attribute usable on any target; its constructor ignores the string argument.
 */
using System;

namespace Firmware
{
    [AttributeUsage(AttributeTargets.All)]
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
