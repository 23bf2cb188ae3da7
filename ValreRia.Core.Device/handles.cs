using System;
using System.Linq;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Security.Cryptography;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Handles general memory allocations by the means of ´LocalAlloc´ native code.
    /// </summary>
    public class SafeLocalAllocMemoryHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// This constructor is required for marshalling.
        /// </summary>
        SafeLocalAllocMemoryHandle() : base(true) { }

        /// <summary>
        /// Used by derived classes that set the handle themselves after construction.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        [PrePrepareMethod]
        protected SafeLocalAllocMemoryHandle(bool ownsHandle) : base(ownsHandle) { }

        /// <summary>
        /// With ownsHandle false, ReleaseHandle never runs and the memory stays the caller's to
        /// free. With true, the memory must come from AllocHGlobal or LocalAlloc, since it is freed
        /// with FreeHGlobal.
        /// </summary>
        public SafeLocalAllocMemoryHandle(IntPtr preexistingLocalAllocHandle, bool ownsHandle) : base(ownsHandle) {
            SetHandle(preexistingLocalAllocHandle);
        }

        /// <summary>
        /// Free the LocalAlloc memory.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [PrePrepareMethod]
        protected override bool ReleaseHandle() {
            // Only reached for a handle other than 0 or -1, because the base class skips invalid
            // handles.
            Marshal.FreeHGlobal(handle);
            return true;
        }
    }

    /// <summary>
    /// Allows - by implemention via inheritance - the exactly same memory management as SafeLocalAllocMemoryHandle,
    /// while being able to assign memory freedom to native structured type.
    /// </summary>
    /// <typeparam name="T">The unmanaged structure type of which to manage the memory allocation of.</typeparam>
    /// <remarks>The memory management behaviour if an instance of this class should be the same as for
    /// any other SafeHandle implementationm, copied from ``SafeLocalAllocMemoryHandle``, or other
    /// sole inheritors of SafeHandleZeroOrMinusOneIsInvalid.</remarks>
    public class SafeUnmanagedMemoryHandle<T> : SafeLocalAllocMemoryHandle
    {
        /// <summary>
        /// Type of the structure that is currently contained in the handle. Although this is stored
        /// as typeof the first time a marshalling from/to the handle is performed, it may contain values
        /// of other type, as the SafeUnmanagedMemoryHandle itself is untyped. This is why verifications
        /// of the structure type, in higher level code, might not only verfiy this property, but also
        /// the types of the actual marshalling counterparts.
        /// </summary>
        public Type StructureType { get; private set; }

        /// <summary>
        /// True iff the underlying structure data is meaningful to the structure type and should be
        /// marshaled upon releasing or assigning by the ``Value`` property. It is reset to false, if
        /// explicitly reseted to <c>null</c> by the ``Value`` property or the ``Clear()`` method.
        /// </summary>
        public bool ContainsData { get; private set; }

        /// <summary>
        /// Provides a typecasted read/write accessor to the handled unmanaged structured data.
        /// If no data is stored, yet, reading the ``Value`` property will return <c>default(T)</c>.
        /// </summary>
        public T Value
        {
            get
            {
                // Each read copies the unmanaged block into a new T, so changes to the returned
                // copy reach the memory only when assigned back.
                return (ContainsData && !IsInvalid && StructureType != null) ?
                    (T)Marshal.PtrToStructure(this.handle, this.StructureType) : default(T);
            }
            set
            {
                if (IsInvalid)
                    throw new InvalidOperationException(
                        "The Handle has to refer to a valid memory location before a structure can be marshaled to it.");

                // For a value-type T the boxed value is never null, so resetting such a handle
                // takes Clear().
                if (value == null)
                {
                    // If no value is supplied explicitly release unmanaged resources and reset to
                    // initial state.
                    Clear();
                }
                else
                {
                    // The runtime type must match exactly, so a type derived from T is rejected as
                    // well.
                    if (value.GetType() != StructureType)
                        throw new ArgumentException(
                            "All structures marshaled to the same SafeUnmanagedMemoryHandle instance must be of the " +
                            "same type as the one supplied at the time of construction " +
                            "(in this case: " + StructureType.FullName + ").");

                    StructureToPtr_internal(value);
                }
            }
        }

        /// <summary>
        /// Static Accessor for a zero SafeHandle typed as T.
        /// </summary>
        public static SafeUnmanagedMemoryHandle<T> Zero
        {
            // Allocates nothing: the handle is 0 and invalid, so Value reads default(T) and
            // assigning Value throws.
            get { return new SafeUnmanagedMemoryHandle<T>(); }
        }

        /// <summary>
        /// This constructor is required for marshalling.
        /// </summary>
        protected SafeUnmanagedMemoryHandle() : base(true) {
            this.StructureType = typeof(T);
        }

        /// <summary>
        /// Creates a new instance of this class, copying over the ``true`` freeing memory management
        /// of ``SafeLocalAllocMemoryHandle``, and by allocating the unmanaged memory respecting the
        /// memory structure of T.
        /// </summary>
        /// <param name="structure">Structure of type T to copy by value over to the newly allocated
        /// memory area. Copying will be performed whenever a marshaling from/to the
        /// ``SafeUnmanagedMemoryHandle`` is performed; before that, memory will be reserved but remain
        /// initialized to <c>0</c>.</param>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        [PrePrepareMethod]
        protected SafeUnmanagedMemoryHandle(T structure) : base(true) {
            // A null structure leaves the handle unallocated and invalid.
            if (structure == null)
            {
                this.StructureType = typeof(T);
            }
            else
            {
                // ContainsData is still false at this point, so StructureToPtr does not try to
                // release fields from the fresh, unfilled block.
                SetHandle(Marshal.AllocHGlobal(Marshal.SizeOf<T>(structure)));
                this.StructureType = structure.GetType();
                StructureToPtr_internal(structure);
            }
        }

        /// <summary>
        /// containsData defaults to true, which makes ReleaseHandle and Clear run DestroyStructure
        /// on the existing block. Pass false unless the block already holds a valid T.
        /// </summary>
        public SafeUnmanagedMemoryHandle(IntPtr preexistingLocalAllocHandle, bool ownsHandle,
            bool containsData = true) : base(preexistingLocalAllocHandle, ownsHandle)
        {
            this.StructureType = typeof(T);
            this.ContainsData = containsData;
        }

        /// <summary>
        /// Creates a new instance of this class, copying over the ``true`` freeing memory management
        /// of ``SafeLocalAllocMemoryHandle``, and by allocating the unmanaged memory respecting the
        /// memory structure of T.
        /// </summary>
        /// <param name="structure">Structure of type T to copy by value over to the newly allocated
        /// memory area. Copying will be performed whenever a marshaling from/to the
        /// ``SafeUnmanagedMemoryHandle`` is performed; before that, memory will be reserved but remain
        /// initialized to <c>0</c>.</param>
        public static SafeUnmanagedMemoryHandle<T> FromStructure(T structure)
        {
            return new SafeUnmanagedMemoryHandle<T>(structure);
        }

        /// <summary>
        /// To be called before marshaling of a new structure. This fully releases unmanaged resources
        /// referenced to by the internal handle.</summary>
        public void Clear()
        {
            // no structure supplied!
            if (StructureType == null || IsInvalid)
                return;

            // The finally block runs even on a thread abort, so DestroyStructure and resetting
            // ContainsData never get separated and owned fields are not freed twice.
            if (ContainsData)
            {
                try { }
                finally
                {
                    // A call to release unmanaged data has been placed in a ``finally`` block in case the thread
                    // is aborted between two statements.
                    Marshal.DestroyStructure(this.handle, this.StructureType);
                    this.ContainsData = false;
                }
            }

            // explicitly reset structure data to avoid intrusion into following structure assignments
            int structureSize = Marshal.SizeOf(StructureType);
            // Zeroing requires the block to be at least SizeOf(StructureType) bytes, and it runs
            // even when no data was present.
            Marshal.Copy(new byte[structureSize], 0, this.handle, structureSize);
        }

        /// <summary>
        /// Free the ``LocalAlloc`` memory. Here - instead of in `Clear()`, thereby + freeing the last internal handle after object becomes
        /// inaccessible.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [PrePrepareMethod]
        protected override bool ReleaseHandle() {
            // Fields owned by the structure must be released before the block itself, because
            // DestroyStructure reads them from it.
            if (this.StructureType != null && ContainsData)
                Marshal.DestroyStructure(this.handle, this.StructureType);

            bool res = base.ReleaseHandle();

            return res;
        }

        private void StructureToPtr_internal(T structure)
        {
            try { }
            finally
            {
                // fDeleteOld follows ContainsData, so the previous structure's owned memory is
                // released before it is overwritten, but never on the first fill. The finally
                // keeps the write and the flag in step.
                Marshal.StructureToPtr<T>(structure, this.handle, ContainsData);
                ContainsData = true;
            }
        }
    }
}
