/*
 * Annotation controller contract: after init and sink registration, callers read the annotations
 * model and remove annotation data by a list of long tags.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IAnnotationsControllerNative
{
  void init();
  void clean();
  void addSink(IAnnotationsControllerSink sink);
  void removeSink(IAnnotationsControllerSink sink);
  IAnnotationsViewModel getAnnotationsModel();
  void removeAnnotationData(List<long> tags);
}
}
