/*
 * Creates instances by reflection from a Type, a type name or a generic argument, with or without
 * constructor arguments, and resolves types by name. It also builds object arrays from XML node
 * lists and finds non-public methods by name and parameter types.
 */
using System.Reflection;
using System.Xml;

namespace Aldevel.Framework.Utils
{
  public interface IAldevelReflectionFactory
  {
    /// <summary>
    /// Lets callers test a type before passing it to CreateInstanceGeneric.
    /// </summary>
    bool CanCreateInstanceGeneric<TType>(System.Type p_Type);

    TType CreateInstanceGeneric<TType>(System.Type p_Type);

    TType CreateInstanceGeneric<TType>(System.Type p_Type, object[] p_Params);

    TType CreateInstanceGeneric<TType>(string p_ObjectTypeName, object[] p_Params);

    TType CreateInstanceGeneric<TType>(string p_ObjectTypeName);

    TType CreateInstanceGeneric<TType>();

    object CreateInstance(System.Type p_Type);

    object CreateInstance(System.Type p_Type, object[] p_Params);

    object CreateInstance(string p_TypeName);

    object CreateInstance(string p_TypeName, params object[] p_Params);

    System.Type GetTypeInfo(string p_TypeName);


    object[] CreateListOfInstanceFromXmlNodeList(XmlNodeList p_TypeConverterParams,
                                                        string p_TargetNodeName,
                                                        string p_TargetAttributeName);

    MethodInfo GetNonPublicMethod(System.Type p_Type, string p_MethodName, System.Type[] p_ParametersType);
  }
}
