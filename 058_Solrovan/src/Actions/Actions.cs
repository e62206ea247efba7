/*
 * Supplies helpers over the progress-callback interface, a cancellation object that runs a
 * callback once, and a proxy that forwards every progress property to a replaceable target. The
 * percent and cancel helpers read only From, To, Position and Cancellable, so they behave the same
 * on the proxy, whose own Progress property is computed through Percent. A proxy with a null
 * target reads as empty strings, zeros and no cancellable, and drops writes, so callers keep
 * working without a real progress sink.
 */
using System;
using Solrovan.Base;

namespace Solrovan.Actions
{
    public static class ProgressCallbackExtension
    {
        public static double Range(this IProgressCallback progress)
        {
            return progress.To - progress.From;
        }

        /// <summary>
        /// Maps Position onto 0 to 100 within From..To: From 10, To 20 and Position 15 give (15 -
        /// 10) * 100 / 10 = 50. A zero-width range returns 0 instead of dividing by zero, and
        /// positions outside the range give values below 0 or above 100.
        /// </summary>
        public static double Percent(this IProgressCallback progress)
        {
            if (Range(progress) == 0)
                return 0.0;
            return (progress.Position - progress.From) * 100 / Range(progress);
        }

        /// <summary>
        /// With no cancellable attached the operation cannot be cancelled, so this reports false.
        /// </summary>
        public static bool IsCancelled(this IProgressCallback progress)
        {
            var cancl = progress.Cancellable;
            if (cancl == null) return false;
            return cancl.IsCancelRequested;
        }

        /// <summary>
        /// Returns whether a cancel request stands after the call, so false means no cancellable is
        /// attached or it did not record the request.
        /// </summary>
        public static bool Cancel(this IProgressCallback progress)
        {
            var cancl = progress.Cancellable;
            if (cancl == null) return false;
            cancl.Cancel();
            return cancl.IsCancelRequested;
        }
    }

    public class CancellableImpl : ICancellable
    {
        public CancellableImpl()
        {
        }

        public CancellableImpl(Action on_cancel)
        {
            OnCancelAction = on_cancel;
        }

        /// <summary>
        /// Later calls return early, so the flag never resets and OnCancelAction runs at most once,
        /// on the first call.
        /// </summary>
        public void Cancel()
        {
            if (Cancelled) return;
            Cancelled = true;

            if (OnCancelAction != null)
                OnCancelAction();
        }

        public bool IsCancelRequested
        {
            get
            {
                return Cancelled;
            }
        }

        private bool Cancelled;
        /// <summary>
        /// Public and settable after construction; it is read only when Cancel first runs, so
        /// assigning it after cancellation has no effect.
        /// </summary>
        public Action OnCancelAction;
    }

    public class ProgressCallbackProxy : IProgressCallback
    {
        /// <summary>
        /// The target may be swapped at any time; each property access goes to whichever target is
        /// set at that moment.
        /// </summary>
        public IProgressCallback ProxyCallback { get; set; }
        public ProgressCallbackProxy(IProgressCallback ipc)
        {
            ProxyCallback = ipc;
        }

        public string Status
        {
            get
            {
                if (ProxyCallback != null)
                    return ProxyCallback.Status;
                return string.Empty;
            }
            set
            {
                if (ProxyCallback != null) ProxyCallback.Status = value;
            }
        }

        public string Title
        {
            get
            {
                if (ProxyCallback != null)
                    return ProxyCallback.Title;
                return string.Empty;
            }
            set
            {
                if (ProxyCallback != null) ProxyCallback.Title = value;
            }
        }

        public string Text
        {
            get
            {
                if (ProxyCallback != null) 
                    return ProxyCallback.Text;
                return string.Empty;
            }
            set
            {
                if (ProxyCallback != null) ProxyCallback.Text =value;
            }
        }

        public double From
        {
            get
            {
                if (ProxyCallback != null)
                    return ProxyCallback.From;
                return 0.0;
            }
            set
            {
                if (ProxyCallback != null) ProxyCallback.From = value;
            }
        }

        public double To
        {
            get
            {
                if (ProxyCallback != null)
                    return ProxyCallback.To;
                return 0.0;
            }
            set
            {
                if (ProxyCallback != null) ProxyCallback.To = value;
            }
        }

        public double Position
        {
            get
            {
                if (ProxyCallback != null)
                    return ProxyCallback.Position;
                return 0.0;
            }
            set
            {
                if (ProxyCallback != null) ProxyCallback.Position = value;
            }
        }

        /// <summary>
        /// Computed from this proxy's own From, To and Position, so with no target it is 0 through
        /// the zero-range rule in Percent.
        /// </summary>
        public double Progress
        {
            get
            {
                return this.Percent();
            }
        }

        public ICancellable Cancellable
        {
            get
            {
                if (ProxyCallback != null)
                    return ProxyCallback.Cancellable;
                return null;
            }
            set
            {
                if (ProxyCallback == null) return;
                ProxyCallback.Cancellable = value;
            }
        }
    }
}
