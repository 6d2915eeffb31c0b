using System.IO;
using System.Text;
using PrisaNix.NET;
using Xunit;

static class Util {
  public static string NewDir() {
    string dir = Path.Combine(Path.GetTempPath(), "liman-" + Path.GetRandomFileName());
    Directory.CreateDirectory(dir);
    return dir;
  }

  public static SWIGTYPE_p_LIMENV EnvWithPair() {
    var env = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    Assert.Equal(liman.LIM_OK, liman.lim_new_keypair(env, liman.LIMPAR_DEFAULT));
    return env;
  }

  public static (string P, string Q, string N) Pair(SWIGTYPE_p_LIMENV env) {
    StringBuilder p = new StringBuilder(256), q = new StringBuilder(256), n = new StringBuilder(256);
    liman.lim_get_keypair(env, p, q, n);
    return (p.ToString(), q.ToString(), n.ToString());
  }
}
