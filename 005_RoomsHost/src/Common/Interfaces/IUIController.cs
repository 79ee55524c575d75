/*
 * Combines IRoomsBase, IDisposable and IModel; the generic form adds a setter for a class-typed
 * view-model source.
 */
using Ixvalin;
using System;

namespace RoomsHost.Common.Interfaces;

public interface IUIController : IRoomsBase, IDisposable, IModel
{
}

public interface IUIController<T> : IUIController, IDisposable, IModel where T : class
{
    void SetViewModelSource(T source);
}
