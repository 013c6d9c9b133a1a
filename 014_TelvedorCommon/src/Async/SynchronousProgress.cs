/*
 * Forwards every progress report straight to the supplied callback on the reporting thread, with
 * no synchronization-context posting.
 */
using System;

namespace Telvedor.Common.Async;

public sealed class SynchronousProgress<T> : IProgress<T>
{
    private readonly Action<T> _callback;

    public SynchronousProgress(Action<T> callback) => _callback = callback;

    #region IProgress<T> Members

    void IProgress<T>.Report(T data) => _callback.Invoke(data);

    #endregion
}
