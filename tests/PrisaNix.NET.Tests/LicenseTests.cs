using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using PrisaNix.NET;
using Xunit;

public class LicenseTests {
  const string Uuid = "0123abcd-4567-89ab-cdef-0123456789ab";

  static SWIGTYPE_p_LIMLIC Issue(SWIGTYPE_p_LIMENV env, int expiry = 20991231, string host = "", string user = "") {
    var lic = liman.lim_create_lic(env, out int err);
    Assert.Equal(liman.LIM_OK, err);
    Assert.Equal(liman.LIM_OK, liman.lim_load_lic(lic, "ACME", liman.LIMPLAT_LNX64X86, 2, 1, liman.LIMSIZE_STANDARD,
      liman.LIMTYPE_COMMERCIAL, 5, expiry, "0300", "SN-1", Uuid, host, user, liman.LIMPAR_NONE));
    Assert.Equal(liman.LIM_OK, liman.lim_sign_lic(lic));
    return lic;
  }

  static int Check(SWIGTYPE_p_LIMLIC lic, string product, int minor, int size = 2) {
    Assert.Equal(liman.LIM_OK, liman.lim_set_licreq(lic, liman.LIMPLAT_LNX64X86, product, 2, minor, size, liman.LIMTYPE_COMMERCIAL));
    return liman.lim_assert_valid(lic);
  }

  [Fact]
  public void IssueLicense() {
    var env = Util.EnvWithPair();
    var lic = Issue(env);
    string key = liman.lim_get_lickey(lic);
    var copy = new StringBuilder(liman.LIMPAR_MAX_LIC_STRING_LEN);
    Assert.Equal(liman.LIM_OK, liman.lim_copy_lic2str(lic, copy));
    Assert.Equal(key, copy.ToString());
    Assert.Matches($"^ACME;7;2;1;2;2;5;20991231;0300;SN-1;{Uuid};;;0;[0-9A-F]+$", key);
    Assert.Equal(0, liman.lim_is_verified(lic));

    var print = new StringBuilder(liman.LIMPAR_MAX_LIC_STRING_LEN);
    Assert.Equal(liman.LIM_OK, liman.lim_print_lic(lic, print));
    Assert.Contains("Product: ACME\n", print.ToString());
    Assert.Contains("Serial: SN-1\n", print.ToString());
    Assert.Contains("Verified: no\n", print.ToString());

    var sha = new StringBuilder(128);
    Assert.Equal(liman.LIM_OK, liman.lim_get_licsha(lic, sha));
    string signedText = key.Substring(0, key.LastIndexOf(';') + 1);
    Assert.Equal(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(signedText))), sha.ToString());
    Assert.Equal(liman.LIM_OK, liman.lim_veri_lic(lic));
    Assert.Equal(1, liman.lim_is_verified(lic));
    Assert.Equal(liman.LIM_OK, liman.lim_delete_lic(lic));
    Assert.Equal(liman.LIMERR_INVALID_NULL, liman.lim_free_lic(null));
    liman.lim_delete_env(env);
  }

  [Fact]
  public void WriteAndReadBack() {
    string dir = Util.NewDir(), file = Path.Combine(dir, "license.key");
    var env = Util.EnvWithPair();
    var lic = Issue(env);
    string key = liman.lim_get_lickey(lic);
    Assert.Equal(liman.LIM_OK, liman.lim_write_lickey(lic, file));
    var read = new StringBuilder(liman.LIMPAR_MAX_LIC_STRING_LEN);
    Assert.Equal(liman.LIM_OK, liman.lim_fget_lickey(file, read));
    Assert.Equal(key, read.ToString());
    Assert.Equal(liman.LIMERR_INVALID_LICENSE_FILE_NAME, liman.lim_write_lickey(lic, ""));
    Assert.Equal(liman.LIM_OK, liman.lim_write_lickey_carr(lic, file + ".c"));
    Assert.Equal($"const char lim_license_key[] = \"{key}\";\n", File.ReadAllText(file + ".c"));

    var env2 = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    liman.lim_load_public_key(env2, Util.Pair(env).N);
    var back = liman.lim_create_lic_fromfile(env2, file, out int err);
    Assert.Equal(liman.LIM_OK, err);
    Assert.Equal("ACME", liman.lim_product_id(back));
    Assert.Equal(liman.LIMPLAT_LNX64X86, liman.lim_platform_id(back));
    Assert.Equal((2, 1), (liman.lim_major_version(back), liman.lim_minor_version(back)));
    Assert.Equal(liman.LIMSIZE_STANDARD, liman.lim_size_id(back));
    Assert.Equal(liman.LIMTYPE_COMMERCIAL, liman.lim_type_id(back));
    Assert.Equal(Uuid, liman.lim_lic_id(back));
    Assert.Equal(key, liman.lim_get_lickey(back));
    Assert.Equal(1, liman.lim_is_verified(back));
    Assert.Equal(1, liman.lim_has_feature(back, 0, liman.LIMOPT_FEATURE_0 | liman.LIMOPT_FEATURE_1));
    Assert.Equal(0, liman.lim_has_feature(back, 0, liman.LIMOPT_FEATURE_2));
    Assert.Equal(0, liman.lim_has_feature(back, 1, liman.LIMOPT_FEATURE_0));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, liman.lim_has_feature(back, 4, liman.LIMOPT_FEATURE_0));

    Assert.Null(liman.lim_create_lic_fromkey(env2, new StringBuilder(key.Replace("SN-1", "SN-2")), out err));
    Assert.Equal(liman.LIMERR_INVALID_LICENSE, err);
    Assert.Null(liman.lim_create_lic_fromkey(env2, new StringBuilder(key.Replace(";5;", ";x;")), out err));
    Assert.Equal(liman.LIMERR_INVALID_LICENSE, err);
    Assert.Null(liman.lim_create_lic_fromfile(env2, file + ".none", out err));
    Assert.Equal(liman.LIMERR_FILE_NOT_FOUND, err);
    File.WriteAllText(file, "\n");
    Assert.Equal(liman.LIMERR_FILE_TOO_SMALL, liman.lim_fget_lickey(file, read));
  }

  [Fact]
  public void CheckLicense() {
    var env = Util.EnvWithPair();
    var lic = Issue(env);
    Assert.Equal(liman.LIM_OK, Check(lic, "ACME", 1));
    Assert.Equal(liman.LIM_OK, Check(lic, "ACME", 0, liman.LIMSIZE_DEMO));
    Assert.Equal(liman.LIMERR_INVALID_PRODUCT_CODE, Check(lic, "OTHER", 1));
    Assert.Equal(liman.LIMERR_INVALID_PRODUCT_VERSION, Check(lic, "ACME", 2));
    Assert.Equal(liman.LIMERR_INVALID_DOMAIN, Check(lic, "ACME", 1, liman.LIMSIZE_EXTENDED));
    Assert.Equal(liman.LIMERR_RANGE_PRODUCT_CODE, liman.lim_set_licreq(lic, liman.LIMPLAT_LNX64X86, "", 2, 1, 2, 2));
    Assert.True(liman.lim_days_to_expiry(lic) > 0);

    var expired = Issue(env, 20200101);
    Assert.Equal(liman.LIMERR_LICENSE_EXPIRED, liman.lim_assert_valid(expired));
    Assert.True(liman.lim_days_to_expiry(expired) < 0);

    var hostId = new StringBuilder(liman.LIMPAR_MAX_LEN_HOSTID);
    liman.lim_get_hostid(hostId, liman.LIMPAR_DEFAULT);
    var userId = new StringBuilder(liman.LIMPAR_MAX_LEN_USERID);
    liman.lim_get_userid(userId);
    var here = liman.lim_create_lic(env, out _);
    liman.lim_load_lic(here, "ACME", 7, 2, 1, 2, 2, 0, 0, "", "", "", hostId.ToString(), userId.ToString(), liman.LIMPAR_DEFAULT);
    liman.lim_sign_lic(here);
    Assert.Equal(liman.LIM_OK, liman.lim_assert_valid(here));
    Assert.Equal(int.MaxValue, liman.lim_days_to_expiry(here));
    Assert.Equal(liman.LIMERR_INVALID_HOST, liman.lim_assert_valid(Issue(env, host: "0000000000000000")));
    Assert.Equal(liman.LIMERR_INVALID_USER, liman.lim_assert_valid(Issue(env, user: "someone-else")));
  }

  [Fact]
  public void BadInput() {
    var env = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    var lic = liman.lim_create_lic(env, out _);
    Assert.Equal(liman.LIMERR_LICENSE_NOT_LOADED, liman.lim_platform_id(lic));
    Assert.Equal(liman.LIMERR_LICENSE_NOT_LOADED, liman.lim_sign_lic(lic));
    int Load(string product = "ACME", int platform = 7, int minor = 1, int expiry = 0, string features = "",
        string serial = "", string uuid = "", int mask = 0) =>
      liman.lim_load_lic(lic, product, platform, 2, minor, 2, 2, 0, expiry, features, serial, uuid, "", "", mask);
    Assert.Equal(liman.LIMERR_RANGE_PRODUCT_CODE, Load(product: ""));
    Assert.Equal(liman.LIMERR_RANGE_PRODUCT_CODE, Load(product: "A;B"));
    Assert.Equal(liman.LIMERR_RANGE_PLATFORM_CODE, Load(platform: 99));
    Assert.Equal(liman.LIMERR_RANGE_MINOR_VERSION, Load(minor: 100));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, Load(expiry: 20230230));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, Load(features: "XY"));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, Load(serial: "a;b"));
    Assert.Equal(liman.LIMERR_BUFFER_TOO_LONG, Load(serial: new string('s', 33)));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, Load(uuid: "nope"));
    Assert.Equal(liman.LIMERR_INVALID_HOSTMASK, Load(mask: 0x400));
    Assert.Equal(liman.LIM_OK, Load(expiry: 20240229));
    Assert.Equal(liman.LIMERR_PRIVKEY_NOT_LOADED, liman.lim_sign_lic(lic));
    Assert.Equal(liman.LIMERR_PUBKEY_NOT_LOADED, liman.lim_veri_lic(lic));
    Assert.Equal("lim_veri_lic: LIMERR_PUBKEY_NOT_LOADED", liman.lim_errctx(env));
  }
}
