/*
 * Keeps a native LIMLIC pointer as an opaque handle, and getCPtr is the only way its address
 * leaves the object.
 */
using System;
using System.Runtime.InteropServices;

namespace PrisaNix.NET {

public class SWIGTYPE_p_LIMLIC {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_LIMLIC(IntPtr cPtr, bool futureUse) {
    // futureUse is ignored, and the HandleRef ties the pointer to this wrapper.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_LIMLIC() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_LIMLIC obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
