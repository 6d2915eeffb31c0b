using System.IO;
using PrisaNix.NET;
using Xunit;

public class KeyTests {
  [Fact]
  public void MakeAndShowPair() {
    var env = Util.EnvWithPair();
    Assert.Equal(liman.LIMPAR_PUBKEY | liman.LIMPAR_PRIVKEY, liman.lim_keys_loaded(env));
    var (p, q, n) = Util.Pair(env);
    Assert.Matches("^[0-9A-F]{128}$", p);
    Assert.Matches("^[0-9A-F]{128}$", q);
    Assert.Matches("^[89A-F][0-9A-F]{255}$", n);
    Assert.Equal(liman.LIM_OK, liman.lim_parse_keypair(env));
    Assert.Equal(liman.LIMERR_KEYSIZE_MISMATCH_ENV, liman.lim_new_keypair(env, 2048));
    liman.lim_delete_env(env);
  }

  [Fact]
  public void NoKeysLoaded() {
    var env = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    Assert.Equal(0, liman.lim_keys_loaded(env));
    Assert.Equal(liman.LIMERR_KEYS_NOT_LOADED, liman.lim_parse_keypair(env));
    Assert.Equal(liman.LIMERR_KEYS_NOT_LOADED, liman.lim_get_keypair(env, new(256), new(256), new(256)));
    Assert.Equal(liman.LIMERR_PRIVKEY_NOT_LOADED, liman.lim_write_keypair(env, Path.Combine(Util.NewDir(), "k"), ""));
    liman.lim_delete_env(env);
  }

  [Fact]
  public void WriteAndReadBack() {
    string dir = Util.NewDir(), priv = Path.Combine(dir, "private.key"), pub = Path.Combine(dir, "public.key");
    var env = Util.EnvWithPair();
    var pair = Util.Pair(env);
    Assert.Equal(liman.LIM_OK, liman.lim_write_keypair(env, priv, pub));
    Assert.Equal(liman.LIMERR_PRIVKEY_FILE_EXISTS, liman.lim_write_keypair(env, priv, pub));
    Assert.Equal(liman.LIMERR_PUBKEY_FILE_EXISTS, liman.lim_write_keypair(env, null, pub));

    var env2 = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    Assert.Equal(liman.LIM_OK, liman.lim_read_private_key(env2, priv));
    Assert.Equal(liman.LIM_OK, liman.lim_read_public_key(env2, pub));
    Assert.Equal(pair, Util.Pair(env2));
    string missing = Path.Combine(dir, "none.key");
    Assert.Equal(liman.LIMERR_PUBKEY_FILE_NOT_FOUND, liman.lim_read_public_key(env2, missing));
    Assert.Equal($"lim_read_public_key({missing}): LIMERR_PUBKEY_FILE_NOT_FOUND", liman.lim_errctx(env2));
    Assert.Equal(liman.LIMERR_PRIVKEY_FILE_NOT_FOUND, liman.lim_read_private_key(env2, missing));

    var big = liman.lim_create_env(2048, liman.LIMPAR_DEFAULT, out _);
    Assert.Equal(liman.LIMERR_KEYSIZE_MISMATCH_ENV, liman.lim_read_public_key(big, pub));

    string cpriv = Path.Combine(dir, "private.c"), cpub = Path.Combine(dir, "public.c");
    Assert.Equal(liman.LIM_OK, liman.lim_write_keypair_carr(env, cpriv, cpub));
    Assert.Equal($"const char lim_private_key[] = \"{pair.P}\\n{pair.Q}\\n\";\n", File.ReadAllText(cpriv));
    Assert.Equal($"const char lim_public_key[] = \"{pair.N}\\n\";\n", File.ReadAllText(cpub));
    liman.lim_delete_env(env);
    liman.lim_delete_env(env2);
    liman.lim_delete_env(big);
  }

  [Fact]
  public void LoadFromText() {
    var pairA = Util.Pair(Util.EnvWithPair());
    var pairB = Util.Pair(Util.EnvWithPair());
    var env = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    Assert.Equal(liman.LIM_OK, liman.lim_load_public_key(env, pairA.N));
    Assert.Equal(liman.LIMPAR_PUBKEY, liman.lim_keys_loaded(env));
    Assert.Equal(liman.LIM_OK, liman.lim_parse_keypair(env));
    Assert.Equal(liman.LIM_OK, liman.lim_load_private_key(env, pairA.P, pairA.Q));
    Assert.Equal(liman.LIMPAR_PUBKEY | liman.LIMPAR_PRIVKEY, liman.lim_keys_loaded(env));
    Assert.Equal(liman.LIM_OK, liman.lim_parse_keypair(env));
    Assert.Equal(liman.LIM_OK, liman.lim_load_public_key(env, pairB.N));
    Assert.Equal(liman.LIMERR_INVALID_KEY, liman.lim_parse_keypair(env));
    Assert.Equal(liman.LIMERR_INVALID_KEY, liman.lim_load_public_key(env, "XYZ"));
    Assert.Equal(liman.LIMERR_INVALID_KEY, liman.lim_load_private_key(env, pairA.P, "XYZ"));
    liman.lim_delete_env(env);
  }

  [Fact]
  public void SeededPairs() {
    string cwd = Directory.GetCurrentDirectory(), a = Util.NewDir(), b = Util.NewDir(), c = Util.NewDir();
    try {
      foreach (var (dir, seed) in new[] { (a, 7), (b, 7), (c, 8) }) {
        Directory.SetCurrentDirectory(dir);
        Assert.Equal(liman.LIM_OK, liman.lim_gen_keypair(1024, seed, "ACME"));
        Assert.Equal(liman.LIM_OK, liman.lim_gen_keypair_ecp(256, seed));
      }
      Directory.SetCurrentDirectory(a);
      Assert.Equal(liman.LIMERR_PRIVKEY_FILE_EXISTS, liman.lim_gen_keypair(1024, 7, "ACME"));
      Assert.Equal(liman.LIMERR_PRIVKEY_FILE_EXISTS, liman.lim_gen_keypair_ecp(256, 7));
      Assert.Equal(liman.LIMERR_INVALID_KEYLEN, liman.lim_gen_keypair_ecp(300, 7));
      Assert.Equal(liman.LIMERR_RANGE_PRODUCT_CODE, liman.lim_gen_keypair(1024, 7, "A/B"));
      foreach (string file in new[] { "ACME/private.key", "ACME/public.key", "private.ecp", "public.ecp" }) {
        Assert.Equal(File.ReadAllText(Path.Combine(a, file)), File.ReadAllText(Path.Combine(b, file)));
        Assert.NotEqual(File.ReadAllText(Path.Combine(a, file)), File.ReadAllText(Path.Combine(c, file)));
      }
      Assert.Matches("^04[0-9A-F]{128}\n$", File.ReadAllText("public.ecp"));

      var env = liman.lim_create_env(1024, liman.LIMPAR_DEFAULT, out _);
      Assert.Equal(liman.LIM_OK, liman.lim_read_private_key(env, "ACME/private.key"));
      Assert.Equal(liman.LIM_OK, liman.lim_read_public_key(env, "ACME/public.key"));
      Assert.Equal(liman.LIM_OK, liman.lim_parse_keypair(env));
      liman.lim_delete_env(env);
    } finally {
      Directory.SetCurrentDirectory(cwd);
    }
  }
}
