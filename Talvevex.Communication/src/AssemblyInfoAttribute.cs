/*
 * Declares an assembly-level attribute that takes one string and stores nothing.
 */
using System;

[assembly: Talvevex.Communication.AssemblyInfoAttribute("Exploration Talvevex")]
namespace Talvevex.Communication
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}
