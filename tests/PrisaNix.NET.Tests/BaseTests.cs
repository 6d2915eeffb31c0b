using System.Text;
using PrisaNix.NET;
using Xunit;

public class BaseTests {
  [Fact]
  public void ConstantsAndVersion() {
    Assert.Equal(0, liman.LIM_OK);
    Assert.Equal(100, liman.LIMERR_FIRST_CARD);
    Assert.Equal(101, liman.LIMERR_MEMORY);
    Assert.Equal(150, liman.LIMERR_INPUT_TOO_BIG);
    Assert.Equal(151, liman.LIMERR_LAST_CARD);
    var build = new StringBuilder(64);
    Assert.Equal(liman.LIM_OK, liman.lim_get_verkey(out int major, out int minor, out int release, out int revision, build));
    Assert.Equal((1, 0, 0, 0), (major, minor, release, revision));
    Assert.NotEqual("", build.ToString());
    var ver = new StringBuilder(32);
    Assert.Equal(liman.LIM_OK, liman.lim_get_verstr(ver));
    Assert.Equal("1.0.0.0", ver.ToString());
  }

  [Fact]
  public void CreateAndDeleteEnvironment() {
    var env = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out int err);
    Assert.NotNull(env);
    Assert.Equal(liman.LIM_OK, err);
    Assert.Equal(liman.LIM_OK, liman.lim_delete_env(env));
    Assert.Equal(liman.LIMERR_INVALID_NULL, liman.lim_delete_env(null));
    Assert.Equal(liman.LIMERR_INVALID_NULL, liman.lim_free_env(null));
  }

  [Fact]
  public void EnvironmentRejectsBadSizes() {
    Assert.Null(liman.lim_create_env(100, liman.LIMPAR_DEFAULT, out int err));
    Assert.Equal(liman.LIMERR_INVALID_KEYLEN, err);
    Assert.Null(liman.lim_create_env(768 + 1, liman.LIMPAR_DEFAULT, out err));
    Assert.Equal(liman.LIMERR_INVALID_KEYLEN, err);
    Assert.Null(liman.lim_create_env(1024, 200, out err));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, err);
    Assert.Null(liman.lim_create_env(512, 512, out err));
    Assert.Equal(liman.LIMERR_SHORT_KEY, err);
  }

  [Fact]
  public void ErrorTexts() {
    var env = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    Assert.Equal("LIMERR_FILE_NOT_FOUND", liman.lim_errmacro(env, liman.LIMERR_FILE_NOT_FOUND));
    string message = liman.lim_errmsg(env, liman.LIMERR_FILE_NOT_FOUND);
    Assert.Contains("not found", message);
    var buf = new StringBuilder(liman.LIMPAR_MAX_LENGTH_ERROR_MESSAGE);
    Assert.Equal(liman.LIM_OK, liman.lim_get_errmsg(env, liman.LIMERR_FILE_NOT_FOUND, buf));
    Assert.Equal(message, buf.ToString());
    Assert.Equal("LIMERR_BAD_ERRORCODE", liman.lim_errmacro(null, 9999));
    Assert.Equal(liman.LIMERR_BAD_ERRORCODE, liman.lim_get_errmsg(env, 9999, buf));
    Assert.Equal(liman.lim_errmsg(null, liman.LIMERR_BAD_ERRORCODE), buf.ToString());
    Assert.Equal("lim_create_env: LIM_OK", liman.lim_errctx(env));
    liman.lim_set_lasterr(env, liman.LIMERR_FILE_IO);
    Assert.Equal("lim_set_lasterr: LIMERR_FILE_IO", liman.lim_errctx(env));
    liman.lim_delete_env(env);
  }
}
