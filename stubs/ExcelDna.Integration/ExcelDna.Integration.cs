// Stand-in for Excel-DNA, which no package registry here serves and whose host, Excel, can't be had.
// It holds only the members that BigIntExcel uses. As there is no COM here, ComServer keeps the
// registered automation classes in a table in memory, and CreateInstance is the host's look-up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ExcelDna.Integration
{
    /// <summary>
    /// Marks a public static method as a worksheet function.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Description { get; set; }
        public string Category { get; set; }
        // True for a method that is not registered as a worksheet function of its own.
        public bool ExplicitRegistration { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class ExcelArgumentAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool AllowReference { get; set; }
    }

    /// <summary>
    /// What an object argument holds when the caller left it out.
    /// </summary>
    public class ExcelMissing { }

    /// <summary>
    /// The add-in's load and unload hooks, called by the host.
    /// </summary>
    public interface IExcelAddIn
    {
        void AutoOpen();
        void AutoClose();
    }
}

namespace ExcelDna.ComInterop
{
    public static class ComServer
    {
        private static readonly Dictionary<string, Type> registered = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registers the calling add-in's public ComVisible classes under their full names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DllRegisterServer()
        {
            foreach (Type type in ComClasses(Assembly.GetCallingAssembly()))
                registered[type.FullName] = type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DllUnregisterServer()
        {
            foreach (Type type in ComClasses(Assembly.GetCallingAssembly()))
                registered.Remove(type.FullName);
        }

        /// <summary>
        /// Creates the class registered under progId; throws when none is.
        /// </summary>
        public static object CreateInstance(string progId)
        {
            if (!registered.TryGetValue(progId, out Type type))
                throw new COMException("Class not registered: " + progId);

            return Activator.CreateInstance(type);
        }

        private static IEnumerable<Type> ComClasses(Assembly assembly)
        {
            return assembly.GetExportedTypes().Where(t => t.IsClass && t.GetCustomAttribute<ComVisibleAttribute>()?.Value == true);
        }
    }
}
