/*
 * Wraps a native licensing library in one static class whose methods each forward to the
 * same-named extern in limanPINVOKE, passing ints and strings through and wrapping returned
 * pointers in handle objects. The named integer fields are filled during type initialization by
 * one native getter call each, so their values come from whichever native build is loaded. Handles
 * form a chain: lim_create_env yields the handle most pEnv parameters take, and the three license
 * creators, given that handle, yield the one most pLic parameters take. Results come back as int
 * status codes, strings, out parameters or caller-sized StringBuilder buffers.
 */
using System;

namespace PrisaNix.NET {
  /// <summary>
  /// Every field below is static readonly rather than const because its value is known only after a
  /// native call. As a result none of them can appear in a switch case label, an attribute argument
  /// or a default parameter value, and code testing a result must reference the field rather than a
  /// literal number. If limanLib cannot be loaded or lacks one of the getter exports, the failure
  /// surfaces as a TypeInitializationException wrapping the load error, and later accesses to these
  /// fields throw it again.
  /// </summary>
  public class liman {
    /// <summary>
    /// The version fields are read from the loaded native library when the type initializes, not
    /// fixed when this assembly is built. lim_get_verkey further down reports version numbers
    /// through out parameters at call time instead.
    /// </summary>
    public static readonly int LIMVER_MAJOR = limanPINVOKE.LIMVER_MAJOR_get();
    public static readonly int LIMVER_MINOR = limanPINVOKE.LIMVER_MINOR_get();
    public static readonly int LIMVER_RELEASE = limanPINVOKE.LIMVER_RELEASE_get();
    public static readonly int LIMVER_REVISION = limanPINVOKE.LIMVER_REVISION_get();
    /// <summary>
    /// Field initializers run in textual order during type initialization, one native call per
    /// field. Reordering them is harmless because no field reads another, but each still costs a
    /// separate native call.
    /// </summary>
    public static readonly int LIMPAR_NONE = limanPINVOKE.LIMPAR_NONE_get();
    public static readonly int LIMPAR_DEFAULT = limanPINVOKE.LIMPAR_DEFAULT_get();
    public static readonly int LIMPAR_ENCRYPT = limanPINVOKE.LIMPAR_ENCRYPT_get();
    public static readonly int LIMPAR_DECRYPT = limanPINVOKE.LIMPAR_DECRYPT_get();
    public static readonly int LIMPAR_PUBKEY = limanPINVOKE.LIMPAR_PUBKEY_get();
    public static readonly int LIMPAR_PRIVKEY = limanPINVOKE.LIMPAR_PRIVKEY_get();
    public static readonly int LIMPAR_CPUID = limanPINVOKE.LIMPAR_CPUID_get();
    public static readonly int LIMPAR_DISKID = limanPINVOKE.LIMPAR_DISKID_get();
    public static readonly int LIMPAR_HOSTNAME = limanPINVOKE.LIMPAR_HOSTNAME_get();
    public static readonly int LIMPAR_USERID = limanPINVOKE.LIMPAR_USERID_get();
    public static readonly int LIMPAR_DMI = limanPINVOKE.LIMPAR_DMI_get();
    public static readonly int LIMPAR_MACID = limanPINVOKE.LIMPAR_MACID_get();
    public static readonly int LIMPAR_MACID_2 = limanPINVOKE.LIMPAR_MACID_2_get();
    public static readonly int LIMPAR_MACID_3 = limanPINVOKE.LIMPAR_MACID_3_get();
    public static readonly int LIMPAR_MACID_4 = limanPINVOKE.LIMPAR_MACID_4_get();
    /// <summary>
    /// The LIMPAR_MAX_ fields and LIMPAR_NUM_FEATURE_SLOTS are plain runtime integers. When one
    /// sizes an output buffer, pass it to the StringBuilder constructor as the capacity, because
    /// the marshaller gives native code a buffer sized by Capacity, not by the current Length.
    /// </summary>
    public static readonly int LIMPAR_MAX_PATH = limanPINVOKE.LIMPAR_MAX_PATH_get();
    public static readonly int LIMPAR_MAX_CHARS_PER_LINE = limanPINVOKE.LIMPAR_MAX_CHARS_PER_LINE_get();
    public static readonly int LIMPAR_MAX_LIC_STRING_LEN = limanPINVOKE.LIMPAR_MAX_LIC_STRING_LEN_get();
    public static readonly int LIMPAR_NUMBER_OF_ERROR_CODES = limanPINVOKE.LIMPAR_NUMBER_OF_ERROR_CODES_get();
    public static readonly int LIMPAR_MAX_LENGTH_ERROR_MESSAGE = limanPINVOKE.LIMPAR_MAX_LENGTH_ERROR_MESSAGE_get();
    public static readonly int LIMPAR_NUM_FEATURE_SLOTS = limanPINVOKE.LIMPAR_NUM_FEATURE_SLOTS_get();
    public static readonly int LIMPAR_MAX_LEN_PRODUCTID = limanPINVOKE.LIMPAR_MAX_LEN_PRODUCTID_get();
    public static readonly int LIMPAR_MAX_LEN_UUID = limanPINVOKE.LIMPAR_MAX_LEN_UUID_get();
    public static readonly int LIMPAR_MAX_LEN_SERIAL = limanPINVOKE.LIMPAR_MAX_LEN_SERIAL_get();
    public static readonly int LIMPAR_MAX_LEN_HOSTID = limanPINVOKE.LIMPAR_MAX_LEN_HOSTID_get();
    public static readonly int LIMPAR_MAX_LEN_USERID = limanPINVOKE.LIMPAR_MAX_LEN_USERID_get();
    public static readonly int LIMPAR_MAX_LEN_LICID = limanPINVOKE.LIMPAR_MAX_LEN_LICID_get();
    /// <summary>
    /// Methods here report status either as an int return or through a pnErr out parameter. Since
    /// these codes arrive from the native side at runtime, compare results with the fields by name,
    /// and do not rely on their numeric order or spacing in C# logic.
    /// </summary>
    public static readonly int LIM_OK = limanPINVOKE.LIM_OK_get();
    public static readonly int LIMERR_FIRST_CARD = limanPINVOKE.LIMERR_FIRST_CARD_get();
    public static readonly int LIMERR_MEMORY = limanPINVOKE.LIMERR_MEMORY_get();
    public static readonly int LIMERR_FILE_NOT_FOUND = limanPINVOKE.LIMERR_FILE_NOT_FOUND_get();
    public static readonly int LIMERR_INVALID_NULL = limanPINVOKE.LIMERR_INVALID_NULL_get();
    public static readonly int LIMERR_INVALID_LICENSE = limanPINVOKE.LIMERR_INVALID_LICENSE_get();
    public static readonly int LIMERR_ENVAR_NOT_FOUND = limanPINVOKE.LIMERR_ENVAR_NOT_FOUND_get();
    public static readonly int LIMERR_LICENSE_EXPIRED = limanPINVOKE.LIMERR_LICENSE_EXPIRED_get();
    public static readonly int LIMERR_LICENSE_NOT_LOADED = limanPINVOKE.LIMERR_LICENSE_NOT_LOADED_get();
    public static readonly int LIMERR_INVALID_DOMAIN = limanPINVOKE.LIMERR_INVALID_DOMAIN_get();
    public static readonly int LIMERR_INVALID_PRODUCT_CODE = limanPINVOKE.LIMERR_INVALID_PRODUCT_CODE_get();
    public static readonly int LIMERR_INVALID_USER = limanPINVOKE.LIMERR_INVALID_USER_get();
    public static readonly int LIMERR_INVALID_PRODUCT_VERSION = limanPINVOKE.LIMERR_INVALID_PRODUCT_VERSION_get();
    public static readonly int LIMERR_INVALID_PLATFORM = limanPINVOKE.LIMERR_INVALID_PLATFORM_get();
    public static readonly int LIMERR_INVALID_ENVAR = limanPINVOKE.LIMERR_INVALID_ENVAR_get();
    public static readonly int LIMERR_INVALID_ENV = limanPINVOKE.LIMERR_INVALID_ENV_get();
    public static readonly int LIMERR_INVALID_INPUT = limanPINVOKE.LIMERR_INVALID_INPUT_get();
    public static readonly int LIMERR_UNABLE_TO_OPEN_FILE = limanPINVOKE.LIMERR_UNABLE_TO_OPEN_FILE_get();
    public static readonly int LIMERR_INVALID_LICENSE_FILE_NAME = limanPINVOKE.LIMERR_INVALID_LICENSE_FILE_NAME_get();
    public static readonly int LIMERR_OPERATION_FAILED = limanPINVOKE.LIMERR_OPERATION_FAILED_get();
    public static readonly int LIMERR_PRIVKEY_FILE_NOT_FOUND = limanPINVOKE.LIMERR_PRIVKEY_FILE_NOT_FOUND_get();
    public static readonly int LIMERR_PUBKEY_FILE_NOT_FOUND = limanPINVOKE.LIMERR_PUBKEY_FILE_NOT_FOUND_get();
    public static readonly int LIMERR_NOT_SUPPORTED = limanPINVOKE.LIMERR_NOT_SUPPORTED_get();
    public static readonly int LIMERR_INVALID_KEYLEN = limanPINVOKE.LIMERR_INVALID_KEYLEN_get();
    public static readonly int LIMERR_NOT_AVAILABLE = limanPINVOKE.LIMERR_NOT_AVAILABLE_get();
    public static readonly int LIMERR_INVALID_KEY = limanPINVOKE.LIMERR_INVALID_KEY_get();
    public static readonly int LIMERR_SHORT_KEY = limanPINVOKE.LIMERR_SHORT_KEY_get();
    public static readonly int LIMERR_BAD_ERRORCODE = limanPINVOKE.LIMERR_BAD_ERRORCODE_get();
    public static readonly int LIMERR_INTERNAL = limanPINVOKE.LIMERR_INTERNAL_get();
    public static readonly int LIMERR_ENV_NOT_READY = limanPINVOKE.LIMERR_ENV_NOT_READY_get();
    public static readonly int LIMERR_ALREADY_LOADED = limanPINVOKE.LIMERR_ALREADY_LOADED_get();
    public static readonly int LIMERR_SYSTEM = limanPINVOKE.LIMERR_SYSTEM_get();
    public static readonly int LIMERR_CLOCK_SETBACK = limanPINVOKE.LIMERR_CLOCK_SETBACK_get();
    public static readonly int LIMERR_INVALID_HOST = limanPINVOKE.LIMERR_INVALID_HOST_get();
    public static readonly int LIMERR_KEYS_NOT_LOADED = limanPINVOKE.LIMERR_KEYS_NOT_LOADED_get();
    public static readonly int LIMERR_PRIVKEY_FILE_EXISTS = limanPINVOKE.LIMERR_PRIVKEY_FILE_EXISTS_get();
    public static readonly int LIMERR_PUBKEY_FILE_EXISTS = limanPINVOKE.LIMERR_PUBKEY_FILE_EXISTS_get();
    public static readonly int LIMERR_KEYSIZE_MISMATCH_ENV = limanPINVOKE.LIMERR_KEYSIZE_MISMATCH_ENV_get();
    public static readonly int LIMERR_RANGE_TYPE_CODE = limanPINVOKE.LIMERR_RANGE_TYPE_CODE_get();
    public static readonly int LIMERR_RANGE_PRODUCT_CODE = limanPINVOKE.LIMERR_RANGE_PRODUCT_CODE_get();
    public static readonly int LIMERR_RANGE_MAJOR_VERSION = limanPINVOKE.LIMERR_RANGE_MAJOR_VERSION_get();
    public static readonly int LIMERR_RANGE_MINOR_VERSION = limanPINVOKE.LIMERR_RANGE_MINOR_VERSION_get();
    public static readonly int LIMERR_RANGE_SIZE_CODE = limanPINVOKE.LIMERR_RANGE_SIZE_CODE_get();
    public static readonly int LIMERR_RANGE_PLATFORM_CODE = limanPINVOKE.LIMERR_RANGE_PLATFORM_CODE_get();
    public static readonly int LIMERR_INVALID_HOSTMASK = limanPINVOKE.LIMERR_INVALID_HOSTMASK_get();
    public static readonly int LIMERR_BUFFER_TOO_LONG = limanPINVOKE.LIMERR_BUFFER_TOO_LONG_get();
    public static readonly int LIMERR_MKDIR_FAILED = limanPINVOKE.LIMERR_MKDIR_FAILED_get();
    public static readonly int LIMERR_PRIVKEY_NOT_LOADED = limanPINVOKE.LIMERR_PRIVKEY_NOT_LOADED_get();
    public static readonly int LIMERR_PUBKEY_NOT_LOADED = limanPINVOKE.LIMERR_PUBKEY_NOT_LOADED_get();
    public static readonly int LIMERR_FILE_TOO_SMALL = limanPINVOKE.LIMERR_FILE_TOO_SMALL_get();
    public static readonly int LIMERR_FILE_IO = limanPINVOKE.LIMERR_FILE_IO_get();
    public static readonly int LIMERR_INPUT_TOO_BIG = limanPINVOKE.LIMERR_INPUT_TOO_BIG_get();
    public static readonly int LIMERR_LAST_CARD = limanPINVOKE.LIMERR_LAST_CARD_get();
    public static readonly int LIMPAR_PLATFORM = limanPINVOKE.LIMPAR_PLATFORM_get();
    public static readonly int LIMPAR_CODE = limanPINVOKE.LIMPAR_CODE_get();
    public static readonly int LIMPAR_MAJORVER = limanPINVOKE.LIMPAR_MAJORVER_get();
    public static readonly int LIMPAR_MINORVER = limanPINVOKE.LIMPAR_MINORVER_get();
    public static readonly int LIMPAR_SIZE = limanPINVOKE.LIMPAR_SIZE_get();
    public static readonly int LIMPAR_TYPE = limanPINVOKE.LIMPAR_TYPE_get();
    public static readonly int LIMPAR_SEATS = limanPINVOKE.LIMPAR_SEATS_get();
    public static readonly int LIMPAR_EXPIRY = limanPINVOKE.LIMPAR_EXPIRY_get();
    public static readonly int LIMPAR_RESERVED = limanPINVOKE.LIMPAR_RESERVED_get();
    public static readonly int LIMPAR_FEATURE0 = limanPINVOKE.LIMPAR_FEATURE0_get();
    public static readonly int LIMPAR_FEATURE1 = limanPINVOKE.LIMPAR_FEATURE1_get();
    public static readonly int LIMPAR_FEATURE2 = limanPINVOKE.LIMPAR_FEATURE2_get();
    public static readonly int LIMPAR_FEATURE3 = limanPINVOKE.LIMPAR_FEATURE3_get();
    public static readonly int LIMPAR_SERIAL = limanPINVOKE.LIMPAR_SERIAL_get();
    public static readonly int LIMPAR_USERINFO = limanPINVOKE.LIMPAR_USERINFO_get();
    public static readonly int LIMPAR_HOSTID = limanPINVOKE.LIMPAR_HOSTID_get();
    public static readonly int LIMPROD_MAJOR_VER = limanPINVOKE.LIMPROD_MAJOR_VER_get();
    public static readonly int LIMPROD_MINOR_VER = limanPINVOKE.LIMPROD_MINOR_VER_get();
    /// <summary>
    /// Platform, size and type values are plain ints, so lim_load_lic and lim_set_licreq accept any
    /// integer for mPlatformId, mSizeId and mTypeId. The compiler will not catch a LIMSIZE_ value
    /// passed as a platform id; only the native status code can report it.
    /// </summary>
    public static readonly int LIMPLAT_WIN32X86 = limanPINVOKE.LIMPLAT_WIN32X86_get();
    public static readonly int LIMPLAT_LNX32X86 = limanPINVOKE.LIMPLAT_LNX32X86_get();
    public static readonly int LIMPLAT_OSX32X86 = limanPINVOKE.LIMPLAT_OSX32X86_get();
    public static readonly int LIMPLAT_SOL32X86 = limanPINVOKE.LIMPLAT_SOL32X86_get();
    public static readonly int LIMPLAT_SSPARC32 = limanPINVOKE.LIMPLAT_SSPARC32_get();
    public static readonly int LIMPLAT_WIN64X86 = limanPINVOKE.LIMPLAT_WIN64X86_get();
    public static readonly int LIMPLAT_LNX64X86 = limanPINVOKE.LIMPLAT_LNX64X86_get();
    public static readonly int LIMPLAT_OSX64X86 = limanPINVOKE.LIMPLAT_OSX64X86_get();
    public static readonly int LIMPLAT_SOL64X86 = limanPINVOKE.LIMPLAT_SOL64X86_get();
    public static readonly int LIMPLAT_SSPARC64 = limanPINVOKE.LIMPLAT_SSPARC64_get();
    public static readonly int LIMPLAT_MINGW32 = limanPINVOKE.LIMPLAT_MINGW32_get();
    public static readonly int LIMPLAT_MINGW64 = limanPINVOKE.LIMPLAT_MINGW64_get();
    public static readonly int LIMSIZE_DEMO = limanPINVOKE.LIMSIZE_DEMO_get();
    public static readonly int LIMSIZE_STANDARD = limanPINVOKE.LIMSIZE_STANDARD_get();
    public static readonly int LIMSIZE_EXTENDED = limanPINVOKE.LIMSIZE_EXTENDED_get();
    public static readonly int LIMTYPE_EDUCATIONAL = limanPINVOKE.LIMTYPE_EDUCATIONAL_get();
    public static readonly int LIMTYPE_COMMERCIAL = limanPINVOKE.LIMTYPE_COMMERCIAL_get();
    public static readonly int LIMTYPE_DEVELOPMENT = limanPINVOKE.LIMTYPE_DEVELOPMENT_get();
    /// <summary>
    /// Eight LIMOPT_FEATURE fields are exposed, numbered 0 to 7, each from its own native getter
    /// like the rest.
    /// </summary>
    public static readonly int LIMOPT_FEATURE_0 = limanPINVOKE.LIMOPT_FEATURE_0_get();
    public static readonly int LIMOPT_FEATURE_1 = limanPINVOKE.LIMOPT_FEATURE_1_get();
    public static readonly int LIMOPT_FEATURE_2 = limanPINVOKE.LIMOPT_FEATURE_2_get();
    public static readonly int LIMOPT_FEATURE_3 = limanPINVOKE.LIMOPT_FEATURE_3_get();
    public static readonly int LIMOPT_FEATURE_4 = limanPINVOKE.LIMOPT_FEATURE_4_get();
    public static readonly int LIMOPT_FEATURE_5 = limanPINVOKE.LIMOPT_FEATURE_5_get();
    public static readonly int LIMOPT_FEATURE_6 = limanPINVOKE.LIMOPT_FEATURE_6_get();
    public static readonly int LIMOPT_FEATURE_7 = limanPINVOKE.LIMOPT_FEATURE_7_get();

  /// <summary>
  /// Returns null, not a wrapper around a zero pointer, when native creation fails, so check for
  /// null before passing the result to any pEnv parameter. The marshaller assigns pnErr on every
  /// normal return, so the native status is available whether or not a handle came back. nKeySize
  /// and nHashSize pass through without any check in this layer.
  /// </summary>
  public static SWIGTYPE_p_LIMENV lim_create_env(int nKeySize, int nHashSize, out int pnErr) {
    IntPtr cPtr = limanPINVOKE.lim_create_env(nKeySize, nHashSize, out pnErr);
    // IntPtr.Zero maps to null so a failed creation shows up as a null reference. Any other
    // pointer gets a new handle object on each call, so two calls never share a wrapper even if
    // the native side returned the same address.
    SWIGTYPE_p_LIMENV ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_LIMENV(cPtr, false);
    return ret;
  }

  /// <summary>
  /// lim_free_lic takes a pointer-to-pointer handle of type SWIGTYPE_p_p_LIMLIC, while
  /// lim_delete_lic takes the license handle itself. The creators in this class return the
  /// single-pointer type, so their result fits lim_delete_lic directly, and lim_free_lic needs a
  /// pointer-to-pointer handle obtained separately.
  /// </summary>
  public static int lim_free_lic(SWIGTYPE_p_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_free_lic(SWIGTYPE_p_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_delete_lic(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_delete_lic(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  /// <summary>
  /// The environment pair follows the same split: lim_free_env takes SWIGTYPE_p_p_LIMENV and
  /// lim_delete_env takes the SWIGTYPE_p_LIMENV that lim_create_env returns.
  /// </summary>
  public static int lim_free_env(SWIGTYPE_p_p_LIMENV pEnv) {
    int ret = limanPINVOKE.lim_free_env(SWIGTYPE_p_p_LIMENV.getCPtr(pEnv));
    return ret;
  }

  public static int lim_delete_env(SWIGTYPE_p_LIMENV pEnv) {
    int ret = limanPINVOKE.lim_delete_env(SWIGTYPE_p_LIMENV.getCPtr(pEnv));
    return ret;
  }

  /// <summary>
  /// Argument order is checked only by type. After the handle come szProductCode, then seven ints
  /// from mPlatformId to nExpiration, then pcFeatures and four more strings, then nHostIdMask.
  /// Swapping two of the ints or two of the strings still compiles and reaches native code as
  /// written.
  /// </summary>
  public static int lim_load_lic(SWIGTYPE_p_LIMLIC pLic, string szProductCode, int mPlatformId, int nMajorVersion, int nMinorVersion, int mSizeId, int mTypeId, int nUsers, int nExpiration, string pcFeatures, string szSerial, string szUUID, string szHost, string szUserId, int nHostIdMask) {
    int ret = limanPINVOKE.lim_load_lic(SWIGTYPE_p_LIMLIC.getCPtr(pLic), szProductCode, mPlatformId, nMajorVersion, nMinorVersion, mSizeId, mTypeId, nUsers, nExpiration, pcFeatures, szSerial, szUUID, szHost, szUserId, nHostIdMask);
    return ret;
  }

  /// <summary>
  /// Takes mPlatformId before szProductCode, the reverse of lim_load_lic, and has no user, expiry,
  /// feature or host arguments. When adapting a lim_load_lic call to this method, reorder the first
  /// two values.
  /// </summary>
  public static int lim_set_licreq(SWIGTYPE_p_LIMLIC pLic, int mPlatformId, string szProductCode, int nMajorVersion, int nMinorVersion, int mSizeId, int mTypeId) {
    int ret = limanPINVOKE.lim_set_licreq(SWIGTYPE_p_LIMLIC.getCPtr(pLic), mPlatformId, szProductCode, nMajorVersion, nMinorVersion, mSizeId, mTypeId);
    return ret;
  }

  /// <summary>
  /// Follows the same null-on-failure and pnErr contract as lim_create_env and needs a pEnv from
  /// that call. The path in szKeyFile goes to the native side unchanged.
  /// </summary>
  public static SWIGTYPE_p_LIMLIC lim_create_lic_fromfile(SWIGTYPE_p_LIMENV pEnv, string szKeyFile, out int pnErr) {
    IntPtr cPtr = limanPINVOKE.lim_create_lic_fromfile(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szKeyFile, out pnErr);
    SWIGTYPE_p_LIMLIC ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_LIMLIC(cPtr, false);
    return ret;
  }

  /// <summary>
  /// szKey is a StringBuilder rather than a string, so the marshaller copies its contents in and
  /// copies the native buffer back after the call. Whatever the native side leaves there replaces
  /// the builder's contents, and its Capacity bounds how much can be written.
  /// </summary>
  public static SWIGTYPE_p_LIMLIC lim_create_lic_fromkey(SWIGTYPE_p_LIMENV pEnv, System.Text.StringBuilder szKey, out int pnErr) {
    IntPtr cPtr = limanPINVOKE.lim_create_lic_fromkey(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szKey, out pnErr);
    SWIGTYPE_p_LIMLIC ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_LIMLIC(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Takes only an environment and produces a license handle, with the same null-on-failure
  /// contract as the other creators. The returned handle is the pLic that lim_load_lic,
  /// lim_set_licreq and lim_copy_str2lic accept.
  /// </summary>
  public static SWIGTYPE_p_LIMLIC lim_create_lic(SWIGTYPE_p_LIMENV pEnv, out int pnErr) {
    IntPtr cPtr = limanPINVOKE.lim_create_lic(SWIGTYPE_p_LIMENV.getCPtr(pEnv), out pnErr);
    SWIGTYPE_p_LIMLIC ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_LIMLIC(cPtr, false);
    return ret;
  }

  /// <summary>
  /// lim_write_lickey and lim_write_lickey_carr share one signature, so calling the wrong one is
  /// not a compile error. Each binds to its own native export.
  /// </summary>
  public static int lim_write_lickey(SWIGTYPE_p_LIMLIC pLic, string szKeyFile) {
    int ret = limanPINVOKE.lim_write_lickey(SWIGTYPE_p_LIMLIC.getCPtr(pLic), szKeyFile);
    return ret;
  }

  public static int lim_write_lickey_carr(SWIGTYPE_p_LIMLIC pLic, string szKeyFile) {
    int ret = limanPINVOKE.lim_write_lickey_carr(SWIGTYPE_p_LIMLIC.getCPtr(pLic), szKeyFile);
    return ret;
  }

  /// <summary>
  /// szPlainText is marshalled with the default ANSI character set, so characters outside that set
  /// may not survive the trip. This method works from the environment handle, not a license.
  /// </summary>
  public static int lim_write_secretmsg(SWIGTYPE_p_LIMENV pEnv, string szPlainText, string szSecretMsgFile) {
    int ret = limanPINVOKE.lim_write_secretmsg(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPlainText, szSecretMsgFile);
    return ret;
  }

  /// <summary>
  /// Unlike lim_copy_lic2str, which fills a caller-sized StringBuilder and returns a status, this
  /// returns text directly and has no status code. A failure can only show in the returned value.
  /// </summary>
  public static string lim_get_lickey(SWIGTYPE_p_LIMLIC pLic) {
    string ret = limanPINVOKE.lim_get_lickey(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  /// <summary>
  /// Needs no environment or license handle: it takes a path and fills szKey. Set the builder's
  /// Capacity before the call, because that sizes the native buffer.
  /// </summary>
  public static int lim_fget_lickey(string szKeyFile, System.Text.StringBuilder szKey) {
    int ret = limanPINVOKE.lim_fget_lickey(szKeyFile, szKey);
    return ret;
  }

  /// <summary>
  /// pachBufferOut receives the output, and pnBytesOut the count of chars written. nDirection
  /// takes the LIMPAR_ENCRYPT or LIMPAR_DECRYPT values.
  /// </summary>
  public static int lim_exd_bstream(SWIGTYPE_p_LIMENV pEnv, string pachBufferIn, int nBytesIn, System.Text.StringBuilder pachBufferOut, out int pnBytesOut, int nDirection) {
    int ret = limanPINVOKE.lim_exd_bstream(SWIGTYPE_p_LIMENV.getCPtr(pEnv), pachBufferIn, nBytesIn, pachBufferOut, out pnBytesOut, nDirection);
    return ret;
  }

  /// <summary>
  /// Three separate output buffers, each of which needs its own capacity set beforehand. The P and
  /// Q outputs share their names with the two string parameters of lim_load_private_key.
  /// </summary>
  public static int lim_get_keypair(SWIGTYPE_p_LIMENV pEnv, System.Text.StringBuilder szP, System.Text.StringBuilder szQ, System.Text.StringBuilder szN) {
    int ret = limanPINVOKE.lim_get_keypair(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szP, szQ, szN);
    return ret;
  }

  /// <summary>
  /// lim_new_keypair acts on an existing environment. lim_gen_keypair and lim_gen_keypair_ecp below
  /// take no pEnv, so they run without any handle and report only an int.
  /// </summary>
  public static int lim_new_keypair(SWIGTYPE_p_LIMENV pEnv, int nKeySize) {
    int ret = limanPINVOKE.lim_new_keypair(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nKeySize);
    return ret;
  }

  /// <summary>
  /// nSeed and szProductCode pass straight through. Nothing here validates nKeySize, so a size the
  /// native side rejects comes back only as the returned status.
  /// </summary>
  public static int lim_gen_keypair(int nKeySize, int nSeed, string szProductCode) {
    int ret = limanPINVOKE.lim_gen_keypair(nKeySize, nSeed, szProductCode);
    return ret;
  }

  public static int lim_gen_keypair_ecp(int nKeySize, int nSeed) {
    int ret = limanPINVOKE.lim_gen_keypair_ecp(nKeySize, nSeed);
    return ret;
  }

  /// <summary>
  /// lim_write_keypair and lim_write_keypair_carr share one signature and differ only in the export
  /// they bind, like the lickey pair above.
  /// </summary>
  public static int lim_write_keypair(SWIGTYPE_p_LIMENV pEnv, string szPrivateKeyFile, string szPublicKeyFile) {
    int ret = limanPINVOKE.lim_write_keypair(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPrivateKeyFile, szPublicKeyFile);
    return ret;
  }

  public static int lim_write_keypair_carr(SWIGTYPE_p_LIMENV pEnv, string szPrivateKeyFile, string szPublicKeyFile) {
    int ret = limanPINVOKE.lim_write_keypair_carr(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPrivateKeyFile, szPublicKeyFile);
    return ret;
  }

  /// <summary>
  /// The lim_read_ methods take file paths, while lim_load_public_key and lim_load_private_key
  /// below take string values directly. All four act on the same pEnv.
  /// </summary>
  public static int lim_read_public_key(SWIGTYPE_p_LIMENV pEnv, string szPublicKeyFile) {
    int ret = limanPINVOKE.lim_read_public_key(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPublicKeyFile);
    return ret;
  }

  public static int lim_read_private_key(SWIGTYPE_p_LIMENV pEnv, string szPrivateKeyFile) {
    int ret = limanPINVOKE.lim_read_private_key(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPrivateKeyFile);
    return ret;
  }

  /// <summary>
  /// nHashSize is passed as a plain int and is not derived from szHash.Capacity, so the caller has
  /// to keep the two consistent.
  /// </summary>
  public static int lim_hash_file(string szKeyFile, System.Text.StringBuilder szHash, int nHashSize) {
    int ret = limanPINVOKE.lim_hash_file(szKeyFile, szHash, nHashSize);
    return ret;
  }

  public static int lim_load_public_key(SWIGTYPE_p_LIMENV pEnv, string szPublicKey) {
    int ret = limanPINVOKE.lim_load_public_key(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPublicKey);
    return ret;
  }

  public static int lim_load_private_key(SWIGTYPE_p_LIMENV pEnv, string szPrivateKeyP, string szPrivateKeyQ) {
    int ret = limanPINVOKE.lim_load_private_key(SWIGTYPE_p_LIMENV.getCPtr(pEnv), szPrivateKeyP, szPrivateKeyQ);
    return ret;
  }

  public static int lim_set_rsa_dir(SWIGTYPE_p_LIMENV pEnv, int nFlag) {
    int ret = limanPINVOKE.lim_set_rsa_dir(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nFlag);
    return ret;
  }

  public static int lim_parse_keypair(SWIGTYPE_p_LIMENV pEnv) {
    int ret = limanPINVOKE.lim_parse_keypair(SWIGTYPE_p_LIMENV.getCPtr(pEnv));
    return ret;
  }

  /// <summary>
  /// Returns an int, not a bool, and the wrapper does no conversion, so test the value as the
  /// native side defines it.
  /// </summary>
  public static int lim_keys_loaded(SWIGTYPE_p_LIMENV pEnv) {
    int ret = limanPINVOKE.lim_keys_loaded(SWIGTYPE_p_LIMENV.getCPtr(pEnv));
    return ret;
  }

  /// <summary>
  /// lim_copy_lic2str and lim_copy_str2lic put the source first: the license before the buffer in
  /// one, the string before the license in the other. Swapping them does not compile, because the
  /// types differ.
  /// </summary>
  public static int lim_copy_lic2str(SWIGTYPE_p_LIMLIC pLic, System.Text.StringBuilder szKey) {
    int ret = limanPINVOKE.lim_copy_lic2str(SWIGTYPE_p_LIMLIC.getCPtr(pLic), szKey);
    return ret;
  }

  public static int lim_copy_str2lic(string szBuffer, SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_copy_str2lic(szBuffer, SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  /// <summary>
  /// szBuf receives the printed form, and its Capacity must be set before the call.
  /// </summary>
  public static int lim_print_lic(SWIGTYPE_p_LIMLIC pLic, System.Text.StringBuilder szBuf) {
    int ret = limanPINVOKE.lim_print_lic(SWIGTYPE_p_LIMLIC.getCPtr(pLic), szBuf);
    return ret;
  }

  /// <summary>
  /// pachBufferIn is a native pointer handle, not a managed byte array, so managed bytes cannot be
  /// passed here without first being placed in native memory. nBytesIn is forwarded unchanged as
  /// the length.
  /// </summary>
  public static string lim_base16(SWIGTYPE_p_unsigned_char pachBufferIn, int nBytesIn) {
    string ret = limanPINVOKE.lim_base16(SWIGTYPE_p_unsigned_char.getCPtr(pachBufferIn), nBytesIn);
    return ret;
  }

  /// <summary>
  /// nHostIdMask here has the same name as the last argument of lim_load_lic and is forwarded
  /// unchanged.
  /// </summary>
  public static int lim_get_hostid(System.Text.StringBuilder szHostId, int nHostIdMask) {
    int ret = limanPINVOKE.lim_get_hostid(szHostId, nHostIdMask);
    return ret;
  }

  /// <summary>
  /// nId is forwarded without any range check in this layer. An out-of-range id can surface only
  /// through the returned status.
  /// </summary>
  public static int lim_get_macid(System.Text.StringBuilder szMacId, int nId) {
    int ret = limanPINVOKE.lim_get_macid(szMacId, nId);
    return ret;
  }

  public static int lim_get_cpuid(System.Text.StringBuilder szCpuId) {
    int ret = limanPINVOKE.lim_get_cpuid(szCpuId);
    return ret;
  }

  /// <summary>
  /// szUserId receives the login name; size it from LIMPAR_MAX_LEN_USERID.
  /// </summary>
  public static int lim_get_userid(System.Text.StringBuilder szUserId) {
    int ret = limanPINVOKE.lim_get_userid(szUserId);
    return ret;
  }

  public static int lim_get_dmiuuid(System.Text.StringBuilder szDMI) {
    int ret = limanPINVOKE.lim_get_dmiuuid(szDMI);
    return ret;
  }

  /// <summary>
  /// Takes and returns a string with no handle and no status code, so input the native side cannot
  /// handle can show only in the returned value.
  /// </summary>
  public static string lim_canonical_uuid(string szUUID) {
    string ret = limanPINVOKE.lim_canonical_uuid(szUUID);
    return ret;
  }

  /// <summary>
  /// nLen is not checked against szRandKey.Capacity here. The buffer the native side receives is
  /// sized by the capacity alone.
  /// </summary>
  public static int lim_gen_rkey(SWIGTYPE_p_LIMENV pEnv, int nSeed, int nLen, int nBase, System.Text.StringBuilder szRandKey) {
    int ret = limanPINVOKE.lim_gen_rkey(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nSeed, nLen, nBase, szRandKey);
    return ret;
  }

  public static int lim_gen_uuid(SWIGTYPE_p_LIMENV pEnv, int nSeed, System.Text.StringBuilder szRandUUID) {
    int ret = limanPINVOKE.lim_gen_uuid(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nSeed, szRandUUID);
    return ret;
  }

  public static int lim_gen_product_id(SWIGTYPE_p_LIMENV pEnv, int nSeed, System.Text.StringBuilder szRandProductId) {
    int ret = limanPINVOKE.lim_gen_product_id(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nSeed, szRandProductId);
    return ret;
  }

  /// <summary>
  /// lim_get_hash16, lim_get_hash12 and lim_get_hash8 share one signature and differ only in the
  /// native export they call. Size szBuf for whichever output the chosen export writes.
  /// </summary>
  public static int lim_get_hash16(string pachBufferIn, int nBytesIn, System.Text.StringBuilder szBuf) {
    int ret = limanPINVOKE.lim_get_hash16(pachBufferIn, nBytesIn, szBuf);
    return ret;
  }

  public static int lim_get_hash12(string pachBufferIn, int nBytesIn, System.Text.StringBuilder szBuf) {
    int ret = limanPINVOKE.lim_get_hash12(pachBufferIn, nBytesIn, szBuf);
    return ret;
  }

  public static int lim_get_hash8(string pachBufferIn, int nBytesIn, System.Text.StringBuilder szBuf) {
    int ret = limanPINVOKE.lim_get_hash8(pachBufferIn, nBytesIn, szBuf);
    return ret;
  }

  /// <summary>
  /// pachHash receives the digest as hex; size it for nHashBits / 4 characters.
  /// </summary>
  public static int lim_get_sha(string pachBufferIn, int nBytesIn, System.Text.StringBuilder pachHash, int nHashBits) {
    // For nHashBits 256, the rule above gives 256 / 4 = 64 characters of capacity. nHashBits is
    // not checked against pachHash.Capacity in this layer.
    int ret = limanPINVOKE.lim_get_sha(pachBufferIn, nBytesIn, pachHash, nHashBits);
    return ret;
  }

  /// <summary>
  /// Unlike lim_get_sha, this takes no bit count, so pachHash must be sized for whatever the
  /// license digest produces.
  /// </summary>
  public static int lim_get_licsha(SWIGTYPE_p_LIMLIC pLic, System.Text.StringBuilder pachHash) {
    int ret = limanPINVOKE.lim_get_licsha(SWIGTYPE_p_LIMLIC.getCPtr(pLic), pachHash);
    return ret;
  }

  /// <summary>
  /// All four out ints are assigned by the marshaller on return, and szBuild needs its capacity set
  /// before the call.
  /// </summary>
  public static int lim_get_verkey(out int pnMajor, out int pnMinor, out int pnRelease, out int pnRevision, System.Text.StringBuilder szBuild) {
    int ret = limanPINVOKE.lim_get_verkey(out pnMajor, out pnMinor, out pnRelease, out pnRevision, szBuild);
    return ret;
  }

  public static int lim_get_verstr(System.Text.StringBuilder szVer) {
    int ret = limanPINVOKE.lim_get_verstr(szVer);
    return ret;
  }

  /// <summary>
  /// Returns nothing, so there is no status to check. nErr is forwarded without validation.
  /// </summary>
  public static void lim_set_lasterr(SWIGTYPE_p_LIMENV pEnv, int nErr) {
    limanPINVOKE.lim_set_lasterr(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nErr);
  }

  public static string lim_errctx(SWIGTYPE_p_LIMENV pEnv) {
    string ret = limanPINVOKE.lim_errctx(SWIGTYPE_p_LIMENV.getCPtr(pEnv));
    return ret;
  }

  public static string lim_errmacro(SWIGTYPE_p_LIMENV pEnv, int nErrCode) {
    string ret = limanPINVOKE.lim_errmacro(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nErrCode);
    return ret;
  }

  public static string lim_errmsg(SWIGTYPE_p_LIMENV pEnv, int nErrCode) {
    string ret = limanPINVOKE.lim_errmsg(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nErrCode);
    return ret;
  }

  /// <summary>
  /// Takes the same inputs as lim_errmsg but writes into szBuf and returns a status instead of
  /// returning the text.
  /// </summary>
  public static int lim_get_errmsg(SWIGTYPE_p_LIMENV pEnv, int nErrCode, System.Text.StringBuilder szBuf) {
    int ret = limanPINVOKE.lim_get_errmsg(SWIGTYPE_p_LIMENV.getCPtr(pEnv), nErrCode, szBuf);
    return ret;
  }

  /// <summary>
  /// The accessors from here through lim_size_id each return a single int or string with no
  /// separate status channel, so an error can only surface through the returned value itself.
  /// </summary>
  public static int lim_platform_id(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_platform_id(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static string lim_product_id(SWIGTYPE_p_LIMLIC pLic) {
    string ret = limanPINVOKE.lim_product_id(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_days_to_expiry(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_days_to_expiry(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_major_version(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_major_version(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_minor_version(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_minor_version(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_type_id(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_type_id(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_size_id(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_size_id(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  /// <summary>
  /// idSlot and nMask are separate ints passed unchanged. Nothing here checks idSlot against
  /// LIMPAR_NUM_FEATURE_SLOTS.
  /// </summary>
  public static int lim_has_feature(SWIGTYPE_p_LIMLIC pLic, int idSlot, int nMask) {
    int ret = limanPINVOKE.lim_has_feature(SWIGTYPE_p_LIMLIC.getCPtr(pLic), idSlot, nMask);
    return ret;
  }

  public static string lim_lic_id(SWIGTYPE_p_LIMLIC pLic) {
    string ret = limanPINVOKE.lim_lic_id(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  /// <summary>
  /// lim_is_verified, lim_assert_valid, lim_sign_lic and lim_veri_lic each take only the license
  /// handle and return an int, so no key or environment is passed at the call.
  /// </summary>
  public static int lim_is_verified(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_is_verified(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_assert_valid(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_assert_valid(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_sign_lic(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_sign_lic(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  public static int lim_veri_lic(SWIGTYPE_p_LIMLIC pLic) {
    int ret = limanPINVOKE.lim_veri_lic(SWIGTYPE_p_LIMLIC.getCPtr(pLic));
    return ret;
  }

  /// <summary>
  /// Takes three strings and no handle. The input and output file names are independent arguments,
  /// so the same path can be passed for both at the caller's own risk.
  /// </summary>
  public static int lim_st_encode(string szBMPFile, string szSecretText, string szBMPFileOut) {
    int ret = limanPINVOKE.lim_st_encode(szBMPFile, szSecretText, szBMPFileOut);
    return ret;
  }

  /// <summary>
  /// Returns text and a status together. Check pnErr, because the returned string carries no status
  /// of its own.
  /// </summary>
  public static string lim_st_decode(string szBMPFileOut, string szOutputFile, out int pnErr) {
    string ret = limanPINVOKE.lim_st_decode(szBMPFileOut, szOutputFile, out pnErr);
    return ret;
  }

  /// <summary>
  /// outbuffer receives the result, and outbytes, a native int handle, the count. Both base64
  /// calls return void.
  /// </summary>
  public static void lim_b64_decode(string inbuffer, int inbytes, System.Text.StringBuilder outbuffer, SWIGTYPE_p_int outbytes) {
    // inbytes is forwarded unchanged, and outbuffer's Capacity sizes the native buffer, so set it
    // before the call.
    limanPINVOKE.lim_b64_decode(inbuffer, inbytes, outbuffer, SWIGTYPE_p_int.getCPtr(outbytes));
  }

  /// <summary>
  /// Mirrors lim_b64_decode with the same four arguments and the same buffer and count handling.
  /// </summary>
  public static void lim_b64_encode(string inbuffer, int inbytes, System.Text.StringBuilder outbuffer, SWIGTYPE_p_int outbytes) {
    limanPINVOKE.lim_b64_encode(inbuffer, inbytes, outbuffer, SWIGTYPE_p_int.getCPtr(outbytes));
  }

}
}
