/*
 * Wraps a host pair-code controller so UI code can subscribe to ordinary .NET events instead of
 * implementing the controller's callback interface. A constructor takes a controller, either given
 * or made by the view-model controller factory, and registers a private callback object with it.
 * Each of the ten callback methods on that object raises the matching event on the view model,
 * passing along the code string or sign-in error code where there is one. Commands and the
 * isPaired query go the other way, forwarded to the controller with a no-op or false when it is
 * absent. Dispose cleans and drops the controller, after which commands do nothing and isPaired
 * reports false.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Ixvalin.ViewModels{public class HostPaircodeViewModel:INotifyPropertyChanged,IHostPaircodeViewModel,IDisposable{private PropertyChangedEventHandler m_propertyChanged;private IHostPaircodeViewModel.OnPairedDelegate m_onPaired;private IHostPaircodeViewModel.OnUnpairDelegate m_onUnpair;private IHostPaircodeViewModel.OnPairCodeUpdatedDelegate m_onPairCodeUpdated;private IHostPaircodeViewModel.OnSelectRoomDelegate m_onSelectRoom;private IHostPaircodeViewModel.OnControllerSignInDelegate m_onControllerSignIn;private IHostPaircodeViewModel.OnHostSigninSuccessDelegate m_onHostSigninSuccess;private IHostPaircodeViewModel.OnHostSigninProcessDelegate m_onHostSigninProcess;private IHostPaircodeViewModel.OnHostSigninErrorDelegate m_onHostSigninError;private IHostPaircodeViewModel.OnNetworkUnaviableDelegate m_onNetworkUnaviable;private IHostPaircodeViewModel.OnNetworkRecoverDelegate m_onNetworkRecover;private HostPaircodeViewModelDelegate m_delegate;private IHostPaircodeViewModelController m_source;
/// <summary>
/// The callback object is stored in m_delegate before being handed to the controller, so the view
/// model keeps it referenced for as long as the view model lives. A null controller skips
/// registration, so no event can fire. The parameterless constructor differs only in calling
/// CreateTargetInstance. ReleaseSource clears m_delegate, then calls clean and nulls m_source.
/// Because it checks m_source first, disposing twice calls clean once.
/// </summary>
public HostPaircodeViewModel(IHostPaircodeViewModelController source){m_source=source;IHostPaircodeViewModelController hostPaircodeViewModelController;var hostPaircodeViewModelDelegate=new HostPaircodeViewModelDelegate(this);m_delegate=hostPaircodeViewModelDelegate;hostPaircodeViewModelController=m_source;if(hostPaircodeViewModelController!=null)hostPaircodeViewModelController.setDelegate(hostPaircodeViewModelDelegate);GC.KeepAlive(this);}public HostPaircodeViewModel(){m_source=CreateTargetInstance();IHostPaircodeViewModelController hostPaircodeViewModelController;var hostPaircodeViewModelDelegate=new HostPaircodeViewModelDelegate(this);m_delegate=hostPaircodeViewModelDelegate;hostPaircodeViewModelController=m_source;if(hostPaircodeViewModelController!=null)hostPaircodeViewModelController.setDelegate(hostPaircodeViewModelDelegate);GC.KeepAlive(this);}private void ReleaseSource(){m_delegate=null;IHostPaircodeViewModelController source=m_source;if(source!=null){source.clean();m_source=null;}}
/// <summary>
/// PropertyChanged has no counterpart among the callback methods. It fires only when
/// raise_PropertyChanged is called, which a subclass can do.
/// </summary>
public virtual event PropertyChangedEventHandler PropertyChanged{[MethodImpl(MethodImplOptions.Synchronized)]add{m_propertyChanged=(PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_propertyChanged=(PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged,value);GC.KeepAlive(this);}}
/// <summary>
/// The sender and event args are passed through untouched, so the caller decides what object
/// appears as the sender.
/// </summary>
[SpecialName]protected virtual void raise_PropertyChanged(object sender,PropertyChangedEventArgs e){PropertyChangedEventHandler handler;handler=m_propertyChanged;if(handler!=null)handler(sender,e);}
/// <summary>
/// All eleven events share one pattern: add and remove lock on this instance while combining or
/// removing the handler. A handler added twice runs twice per raise, and removing it once leaves
/// one copy.
/// </summary>
public virtual event IHostPaircodeViewModel.OnPairedDelegate OnPaired{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onPaired=(IHostPaircodeViewModel.OnPairedDelegate)Delegate.Combine(m_onPaired,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onPaired=(IHostPaircodeViewModel.OnPairedDelegate)Delegate.Remove(m_onPaired,value);GC.KeepAlive(this);}}
/// <summary>
/// Copying the field into a local before the null check keeps a concurrent removal of the last
/// handler from causing a call through null. Handlers run synchronously on the thread the
/// controller uses for its callback, in subscription order. An exception from one handler stops
/// those after it and reaches the callback object's caller.
/// </summary>
[SpecialName]protected virtual void raise_OnPaired(){IHostPaircodeViewModel.OnPairedDelegate handler;handler=m_onPaired;if(handler!=null)handler();}
public virtual event IHostPaircodeViewModel.OnUnpairDelegate OnUnpair{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onUnpair=(IHostPaircodeViewModel.OnUnpairDelegate)Delegate.Combine(m_onUnpair,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onUnpair=(IHostPaircodeViewModel.OnUnpairDelegate)Delegate.Remove(m_onUnpair,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnUnpair(){IHostPaircodeViewModel.OnUnpairDelegate handler;handler=m_onUnpair;if(handler!=null)handler();}
/// <summary>
/// OnPairCodeUpdated is one of only two events that carry data.
/// </summary>
public virtual event IHostPaircodeViewModel.OnPairCodeUpdatedDelegate OnPairCodeUpdated{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onPairCodeUpdated=(IHostPaircodeViewModel.OnPairCodeUpdatedDelegate)Delegate.Combine(m_onPairCodeUpdated,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onPairCodeUpdated=(IHostPaircodeViewModel.OnPairCodeUpdatedDelegate)Delegate.Remove(m_onPairCodeUpdated,value);GC.KeepAlive(this);}}
/// <summary>
/// The code string arrives from the controller through onPairCodeUpdated and is handed on
/// unchanged, null included.
/// </summary>
[SpecialName]protected virtual void raise_OnPairCodeUpdated(string code){IHostPaircodeViewModel.OnPairCodeUpdatedDelegate handler;handler=m_onPairCodeUpdated;if(handler!=null)handler(code);}
public virtual event IHostPaircodeViewModel.OnSelectRoomDelegate OnSelectRoom{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onSelectRoom=(IHostPaircodeViewModel.OnSelectRoomDelegate)Delegate.Combine(m_onSelectRoom,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onSelectRoom=(IHostPaircodeViewModel.OnSelectRoomDelegate)Delegate.Remove(m_onSelectRoom,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnSelectRoom(){IHostPaircodeViewModel.OnSelectRoomDelegate handler;handler=m_onSelectRoom;if(handler!=null)handler();}
/// <summary>
/// OnControllerSignIn and the three host sign-in events are separate lists, so a subscriber wanting
/// every sign-in stage must attach to each.
/// </summary>
public virtual event IHostPaircodeViewModel.OnControllerSignInDelegate OnControllerSignIn{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onControllerSignIn=(IHostPaircodeViewModel.OnControllerSignInDelegate)Delegate.Combine(m_onControllerSignIn,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onControllerSignIn=(IHostPaircodeViewModel.OnControllerSignInDelegate)Delegate.Remove(m_onControllerSignIn,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnControllerSignIn(){IHostPaircodeViewModel.OnControllerSignInDelegate handler;handler=m_onControllerSignIn;if(handler!=null)handler();}
public virtual event IHostPaircodeViewModel.OnHostSigninSuccessDelegate OnHostSigninSuccess{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onHostSigninSuccess=(IHostPaircodeViewModel.OnHostSigninSuccessDelegate)Delegate.Combine(m_onHostSigninSuccess,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onHostSigninSuccess=(IHostPaircodeViewModel.OnHostSigninSuccessDelegate)Delegate.Remove(m_onHostSigninSuccess,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnHostSigninSuccess(){IHostPaircodeViewModel.OnHostSigninSuccessDelegate handler;handler=m_onHostSigninSuccess;if(handler!=null)handler();}
public virtual event IHostPaircodeViewModel.OnHostSigninProcessDelegate OnHostSigninProcess{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onHostSigninProcess=(IHostPaircodeViewModel.OnHostSigninProcessDelegate)Delegate.Combine(m_onHostSigninProcess,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onHostSigninProcess=(IHostPaircodeViewModel.OnHostSigninProcessDelegate)Delegate.Remove(m_onHostSigninProcess,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnHostSigninProcess(){IHostPaircodeViewModel.OnHostSigninProcessDelegate handler;handler=m_onHostSigninProcess;if(handler!=null)handler();}
/// <summary>
/// OnHostSigninError is the other event that carries data.
/// </summary>
public virtual event IHostPaircodeViewModel.OnHostSigninErrorDelegate OnHostSigninError{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onHostSigninError=(IHostPaircodeViewModel.OnHostSigninErrorDelegate)Delegate.Combine(m_onHostSigninError,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onHostSigninError=(IHostPaircodeViewModel.OnHostSigninErrorDelegate)Delegate.Remove(m_onHostSigninError,value);GC.KeepAlive(this);}}
/// <summary>
/// The error code is passed through as received, with no mapping or filtering.
/// </summary>
[SpecialName]protected virtual void raise_OnHostSigninError(ESignInoutErrorCode code){IHostPaircodeViewModel.OnHostSigninErrorDelegate handler;handler=m_onHostSigninError;if(handler!=null)handler(code);}
/// <summary>
/// OnNetworkUnaviable and OnNetworkRecover are independent events; nothing here pairs them or
/// tracks the current network state.
/// </summary>
public virtual event IHostPaircodeViewModel.OnNetworkUnaviableDelegate OnNetworkUnaviable{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onNetworkUnaviable=(IHostPaircodeViewModel.OnNetworkUnaviableDelegate)Delegate.Combine(m_onNetworkUnaviable,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onNetworkUnaviable=(IHostPaircodeViewModel.OnNetworkUnaviableDelegate)Delegate.Remove(m_onNetworkUnaviable,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnNetworkUnaviable(){IHostPaircodeViewModel.OnNetworkUnaviableDelegate handler;handler=m_onNetworkUnaviable;if(handler!=null)handler();}
public virtual event IHostPaircodeViewModel.OnNetworkRecoverDelegate OnNetworkRecover{[MethodImpl(MethodImplOptions.Synchronized)]add{m_onNetworkRecover=(IHostPaircodeViewModel.OnNetworkRecoverDelegate)Delegate.Combine(m_onNetworkRecover,value);GC.KeepAlive(this);}
[MethodImpl(MethodImplOptions.Synchronized)]remove{m_onNetworkRecover=(IHostPaircodeViewModel.OnNetworkRecoverDelegate)Delegate.Remove(m_onNetworkRecover,value);GC.KeepAlive(this);}}
[SpecialName]protected virtual void raise_OnNetworkRecover(){IHostPaircodeViewModel.OnNetworkRecoverDelegate handler;handler=m_onNetworkRecover;if(handler!=null)handler();}
/// <summary>
/// initialize and clean forward to the controller. clean here keeps m_source, so the view model can
/// still forward commands afterwards; only Dispose drops it.
/// </summary>
public virtual void initialize(){IHostPaircodeViewModelController source=m_source;if(source!=null)source.initialize();GC.KeepAlive(this);}
public virtual void clean(){IHostPaircodeViewModelController source=m_source;if(source!=null)source.clean();GC.KeepAlive(this);}
/// <summary>
/// The given delegate goes straight to the controller and is not stored in m_delegate, so the view
/// model's own callback object is bypassed for whatever the controller calls next.
/// </summary>
public virtual void setDelegate(IHostPaircodeViewModelControllerDelegate @delegate){IHostPaircodeViewModelController source=m_source;if(source!=null)source.setDelegate(@delegate);GC.KeepAlive(this);}
/// <summary>
/// isPaired reads m_source once into a local and returns false when there is no controller.
/// GC.KeepAlive keeps the view model reachable until the forwarded call returns.
/// </summary>
[return:MarshalAs(UnmanagedType.U1)]public virtual bool isPaired(){bool result;IHostPaircodeViewModelController source=m_source;if(source!=null){result=source.isPaired();GC.KeepAlive(this);return result;}GC.KeepAlive(this);return false;}
/// <summary>
/// requestPairCode returns nothing. Any new code arrives later through onPairCodeUpdated as an
/// OnPairCodeUpdated event, not as a return value. Only Dispose(true) releases the controller;
/// Dispose(false) does nothing.
/// </summary>
public virtual void requestPairCode(){IHostPaircodeViewModelController source=m_source;if(source!=null)source.requestPairCode();GC.KeepAlive(this);}private IHostPaircodeViewModelController CreateTargetInstance(){IHostPaircodeViewModelController hostPaircodeViewModelController;hostPaircodeViewModelController=IViewModelControllerFactory.getInstance().createHostPaircodeViewModelController();GC.KeepAlive(this);return hostPaircodeViewModelController;}protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing)ReleaseSource();}
/// <summary>
/// Dispose(true) runs ReleaseSource, then SuppressFinalize skips finalization for this instance.
/// The nested callback object holds only a back reference to its view model, and its own Dispose
/// clears that reference.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}private class HostPaircodeViewModelDelegate:IHostPaircodeViewModelControllerDelegate,IDisposable{private HostPaircodeViewModel m_viewModel;public HostPaircodeViewModelDelegate(HostPaircodeViewModel viewModel){m_viewModel=viewModel;}protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing){m_viewModel=null;}}
/// <summary>
/// Each callback reads the back reference into a local and raises the matching view-model event
/// only when it is set. Once the callback object's Dispose has run, every further callback is
/// ignored. ReleaseSource does not call that Dispose.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}public virtual void onPaired(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnPaired();GC.KeepAlive(this);}public virtual void onUnpair(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnUnpair();GC.KeepAlive(this);}public virtual void onPairCodeUpdated(string code){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnPairCodeUpdated(code);GC.KeepAlive(this);}public virtual void onSelectRoom(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnSelectRoom();GC.KeepAlive(this);}public virtual void onControllerSignIn(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnControllerSignIn();GC.KeepAlive(this);}public virtual void onHostSigninSuccess(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnHostSigninSuccess();GC.KeepAlive(this);}public virtual void onHostSigninProcess(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnHostSigninProcess();GC.KeepAlive(this);}public virtual void onHostSigninError(ESignInoutErrorCode code){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnHostSigninError(code);GC.KeepAlive(this);}public virtual void onNetworkUnaviable(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnNetworkUnaviable();GC.KeepAlive(this);}public virtual void onNetworkRecover(){HostPaircodeViewModel viewModel=m_viewModel;if(viewModel!=null)viewModel.raise_OnNetworkRecover();GC.KeepAlive(this);}}}}
