#region Imports

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.Exceptions;
using Sitecore.Reflection;
using Sitecore.Xml;

#endregion Imports

namespace Aldevel.Framework.Utils
{
  public class AldevelReflectionFactory : IAldevelReflectionFactory
  {
    private const string CREATE_INSTANCE_GENERIC_METHOD_NAME = "CreateInstanceGeneric";

    #region Data members

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Data members

    #region Implementation of IAldevelReflectionFactory

    /// <summary>
    /// Checks assignability only. It does not check whether a usable constructor exists.
    /// </summary>
    public bool CanCreateInstanceGeneric<TType>(Type p_Type)
    {
      Precondition.NotNull(p_Type, () => p_Type);

      return typeof (TType).IsAssignableFrom(p_Type);
    }

    /// <summary>
    /// Create an instance of Type p_Type.
    /// </summary>
    /// <typeparam name="TType">Type of the instance.</typeparam>
    /// <param name="p_Type">The type.</param>
    /// <returns>The instance of type p_Type.</returns>
    public TType CreateInstanceGeneric<TType>(Type p_Type)
    {
      Precondition.NotNull(p_Type, () => p_Type);

      return CreateInstanceGeneric<TType>(p_Type, null);
    }

    /// <summary>
    /// Creates an instance of Type p_Type
    /// </summary>
    /// <typeparam name="TType">Type of the instance.</typeparam>
    /// <param name="p_Type">The type.</param>
    /// <param name="p_Params">The params.</param>
    /// <returns>The instance of type p_Type</returns>
    public TType CreateInstanceGeneric<TType>(Type p_Type, object[] p_Params)
    {
      s_Logger.TraceEntering(CREATE_INSTANCE_GENERIC_METHOD_NAME);

      TType instance = default(TType);

      s_Logger.Debug("Create instance from param");

      // A null type gives default(TType) rather than an error, so a type name that could not be
      // resolved ends up as null for reference types.
      if (p_Type != null)
      {
        try
        {
          instance = (TType) Activator.CreateInstance(p_Type, p_Params);
        }
        catch (Exception ex)
        {
          // A missing constructor is reported with its own exception only when no arguments were
          // given. With arguments it falls through to the general ReflectionException like any
          // other failure.
          if (ex is MissingMethodException)
          {
            if (p_Params == null || p_Params.Length == 0)
            {
              throw new CouldNotCreateTypeWithoutDefaultConstructorException<TType>(p_Type);
            }
          }

          var message = string.Format("CreateInstanceGeneric<TType> (Type p_Type, object[] p_Params): {0} failed.",
                                       p_Type.FullName);
          s_Logger.Error(message, ex);
          throw new ReflectionException(message, ex);
        }
      }

      s_Logger.TraceExiting(CREATE_INSTANCE_GENERIC_METHOD_NAME);

      return instance;
    }

    /// <summary>
    /// Create an instance from an assemblyQualifiedName
    /// </summary>
    /// <typeparam name="TType">Type of the instance.</typeparam>
    /// <param name="p_ObjectTypeName">Full name of the type (Namespace.ClassName, AssemblyName).</param>
    /// <returns>A new instance of p_ObjectTypeName</returns>
    public TType CreateInstanceGeneric<TType>(string p_ObjectTypeName)
    {
      return CreateInstanceGeneric<TType>(p_ObjectTypeName, null);
    }

    /// <summary>
    /// Creates an instance from an assemblyQualifiedName
    /// </summary>
    /// <typeparam name="TType">Type of the instance.</typeparam>
    /// <param name="p_ObjectTypeName">Full name of the type (Namespace.ClassName, AssemblyName)</param>
    /// <param name="p_Params">Params to pass to the construcor.</param>
    /// <returns>A new instance of p_ObjectTypeName</returns>
    public TType CreateInstanceGeneric<TType>(string p_ObjectTypeName, object[] p_Params)
    {
      s_Logger.TraceEntering(CREATE_INSTANCE_GENERIC_METHOD_NAME);

      s_Logger.Debug("Create instance from param");

      Type type = GetTypeInfo(p_ObjectTypeName);

      TType instance = CreateInstanceGeneric<TType>(type, p_Params);

      s_Logger.TraceExiting(CREATE_INSTANCE_GENERIC_METHOD_NAME);

      return instance;
    }

    /// <summary>
    /// Creates an instance of T where T is defined by the caller.
    /// </summary>
    /// <typeparam name="TType">Type of the instance.</typeparam>
    /// <returns>An instanciation of type TType.</returns>
    public TType CreateInstanceGeneric<TType>()
    {
      s_Logger.TraceEntering(CREATE_INSTANCE_GENERIC_METHOD_NAME);

      TType instance;

      try
      {
        s_Logger.Debug("Create instance from generic template");

        // A type with no parameterless constructor, or an abstract type, fails here and is wrapped
        // in a ReflectionException.
        instance = (TType) Activator.CreateInstance(typeof (TType));
      }
      catch (Exception ex)
      {
        var message = string.Format("CreateInstanceGeneric<TType> : {0} failed.", typeof (TType).FullName);
        s_Logger.Error(message, ex);
        throw new ReflectionException(message, ex);
      }

      s_Logger.TraceExiting(CREATE_INSTANCE_GENERIC_METHOD_NAME);

      return instance;
    }

    /// <summary>
    /// Creates an instance of the Type of p_Type.
    /// </summary>
    /// <param name="p_Type">The type.</param>
    /// <returns>The instance of type p_Type </returns>
    public object CreateInstance(Type p_Type)
    {
      return CreateInstance(p_Type, null);
    }

    /// <summary>
    /// Creates an instance of the Type of p_Type.
    /// </summary>
    /// <param name="p_Type">The type.</param>
    /// <param name="p_Params">The params.</param>
    /// <returns>The instance of type p_Type</returns>
    public object CreateInstance(Type p_Type, object[] p_Params)
    {
      s_Logger.TraceEntering("CreateInstance");

      object instance = null;

      if (p_Type != null)
      {
        s_Logger.Debug("Create instance from generic method");

        try
        {
          var paramTypes = new Type[2];
          paramTypes[0] = typeof(Type);
          paramTypes[1] = typeof(object[]);

          // Looks up the public (Type, object[]) overload by name and parameter types. Renaming or
          // changing the signature of that overload makes this lookup return null, and the Invoke
          // then fails inside the try.
          MethodInfo createInstanceMethod = GetType().GetMethod(CREATE_INSTANCE_GENERIC_METHOD_NAME, paramTypes);
          // The generic argument is p_Type itself, so the cast in the generic overload always
          // targets the type being built.
          createInstanceMethod = createInstanceMethod.MakeGenericMethod(p_Type);
          // Any failure in the invoked method arrives wrapped in a TargetInvocationException,
          // which is then wrapped again in a ReflectionException.
          instance = createInstanceMethod.Invoke(this, new object[] {p_Type, p_Params});
        }
        catch (Exception ex)
        {
          var message = string.Format("createInstanceMethod.Invoke : {0} failed.", p_Type.FullName);
          s_Logger.Error(message, ex);
          throw new ReflectionException(message, ex);
        }
      }

      s_Logger.TraceExiting("CreateInstance");

      return instance;
    }

    /// <summary>
    /// Creates an instance based on a string formatted this way
    /// SitecoreSearch.Core.Implementation.Configuration.SearchConfigurationCollection, SitecoreSearch.implementation
    /// </summary>
    /// <param name="p_TypeName">The full name (SitecoreSearch.Core.Implementation.Configuration.SearchConfigurationCollection, SitecoreSearch.implementation)</param>
    /// <returns> The instance of a class identified by it's full name.</returns>
    public object CreateInstance(string p_TypeName)
    {
      return CreateInstance(p_TypeName, null);
    }

    /// <summary>
    /// Creates an instance based on a string formatted this way
    /// SitecoreSearch.Core.Implementation.Configuration.SearchConfigurationCollection, SitecoreSearch.implementation
    /// </summary>
    /// <param name="p_TypeName">The full name (SitecoreSearch.Core.Implementation.Configuration.SearchConfigurationCollection, SitecoreSearch.implementation)</param>
    /// <param name="p_Params">The params.</param>
    /// <returns>The instance of a class identified by it's full name.</returns>
    public object CreateInstance(string p_TypeName, params object[] p_Params)
    {
      s_Logger.TraceEntering("CreateInstance");

      Type type = GetTypeInfo(p_TypeName);

      object instance = CreateInstance(type, p_Params);
      
      s_Logger.TraceExiting("CreateInstance");

      return instance;
    }

    /// <summary>
    /// Gets the type of the info.
    /// </summary>
    /// <param name="p_TypeName">Name of the type.</param>
    /// <returns>The type of the info.</returns>
    public Type GetTypeInfo(string p_TypeName)
    {
      s_Logger.TraceEntering("GetTypeInfo");

      Type type = null;

      try
      {
        s_Logger.Debug("Get type");

        string assemblyName;
        // A name with an assembly part, such as "Ns.Class, Asm", is resolved only when that
        // assembly exists. Otherwise the type stays null with no error logged. A name without a
        // comma is always passed to the resolver.
        if (!TryExtractAssemblyName(p_TypeName, out assemblyName) || TypeUtilities.AssemblyExists(assemblyName))
        {
          type = ReflectionUtil.GetTypeInfo(p_TypeName);
        }
      }
      catch (Exception ex)
      {
        var message = string.Format("GetTypeInfo : {0} failed.", p_TypeName);
        s_Logger.Error(message, ex);
        // Failures are logged and turned into null, so callers find out only through the null
        // instance that the creation overloads return.
        return null;
      }

      s_Logger.TraceExiting("GetTypeInfo");

      return type;
    }

    /// <summary>
    /// Creates the list of instance from XML node list.
    /// </summary>
    /// <param name="p_TypeConverterParams">The p_ type converter params.</param>
    /// <param name="p_TargetNodeName">Name of the p_ target node.</param>
    /// <param name="p_TargetAttributeName">Name of the p_ target attribute.</param>
    /// <returns>A list of instance from XML node list</returns>
    public object[] CreateListOfInstanceFromXmlNodeList(XmlNodeList p_TypeConverterParams, string p_TargetNodeName,
                                                         string p_TargetAttributeName)
    {
      s_Logger.TraceEntering("CreateListOfInstanceFromXmlNodeList");

      var converterArgs = new List<object>();

      foreach (XmlNode node in p_TypeConverterParams)
      {
        if (node.Name == p_TargetNodeName)
        {
          s_Logger.Debug("Add TypeConverter arg to the arg list");

          object converterInstance = CreateInstanceFromXmlNode(node, p_TargetAttributeName);

          // Nodes whose type cannot be resolved are dropped without a trace, so the array can be
          // shorter than the number of matching nodes.
          if (converterInstance != null)
          {
            converterArgs.Add(converterInstance);
          }
        }
      }

      s_Logger.TraceExiting("CreateListOfInstanceFromXmlNodeList");

      return converterArgs.ToArray();
    }

    /// <summary>
    /// Creates the instance from XML node.
    /// </summary>
    /// <param name="p_Node">The XML node.</param>
    /// <param name="p_AttributeName">Name of the XML attribute that contains the type name.</param>
    /// <returns></returns>
    private object CreateInstanceFromXmlNode(XmlNode p_Node, string p_AttributeName)
    {
      s_Logger.TraceEntering("CreateInstanceFromXmlNode");

      string typeName = XmlUtil.GetAttribute(p_AttributeName, p_Node);

      object instance = CreateInstance(typeName);

      s_Logger.TraceExiting("CreateInstanceFromXmlNode");

      return instance;
    }

    public MethodInfo GetNonPublicMethod(Type p_Type, string p_MethodName, Type[] p_ParametersType)
    {
      return p_Type.GetMethod(p_MethodName, BindingFlags.NonPublic | BindingFlags.Instance, null, p_ParametersType, null);
    }
    
    #endregion Implementation of IAldevelReflectionFactory

    #region Support methods

    private bool TryExtractAssemblyName(string p_TypeName, out string p_AssemblyName)
    {
      p_AssemblyName = "";
      // Everything after the first comma is taken as the assembly name. For "A.B, Asm,
      // Version=1.0" that gives "Asm, Version=1.0".
      int index = p_TypeName.IndexOf(',');
      if (index >= 0)
      {
        p_AssemblyName = p_TypeName.Substring(index + 1).Trim();
        return true;
      }
      return false;
    }

    #endregion Support methods
  }
}
