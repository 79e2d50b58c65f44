/*
 * Defines an attribute taking one string, which its constructor ignores.
 */
using System;
namespace Talvevex.CFSoftware
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
