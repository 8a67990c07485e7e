using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    /// Wraps a reflection Assembly behind IAssembly so callers can substitute it in tests.
    /// </summary>
    public class AssemblyWrapper : IAssembly
    {
        private readonly Assembly m_Assembly;

        public AssemblyWrapper(Assembly p_Assembly)
        {
            Precondition.NotNull(p_Assembly, () => () => p_Assembly);
            m_Assembly = p_Assembly;
        }

        /// <summary>
        /// Gets a Path or URL to the location of the file that caused the <see cref="T:System.Reflection.Assembly" /> to be created.
        /// </summary>
        /// <returns>A URI with the file name and extension.</returns>
        public string CodeBase
        {
            get
            {
                return m_Assembly.CodeBase;
            }
        }

        /// <summary>
        /// Gets an <see cref="T:System.Reflection.AssemblyName" /> for this assembly.
        /// </summary>
        /// <returns>An <see cref="T:System.Reflection.AssemblyName" /> object that contains complete information about the assembly, including its name and version number.</returns>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have permission to get the location of the assembly.</exception>
        public AssemblyName GetName()
        {
            return m_Assembly.GetName();
        }

        /// <summary>
        /// Loads a new assembly from the path and does not use the wrapped assembly. The path is
        /// handed straight to Assembly.LoadFile.
        /// </summary>
        public IAssembly LoadFile(string p_Path)
        {
            Precondition.NotEmpty(p_Path, () => () => p_Path);
            return new AssemblyWrapper(Assembly.LoadFile(p_Path));
        }

        public IEnumerable<Attribute> GetCustomAttributes(Type p_AttributeType)
        {
            Precondition.NotNull(p_AttributeType, () => () => p_AttributeType);

            return  m_Assembly.GetCustomAttributes(p_AttributeType);
        }

        public IEnumerable<IType> GetTypes()
        {
            // Each type is wrapped lazily as the sequence is enumerated, so every enumeration
            // creates new TypeWrapper objects.
            return m_Assembly.GetTypes().Select(p_Type => new TypeWrapper(p_Type));
        }
    }
}
