// Issues a licence for the product named as the argument, reads it back where only the public key
// is known, and checks it against a request for that product.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using PrisaNix.NET;

class Program {
  static SWIGTYPE_p_LIMENV issuer;

  static void Check(string call, int code) {
    if (code == liman.LIM_OK) return;
    Console.Error.WriteLine($"{call}: {liman.lim_errmacro(issuer, code)}: {liman.lim_errmsg(issuer, code)}");
    Environment.Exit(1);
  }

  static int Main(string[] args) {
    if (args.Length != 1) {
      Console.Error.WriteLine("usage: Example PRODUCT_CODE");
      return 2;
    }
    string product = args[0], keyFile = Path.Combine(Path.GetTempPath(), $"liman-example-{Environment.ProcessId}.lic");
    int expiry = int.Parse(DateTime.Today.AddYears(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture)), err;

    issuer = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out err);
    Check("lim_create_env", err);
    Check("lim_new_keypair", liman.lim_new_keypair(issuer, liman.LIMPAR_DEFAULT));
    var lic = liman.lim_create_lic(issuer, out err);
    Check("lim_create_lic", err);
    Check("lim_load_lic", liman.lim_load_lic(lic, product, liman.LIMPLAT_LNX64X86, 1, 2, liman.LIMSIZE_STANDARD,
      liman.LIMTYPE_COMMERCIAL, 10, expiry, "03", "SN-0001", "", "", "", liman.LIMPAR_NONE));
    Check("lim_sign_lic", liman.lim_sign_lic(lic));
    Check("lim_write_lickey", liman.lim_write_lickey(lic, keyFile));

    StringBuilder p = new StringBuilder(256), q = new StringBuilder(256), n = new StringBuilder(256);
    Check("lim_get_keypair", liman.lim_get_keypair(issuer, p, q, n));
    var user = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out err);
    Check("lim_create_env", err);
    Check("lim_load_public_key", liman.lim_load_public_key(user, n.ToString()));
    var read = liman.lim_create_lic_fromfile(user, keyFile, out err);
    Check("lim_create_lic_fromfile", err);
    Check("lim_set_licreq", liman.lim_set_licreq(read, liman.LIMPLAT_LNX64X86, product, 1, 0, liman.LIMSIZE_STANDARD,
      liman.LIMTYPE_COMMERCIAL));
    int valid = liman.lim_assert_valid(read);
    Console.WriteLine($"lim_assert_valid: {liman.lim_errmacro(user, valid)}");
    var text = new StringBuilder(liman.LIMPAR_MAX_LIC_STRING_LEN);
    Check("lim_print_lic", liman.lim_print_lic(read, text));
    Console.Write(text);
    Console.WriteLine($"Days to expiry: {liman.lim_days_to_expiry(read)}");

    File.Delete(keyFile);
    liman.lim_delete_lic(read);
    liman.lim_delete_lic(lic);
    liman.lim_delete_env(user);
    liman.lim_delete_env(issuer);
    return valid == liman.LIM_OK ? 0 : 1;
  }
}
