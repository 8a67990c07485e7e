/*
 * Defines the add-on's exception types. Most derive from AldevelSearchProviderException, so one
 * catch of that type covers them. SecurityException is the base for the certificate, key, identity
 * and encryption-key errors. InvalidAssemblyPathException, FeatureNotSupportedException and the
 * reflection error have other bases and fall outside both roots. Several types fix part of the
 * message: some prepend a constant sentence or code token, others use only constant text plus an
 * inner exception. Within this namespace, SecurityException names the local class, not
 * System.Security.SecurityException.
 */
using System;
using Sitecore.Exceptions;

namespace Aldevel.Framework.Exceptions
{
  /// <summary>
  /// Base type for add-on errors treated as critical. Callers can catch
  /// AldevelSearchProviderException to handle all of them.
  /// </summary>
  public class CriticalException : AldevelSearchProviderException
  {
    public CriticalException()
    {
    }

    public CriticalException(string p_Message)
      : base(p_Message)
    {
    }

    public CriticalException(string p_Message, Exception p_InnerException)
      : base(p_Message, p_InnerException)
    {
    }
  }

  public class CouldNotCreateTypeWithoutDefaultConstructorException<TInterfaceType> : ReflectionException
  {
    /// <summary>
    /// The message uses the short Name of both types: p_Type MyHandler with TInterfaceType IHandler
    /// gives "Could not create an instance of 'MyHandler' as IHandler because it does not have a
    /// default constructor." A null p_Type throws NullReferenceException while the message is
    /// built.
    /// </summary>
    public CouldNotCreateTypeWithoutDefaultConstructorException(Type p_Type)
      : base(string.Format("Could not create an instance of '{0}' as {1} because it does not have a default constructor.", p_Type.Name, typeof(TInterfaceType).Name))
    {
    }
  }

  public class DatabaseNotFoundException : AldevelSearchProviderException
  {
    /// <summary>
    /// This is the only constructor, so this type cannot carry an inner exception.
    /// </summary>
    public DatabaseNotFoundException(string p_Message)
      : base(p_Message)
    {
    }
  }

  public class EncryptionKeysException : SecurityException
  {
    public EncryptionKeysException()
    {
    }

    public EncryptionKeysException(string p_Message)
      : base(p_Message)
    {
    }

    public EncryptionKeysException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }
  }

  public class DeprecatedOnPremisesException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "This version of Aldevel for Sitecore no longer supports Aldevel Enterprise Search 7.";

    /// <summary>
    /// The parameterless form uses the base sentence alone, with nothing appended.
    /// </summary>
    public DeprecatedOnPremisesException()
      : base(BASE_MESSAGE)
    {
    }

    /// <summary>
    /// Chains to the string constructor, which adds the base sentence and a trailing period. For
    /// type Foo.Bar the message ends "...Enterprise Search 7. The "Foo.Bar" type has been
    /// deprecated. Remove it from your configuration files." A null type throws while formatting.
    /// </summary>
    public DeprecatedOnPremisesException(Type p_DeprecatedType)
      : this(string.Format("The \"{0}\" type has been deprecated. Remove it from your configuration files",
                           p_DeprecatedType.FullName))
    {
    }

    public DeprecatedOnPremisesException(string p_Message)
      : base(BASE_MESSAGE + " " + p_Message + ".")
    {
    }
  }

  public class IndexNotFoundException : AldevelSearchProviderException
  {
    public IndexNotFoundException()
    {
    }

    public IndexNotFoundException(string p_Message)
      : base(p_Message)
    {
    }

    public IndexNotFoundException(string p_Message, Exception p_InnerException)
      : base(p_Message, p_InnerException)
    {
    }
  }

  public class SourceIdNotFoundException : AldevelSearchProviderException
  {
    private const string DEFAULT_MESSAGE = "The source ID could not be found.";

    /// <summary>
    /// Only this overload supplies the default text; the others pass the caller's message
    /// unchanged.
    /// </summary>
    public SourceIdNotFoundException()
      : base(DEFAULT_MESSAGE)
    {
    }

    public SourceIdNotFoundException(string p_Message)
      : base(p_Message)
    {
    }

    public SourceIdNotFoundException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }
  }

  /// <summary>
  /// Derives from NotImplementedException, not the add-on base type. Handlers catching
  /// AldevelSearchProviderException will not see it.
  /// </summary>
  public class FeatureNotSupportedException : NotImplementedException
  {
    private const string BASE_MESSAGE = "FEATURE_NOT_SUPPORTED_EXCEPTION";

    /// <summary>
    /// The caller's text follows a fixed token and " : ", so "facets" becomes
    /// "FEATURE_NOT_SUPPORTED_EXCEPTION : facets".
    /// </summary>
    public FeatureNotSupportedException(string p_Message)
      : base(BASE_MESSAGE + " : " + p_Message)
    {
    }
  }

  public class IdentityException : SecurityException
  {
    public IdentityException(string p_Message)
      : base(p_Message)
    {
    }

    public IdentityException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }

    public IdentityException()
    {
    }
  }

  public class CertificateException : SecurityException
  {
    public CertificateException(string p_Message)
      : base(p_Message)
    {
    }

    public CertificateException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }

    public CertificateException()
    {
    }
  }

  public class PrivateKeyException : SecurityException
  {
    public PrivateKeyException(string p_Message)
      : base(p_Message)
    {
    }

    public PrivateKeyException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }

    public PrivateKeyException()
    {
    }
  }

  /// <summary>
  /// Shared base for the certificate, key and identity errors. It sits outside the
  /// AldevelSearchProviderException hierarchy.
  /// </summary>
  public class SecurityException : Exception
  {
    public SecurityException(string p_Message)
      : base(p_Message)
    {
    }

    public SecurityException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }

    public SecurityException()
    {
    }
  }

  public class InvalidAssemblyPathException : Exception
  {
    /// <summary>
    /// Derives straight from Exception, outside both add-on roots, so only a catch of Exception or
    /// of this type handles it.
    /// </summary>
    public InvalidAssemblyPathException()
    {
    }

    public InvalidAssemblyPathException(string p_Message)
      : base(p_Message)
    {
    }

    public InvalidAssemblyPathException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }
  }

  public class ConversionException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "ALDEVEL_CONVERSION_EXCEPTION";

    /// <summary>
    /// Uses the same prefix-and-colon format as the field converter, field map and document type
    /// mapper errors: "bad value" becomes "ALDEVEL_CONVERSION_EXCEPTION : bad value".
    /// </summary>
    public ConversionException(string p_Message)
      : base(BASE_MESSAGE + " : " + p_Message)
    {
    }
  }

  public class CesUninitializedException : AldevelSearchProviderException
  {
    private const string MESSAGE = "Aldevel Enterprise Search hasn't been initialized or isn't located at the config location. Please do the first-time setup or adjust your configuration file.";

    /// <summary>
    /// The message is fixed and only the inner exception varies; there is no overload without one.
    /// </summary>
    public CesUninitializedException(Exception p_Exception)
      : base(MESSAGE, p_Exception)
    {
    }
  }

  public class FormsAuthenticationException : AldevelSearchProviderException
  {
    public FormsAuthenticationException(string p_Message)
      : base(p_Message)
    {
    }

    public FormsAuthenticationException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }
  }

  public class AldevelSearchProviderException : Exception
  {
    /// <summary>
    /// Provides the three standard constructors that the derived types chain to.
    /// </summary>
    public AldevelSearchProviderException(string p_Message)
      : base(p_Message)
    {
    }

    public AldevelSearchProviderException(string p_Message, Exception p_Exception)
      : base(p_Message, p_Exception)
    {
    }

    public AldevelSearchProviderException()
    {
    }
  }

  public class AldevelIndexConfigurationException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "There was an error in the Aldevel Index Configuration.";

    public AldevelIndexConfigurationException(string p_Message)
      : base(BASE_MESSAGE + ": " + p_Message)
    {
    }

    /// <summary>
    /// Unlike the one-argument form, this overload does not add the base sentence. So "x" stays "x"
    /// instead of becoming "There was an error in the Aldevel Index Configuration.: x".
    /// </summary>
    public AldevelIndexConfigurationException(string p_Message, Exception p_InnerException)
      : base(p_Message, p_InnerException)
    {
    }
  }

  public class DocumentTypeMapperException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "ALDEVEL_DOCUMENT_TYPE_MAPPER_EXCEPTION";

    public DocumentTypeMapperException(string p_Message)
      : base(BASE_MESSAGE + " : " + p_Message)
    {
    }
  }

  public class FieldConverterException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "ALDEVEL_FIELD_CONVERTER_EXCEPTION";

    /// <summary>
    /// Both overloads add the prefix, so the inner exception is the only difference between them.
    /// </summary>
    public FieldConverterException(string p_Message, Exception p_Exception)
      : base(BASE_MESSAGE + " : " + p_Message, p_Exception)
    {
    }

    public FieldConverterException(string p_Message)
      : base(BASE_MESSAGE + " : " + p_Message)
    {
    }
  }

  public class FieldMapException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "ALDEVEL_FIELD_MAP_EXCEPTION";

    public FieldMapException(string p_Message)
      : base(BASE_MESSAGE + " : " + p_Message)
    {
    }

    public FieldMapException(string p_Message, Exception p_Exception)
      : base(BASE_MESSAGE + " : " + p_Message, p_Exception)
    {
    }
  }

  public class InvalidDeviceException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "An invalid device was encountered while crawling item {0}. It means that there's no current default device in Sitecore.";

    /// <summary>
    /// string.Format puts the item id into the {0} slot, so "abc" gives "...while crawling item
    /// abc. It means...". The id is an argument, not the format string, so braces in it stay as
    /// text.
    /// </summary>
    public InvalidDeviceException(string p_ItemId, Exception p_Exception)
      : base(string.Format(BASE_MESSAGE, p_ItemId), p_Exception)
    {
    }
  }

  public class InvalidItemException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "An exception occurred when processing the item with the id : ";

    /// <summary>
    /// The id is appended straight after "id : ", with no separator or trailing period.
    /// </summary>
    public InvalidItemException(string p_ItemId, Exception p_Exception)
      : base(BASE_MESSAGE + p_ItemId, p_Exception)
    {
    }
  }

  public class SecurityProviderUnavailableException : AldevelSearchProviderException
  {
    /// <summary>
    /// As a public const, its value is copied at compile time into code in other assemblies that
    /// reads it, so changing it requires recompiling those assemblies.
    /// </summary>
    public const string SECURITY_PROVIDER_EXCEPTION_TYPE = "SecurityProviderOnErrorException";

    public SecurityProviderUnavailableException( Exception p_Exception )
      : base("The security provider is currently unavailable or badly configured. Please validate it in CES.", p_Exception)
    {
    }
  }

  public class CesUnavailableException : AldevelSearchProviderException
  {
    private const string MESSAGE = "Aldevel Enterprise Search seems to be unavailable. Please make sure that the service is installed and started.";

    /// <summary>
    /// This is the only constructor and it takes no inner exception, so no cause is attached.
    /// </summary>
    public CesUnavailableException()
      : base(MESSAGE)
    {
    }
  }
}
