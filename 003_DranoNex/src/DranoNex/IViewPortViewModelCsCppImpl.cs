/*
 * Part of a wrapper around a pointer to a native viewport view model, with static members shared
 * by every instance.
 */
using System;
using System.Collections.Generic;

namespace DranoNex
{
  internal partial class IViewPortViewModelCsCppImpl : IViewPortViewModelNative
  {
     protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
     {
        if(!disposing)
        {
           ReleaseNative();
        }
     }

     static internal object s_lock = new object();
     /// <summary>
     /// Static, so one map serves all instances; WeakReference values do not keep their targets
     /// alive.
     /// </summary>
     static internal System.Collections.Generic.Dictionary<long, System.WeakReference> s_dict = new System.Collections.Generic.Dictionary<long, System.WeakReference>();
     public unsafe NativeViewPortViewModel* m_ptr;

  }
}
