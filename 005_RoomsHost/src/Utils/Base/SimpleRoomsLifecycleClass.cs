/*
 * Base class for lifecycle classes that need no extra hooks. It supplies empty BeforeOnInit,
 * AfterOnInit and AfterOnClean overrides, leaving subclasses to implement whatever abstract
 * members of RoomsLifecycleClass remain.
 */
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.Base
{
    /// <summary>
    /// 简易的RoomsLifecycleClass
    /// 重写了BeforeOnInit、AfterOnInit和AfterOnClean 方法 不需要进行任何处理
    /// 
    /// </summary>
    public abstract class SimpleRoomsLifecycleClass : RoomsLifecycleClass
    {
        protected override void BeforeOnInit(LogTransInfo logTransInfo)
        {
        }
        protected override void AfterOnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void AfterOnClean(LogTransInfo logTransInfo)
        {
        }
    }
}
