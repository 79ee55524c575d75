/*
 * Registry contract for three host providers (file utilities, app runtime and localization), each
 * with a setter and a matching getter.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public partial interface IDotnetProviderCenter
{
  void setFileProvider(IFileUtilProvider provider);
  IFileUtilProvider getFileProvider();
  void setAppRuntimeProvider(IAppRuntimeProvider provider);
  IAppRuntimeProvider getAppRuntimeProvider();
  void setLocalizationProvider(ILocalizationProvider provider);
  ILocalizationProvider getLocalizationProvider();
}
}
