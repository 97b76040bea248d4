namespace PlaybackLibrary
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds a COM interface pointer and releases it when disposed.
    /// </summary>
    /// <typeparam name="T">the type of interface</typeparam>
    internal sealed class AutoComPtr<T> : IDisposable where T : class
    {
        /// <summary>
        /// The held pointer, or null. This object owns one release of it.
        /// </summary>
        private T ptr;

        /// <summary>
        /// Initializes a new instance of the AutoComPtr class, holding nothing.
        /// </summary>
        public AutoComPtr()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AutoComPtr class.
        /// </summary>
        /// <param name="ptr">the interface pointer to hold</param>
        public AutoComPtr(T ptr)
        {
            this.ptr = ptr;
        }

        /// <summary>
        /// Gets the interface pointer held.
        /// </summary>
        public T Ptr
        {
            get { return ptr; }
        }

        /// <summary>
        /// Takes over an interface pointer, releasing the one held before.
        /// </summary>
        /// <param name="newPtr">the interface pointer to hold</param>
        public void Attach(T newPtr)
        {
            Release();
            ptr = newPtr;
        }

        /// <summary>
        /// Releases the interface pointer held.
        /// </summary>
        public void Dispose()
        {
            Release();
        }

        private void Release()
        {
            T old = ptr;
            // The field is cleared before the release, so a second Release or Dispose finds null
            // and does not release the same object twice.
            ptr = null;
            // Only runtime-callable wrappers are released, because ReleaseComObject throws for a
            // plain managed object.
            if (old != null && Marshal.IsComObject(old))
            {
                Marshal.ReleaseComObject(old);
            }
        }
    }
}
