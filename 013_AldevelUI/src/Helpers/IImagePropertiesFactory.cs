/*
 * Obsolete factory that creates image properties from an image parameter, given a database
 * wrapper.
 */
using System;
using Aldevel.Framework.Databases;
using Aldevel.UI.Parameters;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IImagePropertiesFactory
  {
    IImageProperties CreateImageProperties(IDatabaseWrapper p_DatabaseWrapper, IImageParameter p_ImageParameter);
  }
}
