/*
 * Wraps a brand-information source behind one change event and a set of forwarding methods. Each
 * constructor gets a source, either passed in or made by the controller factory, and registers a
 * private callback object with it. When the source reports a brand UI resource path change, that
 * callback raises OnBrandUiResourcePathChange on the wrapper. Query methods pass their arguments
 * to the source and return its answer unchanged, or null or false when there is no source. Dispose
 * calls clean on the source and drops it, after which every query returns that fallback.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Ixvalin.Controllers{public class DynamicBrandController:IDynamicBrandController,IDisposable{private IDynamicBrandController.OnBrandUiResourcePathChangeDelegate m_onBrandUiResourcePathChange;private DynamicBrandControllerDelegate m_delegate;private Ixvalin.IDynamicBrandController m_source;
/// <summary>
/// The callback object is built and stored in m_delegate before setDelegate, so the wrapper itself
/// keeps a reference to it. A null source skips registration and leaves every query on its
/// fallback. The parameterless constructor differs only in taking its source from
/// CreateTargetInstance. ReleaseSource clears m_delegate first, then cleans and drops the source. A
/// second call finds m_source null and does nothing, so Dispose may be repeated.
/// </summary>
public DynamicBrandController(Ixvalin.IDynamicBrandController source){m_source=source;Ixvalin.IDynamicBrandController dynamicBrandController;var dynamicBrandControllerDelegate=new DynamicBrandControllerDelegate(this);m_delegate=dynamicBrandControllerDelegate;dynamicBrandController=m_source;if(dynamicBrandController!=null)dynamicBrandController.setDelegate(dynamicBrandControllerDelegate);GC.KeepAlive(this);}public DynamicBrandController(){m_source=CreateTargetInstance();Ixvalin.IDynamicBrandController dynamicBrandController;var dynamicBrandControllerDelegate=new DynamicBrandControllerDelegate(this);m_delegate=dynamicBrandControllerDelegate;dynamicBrandController=m_source;if(dynamicBrandController!=null)dynamicBrandController.setDelegate(dynamicBrandControllerDelegate);GC.KeepAlive(this);}private void ReleaseSource(){m_delegate=null;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){source.clean();m_source=null;}}
/// <summary>
/// Add and remove lock on this instance, so two threads subscribing at once cannot lose each
/// other's handler. Combining a null value leaves the list unchanged, and adding one handler twice
/// makes it run twice per change.
/// </summary>
public virtual event IDynamicBrandController.OnBrandUiResourcePathChangeDelegate OnBrandUiResourcePathChange{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onBrandUiResourcePathChange=(IDynamicBrandController.OnBrandUiResourcePathChangeDelegate)Delegate.Combine(m_onBrandUiResourcePathChange,value);GC.KeepAlive(this);}
// Remove drops one occurrence of the handler. Removing the last one sets the field back to null,
// which the raise method checks for.
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onBrandUiResourcePathChange=(IDynamicBrandController.OnBrandUiResourcePathChangeDelegate)Delegate.Remove(m_onBrandUiResourcePathChange,value);GC.KeepAlive(this);}}
/// <summary>
/// Copying the field into a local first means a handler removed on another thread between the null
/// check and the call cannot leave a null to be invoked. Handlers run on whatever thread the source
/// uses to call back.
/// </summary>
[SpecialName]protected virtual void raise_OnBrandUiResourcePathChange(){IDynamicBrandController.OnBrandUiResourcePathChangeDelegate handler;handler=m_onBrandUiResourcePathChange;if(handler!=null)handler();}
/// <summary>
/// Every query below follows this shape: read m_source once into a local, forward, and on a null
/// source return null for strings or false for bools. GC.KeepAlive(this) keeps the wrapper
/// reachable until the forwarded call has returned.
/// </summary>
public virtual string getDebrandResourcePath(){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getDebrandResourcePath();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getBrandUiResourcePath(){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getBrandUiResourcePath();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getMeetingName(string localCode){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getMeetingName(localCode);GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getBrandName(string localCode){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getBrandName(localCode);GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getPrivacyNoticeLink(){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getPrivacyNoticeLink();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getTermOfServiceLink(string localCode){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getTermOfServiceLink(localCode);GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getMeetingBrandId(){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getMeetingBrandId();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
public virtual string getAccountBrandId(){string result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.getAccountBrandId();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return null;}
[return:MarshalAs(UnmanagedType.U1)]public virtual bool isRcBrand(string brandId){bool result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.isRcBrand(brandId);GC.KeepAlive(this);return result;}GC.KeepAlive(this);return false;}
[return:MarshalAs(UnmanagedType.U1)]public virtual bool isSupportFeedback(){bool result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.isSupportFeedback();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return false;}
[return:MarshalAs(UnmanagedType.U1)]public virtual bool isBizAccount(){bool result;Ixvalin.IDynamicBrandController source=m_source;if(source!=null){result=source.isBizAccount();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return false;}
/// <summary>
/// initialize and clean are plain forwards. Calling clean here, unlike Dispose, does not drop
/// m_source, so later queries still reach the source.
/// </summary>
public virtual void initialize(){Ixvalin.IDynamicBrandController source=m_source;if(source!=null)source.initialize();GC.KeepAlive(this);}
public virtual void clean(){Ixvalin.IDynamicBrandController source=m_source;if(source!=null)source.clean();GC.KeepAlive(this);}
/// <summary>
/// The given delegate goes straight to the source, not into m_delegate, so the wrapper's own
/// callback object is bypassed for whatever the source calls afterwards. Only Dispose(true)
/// releases the source; with false nothing happens.
/// </summary>
public virtual void setDelegate(IDynamicBrandControllerDelegate @delegate){Ixvalin.IDynamicBrandController source=m_source;if(source!=null)source.setDelegate(@delegate);GC.KeepAlive(this);}private Ixvalin.IDynamicBrandController CreateTargetInstance(){Ixvalin.IDynamicBrandController dynamicBrandController;dynamicBrandController=IControllerFactory.getInstance().createDynamicBrandController();GC.KeepAlive(this);return dynamicBrandController;}protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing)ReleaseSource();}
/// <summary>
/// The callback object holds only a back reference to its wrapper. Its own Dispose clears that
/// reference, and ReleaseSource does not call that Dispose.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}private class DynamicBrandControllerDelegate:IDynamicBrandControllerDelegate,IDisposable{private DynamicBrandController m_controller;public DynamicBrandControllerDelegate(DynamicBrandController controller){m_controller=controller;}protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing){m_controller=null;}}
/// <summary>
/// A callback that arrives after the back reference is cleared is ignored instead of raising the
/// event.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}public virtual void onBrandUiResourcePathChange(){DynamicBrandController controller=m_controller;if(controller!=null)controller.raise_OnBrandUiResourcePathChange();GC.KeepAlive(this);}}}}
