/*
 * Declares the platform-invoke bindings to the native limanLib library that the liman class calls.
 * Each extern binds through its EntryPoint string to a CSharp_-prefixed export, and its parameters
 * are named only by position. Native objects travel as HandleRef, status as int, text as string or
 * StringBuilder, and scalar outputs as out int. The argument-free getters at the end are each
 * called once, from liman's field initializers, during that class's type initialization.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The class holds no state, only extern declarations. No attribute sets CallingConvention or
/// CharSet, so every binding uses the defaults: the Winapi calling convention and ANSI string
/// marshalling.
/// </summary>
public class limanPINVOKE {

  /// <summary>
  /// The library name has no extension; the runtime applies its platform's naming rules when
  /// probing. The library loads on the first call to an extern, and a missing export raises
  /// EntryPointNotFoundException only when that particular method is first called.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_create_env")]
  public static extern IntPtr lim_create_env(int jarg1, int jarg2, out int jarg3);

  /// <summary>
  /// The free and delete pairs differ only in the native pointer type the public wrapper passes in.
  /// This layer treats both as an opaque HandleRef, so the compiler cannot catch a handle passed to
  /// the wrong one.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_free_lic")]
  public static extern int lim_free_lic(HandleRef jarg1);

  /// <summary>
  /// HandleRef carries both the native pointer and its wrapper object, and the marshaller keeps
  /// that wrapper reachable until the call returns, so the garbage collector cannot reclaim it
  /// mid-call.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_delete_lic")]
  public static extern int lim_delete_lic(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_free_env")]
  public static extern int lim_free_env(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_delete_env")]
  public static extern int lim_delete_env(HandleRef jarg1);

  /// <summary>
  /// Fifteen positional parameters: the handle, a string, seven ints, five strings and a final int.
  /// Because they are named jarg1 to jarg15, check their order against liman.lim_load_lic; the
  /// marshaller converts each argument by its declared type and ignores names.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_load_lic")]
  public static extern int lim_load_lic(HandleRef jarg1, string jarg2, int jarg3, int jarg4, int jarg5, int jarg6, int jarg7, int jarg8, int jarg9, string jarg10, string jarg11, string jarg12, string jarg13, string jarg14, int jarg15);

  /// <summary>
  /// Here jarg2 is the platform int and jarg3 the product string, whereas lim_load_lic has the
  /// string at jarg2, so the two declarations are not interchangeable.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_set_licreq")]
  public static extern int lim_set_licreq(HandleRef jarg1, int jarg2, string jarg3, int jarg4, int jarg5, int jarg6, int jarg7);

  /// <summary>
  /// Returns a raw IntPtr rather than a handle object; liman turns IntPtr.Zero into null and wraps
  /// any other value. jarg3 is the status out parameter.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_create_lic_fromfile")]
  public static extern IntPtr lim_create_lic_fromfile(HandleRef jarg1, string jarg2, out int jarg3);

  /// <summary>
  /// The StringBuilder is marshalled in and out: its contents go to native code and the buffer is
  /// copied back, with Capacity fixing the buffer size.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_create_lic_fromkey")]
  public static extern IntPtr lim_create_lic_fromkey(HandleRef jarg1, System.Text.StringBuilder jarg2, out int jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_create_lic")]
  public static extern IntPtr lim_create_lic(HandleRef jarg1, out int jarg2);

  /// <summary>
  /// lim_write_lickey and lim_write_lickey_carr below share one signature. Only the EntryPoint
  /// string tells them apart, so take care when editing either attribute.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_write_lickey")]
  public static extern int lim_write_lickey(HandleRef jarg1, string jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_write_lickey_carr")]
  public static extern int lim_write_lickey_carr(HandleRef jarg1, string jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_write_secretmsg")]
  public static extern int lim_write_secretmsg(HandleRef jarg1, string jarg2, string jarg3);

  /// <summary>
  /// The return type is string, so the marshaller converts the native character pointer into a
  /// managed string on return.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_lickey")]
  public static extern string lim_get_lickey(HandleRef jarg1);

  /// <summary>
  /// Takes no HandleRef; jarg1 is a path and jarg2 a caller-sized output buffer.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_fget_lickey")]
  public static extern int lim_fget_lickey(string jarg1, System.Text.StringBuilder jarg2);

  /// <summary>
  /// The output buffer is a StringBuilder that the native side fills; the count of chars written
  /// comes back through the out int.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_exd_bstream")]
  public static extern int lim_exd_bstream(HandleRef jarg1, string jarg2, int jarg3, System.Text.StringBuilder jarg4, out int jarg5, int jarg6);

  /// <summary>
  /// Three independent output buffers, each copied back after the call and each sized by its own
  /// Capacity.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_keypair")]
  public static extern int lim_get_keypair(HandleRef jarg1, System.Text.StringBuilder jarg2, System.Text.StringBuilder jarg3, System.Text.StringBuilder jarg4);

  [DllImport("limanLib", EntryPoint="CSharp_lim_new_keypair")]
  public static extern int lim_new_keypair(HandleRef jarg1, int jarg2);

  /// <summary>
  /// lim_gen_keypair and lim_gen_keypair_ecp take no HandleRef, unlike lim_new_keypair above, and
  /// so need no environment.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_gen_keypair")]
  public static extern int lim_gen_keypair(int jarg1, int jarg2, string jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_gen_keypair_ecp")]
  public static extern int lim_gen_keypair_ecp(int jarg1, int jarg2);

  /// <summary>
  /// The two keypair writers share one signature and differ only by EntryPoint, like the lickey
  /// writers.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_write_keypair")]
  public static extern int lim_write_keypair(HandleRef jarg1, string jarg2, string jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_write_keypair_carr")]
  public static extern int lim_write_keypair_carr(HandleRef jarg1, string jarg2, string jarg3);

  /// <summary>
  /// The read bindings take a file path as jarg2, while the load bindings further down take string
  /// values; all four take the environment as jarg1.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_read_public_key")]
  public static extern int lim_read_public_key(HandleRef jarg1, string jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_read_private_key")]
  public static extern int lim_read_private_key(HandleRef jarg1, string jarg2);

  /// <summary>
  /// jarg3 is a plain int passed beside the buffer and is not tied to jarg2's Capacity by the
  /// marshaller.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_hash_file")]
  public static extern int lim_hash_file(string jarg1, System.Text.StringBuilder jarg2, int jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_load_public_key")]
  public static extern int lim_load_public_key(HandleRef jarg1, string jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_load_private_key")]
  public static extern int lim_load_private_key(HandleRef jarg1, string jarg2, string jarg3);

  /// <summary>
  /// jarg2 is an unchecked int forwarded as-is.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_set_rsa_dir")]
  public static extern int lim_set_rsa_dir(HandleRef jarg1, int jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_parse_keypair")]
  public static extern int lim_parse_keypair(HandleRef jarg1);

  /// <summary>
  /// Returns a raw int, with no bool marshalling applied.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_keys_loaded")]
  public static extern int lim_keys_loaded(HandleRef jarg1);

  /// <summary>
  /// The handle comes first here, but second in lim_copy_str2lic below; each order follows its copy
  /// direction.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_copy_lic2str")]
  public static extern int lim_copy_lic2str(HandleRef jarg1, System.Text.StringBuilder jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_copy_str2lic")]
  public static extern int lim_copy_str2lic(string jarg1, HandleRef jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_print_lic")]
  public static extern int lim_print_lic(HandleRef jarg1, System.Text.StringBuilder jarg2);

  /// <summary>
  /// jarg1 is a HandleRef even though it addresses a byte buffer rather than an object, so the
  /// marshaller passes the pointer it contains without copying any bytes.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_base16")]
  public static extern string lim_base16(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The host, MAC and CPU identifier bindings all write into a caller-sized StringBuilder, and the
  /// first two also take an int selector.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_hostid")]
  public static extern int lim_get_hostid(System.Text.StringBuilder jarg1, int jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_get_macid")]
  public static extern int lim_get_macid(System.Text.StringBuilder jarg1, int jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_get_cpuid")]
  public static extern int lim_get_cpuid(System.Text.StringBuilder jarg1);

  /// <summary>
  /// The identifier is written into the caller's StringBuilder, sized from
  /// LIMPAR_MAX_LEN_USERID.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_userid")]
  public static extern int lim_get_userid(System.Text.StringBuilder jarg1);

  /// <summary>
  /// Another caller-sized StringBuilder output, with no handle argument.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_dmiuuid")]
  public static extern int lim_get_dmiuuid(System.Text.StringBuilder jarg1);

  /// <summary>
  /// Converts a string to a string with no status channel.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_canonical_uuid")]
  public static extern string lim_canonical_uuid(string jarg1);

  /// <summary>
  /// jarg2 to jarg4 are three consecutive ints, so swapping them compiles silently; the order must
  /// match liman.lim_gen_rkey.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_gen_rkey")]
  public static extern int lim_gen_rkey(HandleRef jarg1, int jarg2, int jarg3, int jarg4, System.Text.StringBuilder jarg5);

  /// <summary>
  /// The UUID and product-id generators share one shape: an environment, an int seed and an output
  /// buffer.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_gen_uuid")]
  public static extern int lim_gen_uuid(HandleRef jarg1, int jarg2, System.Text.StringBuilder jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_gen_product_id")]
  public static extern int lim_gen_product_id(HandleRef jarg1, int jarg2, System.Text.StringBuilder jarg3);

  /// <summary>
  /// The three short-hash bindings share one signature and differ only by EntryPoint.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_hash16")]
  public static extern int lim_get_hash16(string jarg1, int jarg2, System.Text.StringBuilder jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_get_hash12")]
  public static extern int lim_get_hash12(string jarg1, int jarg2, System.Text.StringBuilder jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_get_hash8")]
  public static extern int lim_get_hash8(string jarg1, int jarg2, System.Text.StringBuilder jarg3);

  /// <summary>
  /// jarg4 is the bit count, passed separately from jarg3's Capacity.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_sha")]
  public static extern int lim_get_sha(string jarg1, int jarg2, System.Text.StringBuilder jarg3, int jarg4);

  /// <summary>
  /// Takes no bit count, unlike lim_get_sha.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_licsha")]
  public static extern int lim_get_licsha(HandleRef jarg1, System.Text.StringBuilder jarg2);

  /// <summary>
  /// Four out ints, which the marshaller assigns on every normal return, plus a caller-sized build
  /// buffer.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_get_verkey")]
  public static extern int lim_get_verkey(out int jarg1, out int jarg2, out int jarg3, out int jarg4, System.Text.StringBuilder jarg5);

  [DllImport("limanLib", EntryPoint="CSharp_lim_get_verstr")]
  public static extern int lim_get_verstr(System.Text.StringBuilder jarg1);

  /// <summary>
  /// A void return: the marshaller gives the caller no status for this call.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_set_lasterr")]
  public static extern void lim_set_lasterr(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The three string-returning error bindings return text directly, while lim_get_errmsg below
  /// fills a buffer and returns an int.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_errctx")]
  public static extern string lim_errctx(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_errmacro")]
  public static extern string lim_errmacro(HandleRef jarg1, int jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_errmsg")]
  public static extern string lim_errmsg(HandleRef jarg1, int jarg2);

  [DllImport("limanLib", EntryPoint="CSharp_lim_get_errmsg")]
  public static extern int lim_get_errmsg(HandleRef jarg1, int jarg2, System.Text.StringBuilder jarg3);

  /// <summary>
  /// The license accessors from here through lim_lic_id each take only a HandleRef and return one
  /// value.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_platform_id")]
  public static extern int lim_platform_id(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_product_id")]
  public static extern string lim_product_id(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_days_to_expiry")]
  public static extern int lim_days_to_expiry(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_major_version")]
  public static extern int lim_major_version(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_minor_version")]
  public static extern int lim_minor_version(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_type_id")]
  public static extern int lim_type_id(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_size_id")]
  public static extern int lim_size_id(HandleRef jarg1);

  /// <summary>
  /// jarg2 and jarg3 are adjacent ints, so swapping them compiles silently.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_has_feature")]
  public static extern int lim_has_feature(HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("limanLib", EntryPoint="CSharp_lim_lic_id")]
  public static extern string lim_lic_id(HandleRef jarg1);

  /// <summary>
  /// The verification and signing bindings share the same single-HandleRef, int-returning shape, so
  /// only EntryPoint distinguishes them.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_is_verified")]
  public static extern int lim_is_verified(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_assert_valid")]
  public static extern int lim_assert_valid(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_sign_lic")]
  public static extern int lim_sign_lic(HandleRef jarg1);

  [DllImport("limanLib", EntryPoint="CSharp_lim_veri_lic")]
  public static extern int lim_veri_lic(HandleRef jarg1);

  /// <summary>
  /// Takes three strings and no handle, so no environment is involved.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_st_encode")]
  public static extern int lim_st_encode(string jarg1, string jarg2, string jarg3);

  /// <summary>
  /// Returns a string and also writes a status through jarg3, the only channel that reports
  /// failure.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_st_decode")]
  public static extern string lim_st_decode(string jarg1, string jarg2, out int jarg3);

  /// <summary>
  /// The fourth argument points to a native int for the output byte count. The output buffer is a
  /// StringBuilder that the native side fills.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_b64_decode")]
  public static extern void lim_b64_decode(string jarg1, int jarg2, System.Text.StringBuilder jarg3, HandleRef jarg4);

  /// <summary>
  /// jarg4 is a HandleRef to a native int, so the byte count is written to native memory rather
  /// than to a managed out variable.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_lim_b64_encode")]
  public static extern void lim_b64_encode(string jarg1, int jarg2, System.Text.StringBuilder jarg3, HandleRef jarg4);

  /// <summary>
  /// Each getter is its own export. liman calls them in field order during its type initialization,
  /// so the first one missing from the loaded library aborts initialization of every liman field.
  /// Adding a constant takes two edits: an extern here and a field in liman.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMVER_MAJOR_get")]
  public static extern int LIMVER_MAJOR_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMVER_MINOR_get")]
  public static extern int LIMVER_MINOR_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMVER_RELEASE_get")]
  public static extern int LIMVER_RELEASE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMVER_REVISION_get")]
  public static extern int LIMVER_REVISION_get();

  /// <summary>
  /// The flag and identifier-kind getters follow the same shape: no arguments and an int result.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_NONE_get")]
  public static extern int LIMPAR_NONE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_DEFAULT_get")]
  public static extern int LIMPAR_DEFAULT_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_ENCRYPT_get")]
  public static extern int LIMPAR_ENCRYPT_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_DECRYPT_get")]
  public static extern int LIMPAR_DECRYPT_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_PUBKEY_get")]
  public static extern int LIMPAR_PUBKEY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_PRIVKEY_get")]
  public static extern int LIMPAR_PRIVKEY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_CPUID_get")]
  public static extern int LIMPAR_CPUID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_DISKID_get")]
  public static extern int LIMPAR_DISKID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_HOSTNAME_get")]
  public static extern int LIMPAR_HOSTNAME_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_USERID_get")]
  public static extern int LIMPAR_USERID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_DMI_get")]
  public static extern int LIMPAR_DMI_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MACID_get")]
  public static extern int LIMPAR_MACID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MACID_2_get")]
  public static extern int LIMPAR_MACID_2_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MACID_3_get")]
  public static extern int LIMPAR_MACID_3_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MACID_4_get")]
  public static extern int LIMPAR_MACID_4_get();

  /// <summary>
  /// These size getters return plain ints. A caller that passes a negative value to the
  /// StringBuilder constructor as a capacity gets an ArgumentOutOfRangeException there, before any
  /// native call.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_PATH_get")]
  public static extern int LIMPAR_MAX_PATH_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_CHARS_PER_LINE_get")]
  public static extern int LIMPAR_MAX_CHARS_PER_LINE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LIC_STRING_LEN_get")]
  public static extern int LIMPAR_MAX_LIC_STRING_LEN_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_NUMBER_OF_ERROR_CODES_get")]
  public static extern int LIMPAR_NUMBER_OF_ERROR_CODES_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LENGTH_ERROR_MESSAGE_get")]
  public static extern int LIMPAR_MAX_LENGTH_ERROR_MESSAGE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_NUM_FEATURE_SLOTS_get")]
  public static extern int LIMPAR_NUM_FEATURE_SLOTS_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LEN_PRODUCTID_get")]
  public static extern int LIMPAR_MAX_LEN_PRODUCTID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LEN_UUID_get")]
  public static extern int LIMPAR_MAX_LEN_UUID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LEN_SERIAL_get")]
  public static extern int LIMPAR_MAX_LEN_SERIAL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LEN_HOSTID_get")]
  public static extern int LIMPAR_MAX_LEN_HOSTID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LEN_USERID_get")]
  public static extern int LIMPAR_MAX_LEN_USERID_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAX_LEN_LICID_get")]
  public static extern int LIMPAR_MAX_LEN_LICID_get();

  /// <summary>
  /// The status-code getters run from here through LIMERR_LAST_CARD_get. Nothing enumerates native
  /// exports automatically, so each new code needs its own declaration here.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIM_OK_get")]
  public static extern int LIM_OK_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_FIRST_CARD_get")]
  public static extern int LIMERR_FIRST_CARD_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_MEMORY_get")]
  public static extern int LIMERR_MEMORY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_FILE_NOT_FOUND_get")]
  public static extern int LIMERR_FILE_NOT_FOUND_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_NULL_get")]
  public static extern int LIMERR_INVALID_NULL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_LICENSE_get")]
  public static extern int LIMERR_INVALID_LICENSE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_ENVAR_NOT_FOUND_get")]
  public static extern int LIMERR_ENVAR_NOT_FOUND_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_LICENSE_EXPIRED_get")]
  public static extern int LIMERR_LICENSE_EXPIRED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_LICENSE_NOT_LOADED_get")]
  public static extern int LIMERR_LICENSE_NOT_LOADED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_DOMAIN_get")]
  public static extern int LIMERR_INVALID_DOMAIN_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_PRODUCT_CODE_get")]
  public static extern int LIMERR_INVALID_PRODUCT_CODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_USER_get")]
  public static extern int LIMERR_INVALID_USER_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_PRODUCT_VERSION_get")]
  public static extern int LIMERR_INVALID_PRODUCT_VERSION_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_PLATFORM_get")]
  public static extern int LIMERR_INVALID_PLATFORM_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_ENVAR_get")]
  public static extern int LIMERR_INVALID_ENVAR_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_ENV_get")]
  public static extern int LIMERR_INVALID_ENV_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_INPUT_get")]
  public static extern int LIMERR_INVALID_INPUT_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_UNABLE_TO_OPEN_FILE_get")]
  public static extern int LIMERR_UNABLE_TO_OPEN_FILE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_LICENSE_FILE_NAME_get")]
  public static extern int LIMERR_INVALID_LICENSE_FILE_NAME_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_OPERATION_FAILED_get")]
  public static extern int LIMERR_OPERATION_FAILED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_PRIVKEY_FILE_NOT_FOUND_get")]
  public static extern int LIMERR_PRIVKEY_FILE_NOT_FOUND_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_PUBKEY_FILE_NOT_FOUND_get")]
  public static extern int LIMERR_PUBKEY_FILE_NOT_FOUND_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_NOT_SUPPORTED_get")]
  public static extern int LIMERR_NOT_SUPPORTED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_KEYLEN_get")]
  public static extern int LIMERR_INVALID_KEYLEN_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_NOT_AVAILABLE_get")]
  public static extern int LIMERR_NOT_AVAILABLE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_KEY_get")]
  public static extern int LIMERR_INVALID_KEY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_SHORT_KEY_get")]
  public static extern int LIMERR_SHORT_KEY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_BAD_ERRORCODE_get")]
  public static extern int LIMERR_BAD_ERRORCODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INTERNAL_get")]
  public static extern int LIMERR_INTERNAL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_ENV_NOT_READY_get")]
  public static extern int LIMERR_ENV_NOT_READY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_ALREADY_LOADED_get")]
  public static extern int LIMERR_ALREADY_LOADED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_SYSTEM_get")]
  public static extern int LIMERR_SYSTEM_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_CLOCK_SETBACK_get")]
  public static extern int LIMERR_CLOCK_SETBACK_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_HOST_get")]
  public static extern int LIMERR_INVALID_HOST_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_KEYS_NOT_LOADED_get")]
  public static extern int LIMERR_KEYS_NOT_LOADED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_PRIVKEY_FILE_EXISTS_get")]
  public static extern int LIMERR_PRIVKEY_FILE_EXISTS_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_PUBKEY_FILE_EXISTS_get")]
  public static extern int LIMERR_PUBKEY_FILE_EXISTS_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_KEYSIZE_MISMATCH_ENV_get")]
  public static extern int LIMERR_KEYSIZE_MISMATCH_ENV_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_RANGE_TYPE_CODE_get")]
  public static extern int LIMERR_RANGE_TYPE_CODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_RANGE_PRODUCT_CODE_get")]
  public static extern int LIMERR_RANGE_PRODUCT_CODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_RANGE_MAJOR_VERSION_get")]
  public static extern int LIMERR_RANGE_MAJOR_VERSION_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_RANGE_MINOR_VERSION_get")]
  public static extern int LIMERR_RANGE_MINOR_VERSION_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_RANGE_SIZE_CODE_get")]
  public static extern int LIMERR_RANGE_SIZE_CODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_RANGE_PLATFORM_CODE_get")]
  public static extern int LIMERR_RANGE_PLATFORM_CODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INVALID_HOSTMASK_get")]
  public static extern int LIMERR_INVALID_HOSTMASK_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_BUFFER_TOO_LONG_get")]
  public static extern int LIMERR_BUFFER_TOO_LONG_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_MKDIR_FAILED_get")]
  public static extern int LIMERR_MKDIR_FAILED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_PRIVKEY_NOT_LOADED_get")]
  public static extern int LIMERR_PRIVKEY_NOT_LOADED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_PUBKEY_NOT_LOADED_get")]
  public static extern int LIMERR_PUBKEY_NOT_LOADED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_FILE_TOO_SMALL_get")]
  public static extern int LIMERR_FILE_TOO_SMALL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_FILE_IO_get")]
  public static extern int LIMERR_FILE_IO_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_INPUT_TOO_BIG_get")]
  public static extern int LIMERR_INPUT_TOO_BIG_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMERR_LAST_CARD_get")]
  public static extern int LIMERR_LAST_CARD_get();

  /// <summary>
  /// The license-field getters follow the error codes, matching their place in liman's field list.
  /// Declaration order has no effect on binding, which goes by EntryPoint alone.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_PLATFORM_get")]
  public static extern int LIMPAR_PLATFORM_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_CODE_get")]
  public static extern int LIMPAR_CODE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MAJORVER_get")]
  public static extern int LIMPAR_MAJORVER_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_MINORVER_get")]
  public static extern int LIMPAR_MINORVER_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_SIZE_get")]
  public static extern int LIMPAR_SIZE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_TYPE_get")]
  public static extern int LIMPAR_TYPE_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_SEATS_get")]
  public static extern int LIMPAR_SEATS_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_EXPIRY_get")]
  public static extern int LIMPAR_EXPIRY_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_RESERVED_get")]
  public static extern int LIMPAR_RESERVED_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_FEATURE0_get")]
  public static extern int LIMPAR_FEATURE0_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_FEATURE1_get")]
  public static extern int LIMPAR_FEATURE1_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_FEATURE2_get")]
  public static extern int LIMPAR_FEATURE2_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_FEATURE3_get")]
  public static extern int LIMPAR_FEATURE3_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_SERIAL_get")]
  public static extern int LIMPAR_SERIAL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_USERINFO_get")]
  public static extern int LIMPAR_USERINFO_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPAR_HOSTID_get")]
  public static extern int LIMPAR_HOSTID_get();

  /// <summary>
  /// Product version getters take no arguments and are called once, during liman's initialization.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMPROD_MAJOR_VER_get")]
  public static extern int LIMPROD_MAJOR_VER_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPROD_MINOR_VER_get")]
  public static extern int LIMPROD_MINOR_VER_get();

  /// <summary>
  /// Twelve platform getters follow, each bound to its own export.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_WIN32X86_get")]
  public static extern int LIMPLAT_WIN32X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_LNX32X86_get")]
  public static extern int LIMPLAT_LNX32X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_OSX32X86_get")]
  public static extern int LIMPLAT_OSX32X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_SOL32X86_get")]
  public static extern int LIMPLAT_SOL32X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_SSPARC32_get")]
  public static extern int LIMPLAT_SSPARC32_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_WIN64X86_get")]
  public static extern int LIMPLAT_WIN64X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_LNX64X86_get")]
  public static extern int LIMPLAT_LNX64X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_OSX64X86_get")]
  public static extern int LIMPLAT_OSX64X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_SOL64X86_get")]
  public static extern int LIMPLAT_SOL64X86_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_SSPARC64_get")]
  public static extern int LIMPLAT_SSPARC64_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_MINGW32_get")]
  public static extern int LIMPLAT_MINGW32_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMPLAT_MINGW64_get")]
  public static extern int LIMPLAT_MINGW64_get();

  /// <summary>
  /// The size getters form a run of three.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMSIZE_DEMO_get")]
  public static extern int LIMSIZE_DEMO_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMSIZE_STANDARD_get")]
  public static extern int LIMSIZE_STANDARD_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMSIZE_EXTENDED_get")]
  public static extern int LIMSIZE_EXTENDED_get();

  /// <summary>
  /// The type getters form a run of three.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMTYPE_EDUCATIONAL_get")]
  public static extern int LIMTYPE_EDUCATIONAL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMTYPE_COMMERCIAL_get")]
  public static extern int LIMTYPE_COMMERCIAL_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMTYPE_DEVELOPMENT_get")]
  public static extern int LIMTYPE_DEVELOPMENT_get();

  /// <summary>
  /// Eight feature getters, numbered 0 to 7.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_0_get")]
  public static extern int LIMOPT_FEATURE_0_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_1_get")]
  public static extern int LIMOPT_FEATURE_1_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_2_get")]
  public static extern int LIMOPT_FEATURE_2_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_3_get")]
  public static extern int LIMOPT_FEATURE_3_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_4_get")]
  public static extern int LIMOPT_FEATURE_4_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_5_get")]
  public static extern int LIMOPT_FEATURE_5_get();

  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_6_get")]
  public static extern int LIMOPT_FEATURE_6_get();

  /// <summary>
  /// The last binding in the class. Any extern added below must carry an EntryPoint that matches a
  /// real export, or it fails when it is first called.
  /// </summary>
  [DllImport("limanLib", EntryPoint="CSharp_LIMOPT_FEATURE_7_get")]
  public static extern int LIMOPT_FEATURE_7_get();
}
