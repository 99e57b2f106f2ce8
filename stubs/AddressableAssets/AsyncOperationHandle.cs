// Stands in for UnityEngine.ResourceManagement.AsyncOperations (AsyncOperationHandle, AsyncOperationHandle<T>,
// AsyncOperationStatus). Working replacement: the stand-in Addressables finish their work at once, so every handle
// is created done; Completed callbacks added to a done handle run immediately and Task is already complete.
using System;
using System.Collections.Generic;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>State of an operation.</summary>
    public enum AsyncOperationStatus
    {
        None,
        Succeeded,
        Failed
    }

    /// <summary>A handle to an operation with a typed result.</summary>
    public struct AsyncOperationHandle<TObject>
    {
        private readonly bool valid;
        private readonly TObject result;
        private readonly AsyncOperationStatus status;

        internal AsyncOperationHandle(TObject result, AsyncOperationStatus status)
        {
            valid = true;
            this.result = result;
            this.status = status;
        }

        /// <summary>The result of the operation.</summary>
        public TObject Result
        {
            get { return result; }
        }

        /// <summary>Whether the operation has finished (always, once started).</summary>
        public bool IsDone
        {
            get { return valid; }
        }

        /// <summary>Succeeded or Failed.</summary>
        public AsyncOperationStatus Status
        {
            get { return status; }
        }

        /// <summary>A task that gives the result.</summary>
        public System.Threading.Tasks.Task<TObject> Task
        {
            get { return System.Threading.Tasks.Task.FromResult(result); }
        }

        /// <summary>Raised when the operation completes; the operation is done already, so a callback runs as it is added.</summary>
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                value?.Invoke(this);
            }
            remove
            {
            }
        }

        /// <summary>Whether this handle refers to an operation.</summary>
        public bool IsValid()
        {
            return valid;
        }

        /// <summary>The untyped handle of the same operation.</summary>
        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> obj)
        {
            return new AsyncOperationHandle(obj.valid);
        }
    }

    /// <summary>An untyped handle to an operation.</summary>
    public struct AsyncOperationHandle
    {
        private readonly bool valid;

        internal AsyncOperationHandle(bool valid)
        {
            this.valid = valid;
        }

        /// <summary>Whether the operation has finished.</summary>
        public bool IsDone
        {
            get { return valid; }
        }

        /// <summary>Progress from 0 to 1.</summary>
        public float PercentComplete
        {
            get { return valid ? 1f : 0f; }
        }

        /// <summary>Adds the operations this one waits on: the stand-in loads have none.</summary>
        public void GetDependencies(List<AsyncOperationHandle> deps)
        {
        }
    }
}
