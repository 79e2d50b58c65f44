using System;

[assembly: A.AssemblyInfoAttribute("Exploration Talvevex")]
namespace A
{
    /// <summary>
    /// Marker attribute whose constructor ignores its string; it only tags the assembly.
    /// </summary>
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}
