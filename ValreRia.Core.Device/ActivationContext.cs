using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32.SafeHandles;


namespace ValreRia.Core.Device
{

    /// <summary>
    /// Class implementing an activation context for side-by-side activation.
    /// </summary>
    internal class ActivationContext : IDisposable
    {

        // Structs, flags and methods copied from winbase.h/kernel32.dll

        /// <summary>
        /// Structure containing configuration of an activation context.
        /// </summary>
        /// <remarks>
        /// Note: the default leading byte alignment of 8 bytes for structs must be reduced to 4 bytes in order to have
        /// the same layout as the original C/C++ struct, which declares several members to be DWORDs, regardless of the
        /// actual platform.
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct ACTCTX
        {
            /// <summary>
            /// cbSize must be set to the marshaled size of this struct before each CreateActCtx
            /// call; every Create overload fills it from Marshal.SizeOf.
            /// </summary>
            public uint cbSize;
            public ACTCTXFlags dwFlags;
            /// <summary>
            /// Strings are marshaled as pointers to native strings for the duration of the
            /// CreateActCtx call only.
            /// </summary>
            public string lpSource;
            public ushort wProcessorArchitecture;
            public ushort wLangId;
            public string lpAssemblyDirectory;
            public string lpResourceName;
            public string lpApplicationName;
            /// <summary>
            /// Only read by the native side when dwFlags includes HModuleValid.
            /// </summary>
            public nint hModule;
        }

        /// <summary>
        /// Flags defining the CreateActCtx configuration structure contents.
        /// </summary>
        [Flags]
        private enum ACTCTXFlags : uint
        {
            /// <summary>
            /// Each flag tells CreateActCtx which optional ACTCTX members to read; members whose
            /// flag is absent are ignored.
            /// </summary>
            ProcessorArchitectureValid          = 0x000001,
            LangidValid                         = 0x000002,
            AssemblyDirectoryValid              = 0x000004,
            ResourceNameValid                   = 0x000008,
            SetProcessDefault                   = 0x000010,
            ApplicationNameValid                = 0x000020,
            HModuleValid                        = 0x000080
        }

        /// <summary>
        /// Flags controlling the deactivation of the activation context.
        /// </summary>
        private enum DeactivateActCtxFlags : uint
        {
            /// <summary>
            /// Passing this flag forces deactivation even when the context is not the topmost
            /// active one; Dispose and the Active setter pass zero or default instead.
            /// </summary>
            DEACTIVATE_ACTCTX_FLAG_FORCE_EARLY_DEACTIVATION = 1
        }


        /// <summary>
        /// Wrapper for CreateActCtx.
        /// </summary>
        /// <param name="pActCtx">A reference to an ACTCTX structure that specifies the properties of the activation
        /// context to be created.
        /// </param>
        [DllImport("kernel32", SetLastError = true)]
        private static extern SafeActivationContextHandle CreateActCtx(in ACTCTX pActCtx);


        /// <summary>
        /// Wrapper for ActivateActCtx.
        /// </summary>
        /// <param name="hActCtx">Specifies the handle to an activation context to activate. The CreateActCtx function
        /// returns this handle.</param>
        /// <param name="lpCookie">Receives a pointer to a ULONG_PTR-sized opaque value that identifies this particular
        /// activation of the specified activation context.</param>
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool ActivateActCtx(
            SafeActivationContextHandle hActCtx, out nuint lpCookie);


        /// <summary>
        /// Wrapper for DeactivateActCtx.
        /// </summary>
        /// <param name="dwFlags">One or more flags indicating additional options.</param>
        /// <param name="ulCookie">The opaque value that identifies the activation.</param>
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool DeactivateActCtx(DeactivateActCtxFlags dwFlags, nuint ulCookie);


        // Further definitions

        /// <summary>
        /// Status code indicating serious (early) deactivation of an activation context.
        /// </summary>
        private const uint STATUS_SXS_EARLY_DEACTIVATION = 0xC015000F;

        /// <summary>
        /// Safe type wrapping the native binary handle returned by CreateActCtx.
        /// </summary>
        private class SafeActivationContextHandle : SafeHandleMinusOneIsInvalid
        {

            #region Construction

            /// <summary>
            /// Private default constructor, supporting our private CreateActCtx P/Invoke wrapper.
            /// </summary>
            private SafeActivationContextHandle() : base(true)
            {
            }

            /// <summary>
            /// Public constructor for wrapping an externally pre-configured native handle.
            /// </summary>
            /// <param name="preexistingHandle">The pre-configured native handle to wrap.</param>
            /// <param name="ownsHandle">True if the native handle is to be owned by the newly created instance, i.e.
            /// to be freed when the wrapper is disposed of; or false if ownership is to remain external, leaving the
            /// preexisting handle undestroyed on disposal.
            /// </param>
            public SafeActivationContextHandle(nint preexistingHandle, bool ownsHandle) : base(ownsHandle)
            {
                // The handle comes from outside, so whether ReleaseActCtx runs on disposal depends
                // only on ownsHandle.
                this.SetHandle(preexistingHandle);
            }

            /// <summary>
            /// Wrapper for ReleaseActCtx in kernel32.dll.
            /// </summary>
            /// <param name="hActCtx">The activation context to free.</param>
            [DllImport("kernel32")]
            private static extern void ReleaseActCtx(nint hActCtx);

            /// <summary>
            /// When overridden in a derived class, executes the code required to free the handle.
            /// </summary>
            /// <returns>true if the handle is released successfully; otherwise, in the event of a catastrophic
            /// failure, false. In this case, it generates a releaseHandleFailed MDA Managed Debugging Assistant.
            /// </returns>
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)] // Needed for ReleaseHandle() override
            [PrePrepareMethod]                                                  // Needed for ReleaseHandle() override
            protected override bool ReleaseHandle()
            {
                // ReleaseActCtx returns nothing, so success is always reported; the method runs in
                // a constrained region and must not allocate or throw.
                ReleaseActCtx(handle);
                return true;
            }

            #endregion Construction

        }

        /// <summary>
        /// Wrapper for the native activation context handle of type SafeActivationContextHandle.
        /// </summary>
        private SafeActivationContextHandle? Handle;

        /// <summary>
        /// Cookie required for deactivation; obtained at activation.
        /// </summary>
        private nuint Cookie;

        /// <summary>
        /// Tracks whether this instance is currently active.
        /// </summary>
        private bool _active = false;


        #region Construction

        /// <summary>
        /// Private constructor wrapping an already pre-created managed handle for an activation context.
        /// </summary>
        /// <param name="handle">The wrapper for the native activation context handle.</param>
        private ActivationContext(SafeActivationContextHandle handle)
        {
            // The instance takes ownership of the handle; Dispose releases it exactly once.
            this.Handle = handle;
        }

        /// <summary>
        /// Creates a new activation context from the manifest file with the specified file path.
        /// </summary>
        /// <param name="sourceFilePath">The path of the manifest file to create the activation context from.</param>
        /// <param name="activate">Option to immediately activate the new context.</param>
        /// <returns>A new activation context instance.</returns>
        public static ActivationContext Create(string sourceFilePath, bool activate = false)
        {
            // Without ResourceNameValid the manifest is read from the file at lpSource itself
            // rather than from a resource inside it.
            var actCtx = new ACTCTX { cbSize = (uint)Marshal.SizeOf(typeof(ACTCTX)), lpSource = sourceFilePath };
            return Create(actCtx, activate);
        }

        /// <summary>
        /// Creates a new activation context from the resource with the specified manifest file path and resource ID.
        /// </summary>
        /// <param name="sourceFilePath">The path of the source file to create the activation context from.</param>
        /// <param name="resourceId">The resource ID of the activation context manifest in the source file,
        /// typically <c>1</c> for resource DLLs and native binaries or <c>2</c> for managed binaries.</param>
        /// <param name="activate">Option to immediately activate the new context.</param>
        /// <returns>A new activation context instance.</returns>
        public static ActivationContext Create(string sourceFilePath, ushort resourceId, bool activate = false)
        {
            // A numeric resource ID is passed as a "#n" string, e.g. 2 becomes "#2".
            return Create(sourceFilePath, "#" + resourceId, activate);
        }

        /// <summary>
        /// Creates a new activation context from the resource with the specified manifest file path and resource
        /// name.
        /// </summary>
        /// <param name="sourceFilePath">The path of the source file to create the activation context from.</param>
        /// <param name="resourceName">The name of the activation context manifest resource in the source file,
        /// typically <c>"#1"</c> for resource DLLs and native binaries or <c>"#2"</c> for managed binaries.</param>
        /// <param name="activate">Option to immediately activate the new context.</param>
        /// <returns>A new activation context instance.</returns>
        public static ActivationContext Create(string sourceFilePath, string resourceName, bool activate = false)
        {
            // ResourceNameValid makes CreateActCtx look up lpResourceName inside the binary at
            // lpSource.
            var actCtx = new ACTCTX
                { cbSize = (uint)Marshal.SizeOf(typeof(ACTCTX)), lpSource = sourceFilePath, lpResourceName = resourceName,
                  dwFlags = ACTCTXFlags.ResourceNameValid };
            return Create(actCtx, activate);
        }


        /// <summary>
        /// Creates a new activation context from the resource in the specified module with the specified resource ID.
        /// </summary>
        /// <param name="moduleHandle">Handle of the module, e.g. a DLL or EXE file, including the desired activation
        /// context manifest resource.</param>
        /// <param name="resourceId">The resource ID of the activation context manifest in the module,
        /// typically <c>1</c> for resource DLLs and native binaries or <c>2</c> for managed binaries.</param>
        /// <param name="activate">Option to immediately activate the new context.</param>
        /// <returns>A new activation context instance.</returns>
        public static ActivationContext Create(nint moduleHandle, ushort resourceId, bool activate = false)
        {
            // Same "#n" conversion as the file path overload, e.g. 1 becomes "#1".
            return Create(moduleHandle, "#" + resourceId, activate);
        }


        /// <summary>
        /// Creates a new activation context from the resource in the specified module with the specified resource
        /// name.
        /// </summary>
        /// <param name="moduleHandle">Handle of the module, e.g. a DLL or EXE file, including the desired activation
        /// context manifest resource.</param>
        /// <param name="resourceName">The name of the activation context manifest resource in the module,
        /// typically <c>"#1"</c> for resource DLLs and native binaries or <c>"#2"</c> for managed binaries.</param>
        /// <param name="activate">Option to immediately activate the new context.</param>
        /// <returns>A new activation context instance.</returns>
        public static ActivationContext Create(nint moduleHandle, string resourceName, bool activate = false)
        {
            // With HModuleValid the resource is taken from the already loaded module, so lpSource
            // can stay null.
            var actCtx = new ACTCTX
                { cbSize = (uint)Marshal.SizeOf(typeof(ACTCTX)), hModule = moduleHandle, lpResourceName = resourceName,
                  dwFlags = ACTCTXFlags.ResourceNameValid | ACTCTXFlags.HModuleValid };
            return Create(actCtx, activate);
        }


        /// <summary>
        /// Helper method for the public Create methods, calling CreateActCtx and wrapping its result in an
        /// ActivationContext instance of our class.
        /// </summary>
        /// <param name="actCtx">The structure specifying the activation context to create.</param>
        /// <param name="activate">Option to immediately activate the new context.</param>
        /// <returns>A new activation context instance.</returns>
        /// <exception cref="Win32Exception">The existing CreateActCtx method failed, e.g. because the manifest file
        /// doesn't exist or the resource ID or name (as specified in the ACTCTX structure) don't exist in it.
        /// </exception>
        private static ActivationContext Create(ACTCTX actCtx, bool activate = false)
        {
            // A failed call yields a handle of -1, which SafeHandleMinusOneIsInvalid reports as
            // IsInvalid.
            var safeHandle = CreateActCtx(actCtx);
            // The exception is built immediately so it captures the last Win32 error of
            // CreateActCtx before any further call can overwrite it.
            var exc        = new Win32Exception();
            if (safeHandle.IsInvalid)
                throw exc;

            // From here on the handle is owned by the instance and freed through its Dispose.
            var result = new ActivationContext(safeHandle);
            try
            {
                // Setting false on a new instance is a no-op, because the setter returns early
                // when the state is unchanged.
                result.Active = activate;
            }
            catch
            {
                // If activation fails the handle would otherwise leak, since the caller never
                // receives the instance.
                result.Dispose();
                throw;
            }

            return result;
        }


        #endregion Construction


        #region Methods, getters and setters

        /// <summary>
        /// The activation state of the activation context; determines if calls from managed code are executed within
        /// this context.
        /// </summary>
        public bool Active
        {
            get
            {
                // Reading the state after disposal throws rather than returning a stale value.
                CheckDisposed();
                return _active;
            }

            set
            {
                CheckDisposed();

                // Repeated activation is skipped, so one instance never holds more than one cookie
                // at a time.
                if (value == this.Active)
                    return;

                if (value)
                {
                    // The cookie must be kept for the matching DeactivateActCtx call; activating
                    // again would overwrite it.
                    if (!(_active = ActivateActCtx(this.Handle!, out Cookie)))
                        throw new Win32Exception();
                }
                else
                {
                    // On success _active becomes false; on failure it stays true until the error
                    // code is checked below.
                    if (_active = !DeactivateActCtx(0, Cookie))     // According to MSDN, _active must be set this way
                    {
                        Win32Exception exc = new Win32Exception();

                        // Early deactivation (_active isn't changed in this case according to MSDN) indicates incorrect
                        // usage of this class, and should never happen according to MSDN.
                        _active = exc.NativeErrorCode == unchecked((int)STATUS_SXS_EARLY_DEACTIVATION);

                        // The exception is thrown only after _active has been updated, so callers
                        // see a consistent state.
                        throw exc;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether this context has already been disposed of.
        /// </summary>
        public bool Disposed
        {
            get
            {
                // A null handle is the sole disposal marker, since Dispose swaps it to null.
                return this.Handle == null;
            }
        }

        /// <summary>
        /// Implements IDisposable for this instance.
        /// </summary>
        public void Dispose()
        {
            // The atomic swap ensures only one caller proceeds when Dispose runs concurrently or
            // repeatedly.
            var old = Interlocked.Exchange(ref this.Handle, null);
            if (old == null)
                return;

            // Deactivation comes before releasing the handle so the context is never left active
            // with a freed handle; its result is ignored here.
            if (_active)
                DeactivateActCtx(default, Cookie);

            old.Dispose();
        }

        /// <summary>
        /// Throws an exception if this instance has already been disposed of.
        /// </summary>
        /// <exception cref="ObjectDisposedException">This instance has been disposed of.</exception>
        private void CheckDisposed()
        {
            // Disposed contexts throw ObjectDisposedException on every member that uses the
            // handle.
            if (this.Disposed)
                throw new ObjectDisposedException(nameof(ActivationContext));
        }

        #endregion Methods, getters and setters

    }
}
