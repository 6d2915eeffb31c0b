using System;
using System.IO;
using System.Linq;
using System.Text;
using PrisaNix.NET;
using Xunit;

public class CryptTests {
  static string Run(SWIGTYPE_p_LIMENV env, string input, int direction, int expected = 0) {
    var output = new StringBuilder(4096);
    Assert.Equal(expected, liman.lim_exd_bstream(env, input, input.Length, output, out int count, direction));
    Assert.Equal(output.Length, count);
    return output.ToString();
  }

  [Fact]
  public void EncryptAndDecrypt() {
    var env = Util.EnvWithPair();
    string cipher = Run(env, "top secret", liman.LIMPAR_ENCRYPT);
    Assert.Matches("^[0-9A-F]{256}$", cipher);
    Assert.Equal("top secret", Run(env, cipher, liman.LIMPAR_DECRYPT));
    string longText = new string('x', 300);
    Assert.Equal(3 * 256, Run(env, longText, liman.LIMPAR_ENCRYPT).Length);
    Assert.Equal(longText, Run(env, Run(env, longText, liman.LIMPAR_ENCRYPT), liman.LIMPAR_DECRYPT));
    Run(env, cipher.Substring(2), liman.LIMPAR_DECRYPT, liman.LIMERR_INVALID_INPUT);
    Run(env, "top secret", 7, liman.LIMERR_INVALID_INPUT);

    var publicOnly = liman.lim_create_env(liman.LIMPAR_DEFAULT, liman.LIMPAR_DEFAULT, out _);
    liman.lim_load_public_key(publicOnly, Util.Pair(env).N);
    Assert.Equal("top secret", Run(env, Run(publicOnly, "top secret", liman.LIMPAR_ENCRYPT), liman.LIMPAR_DECRYPT));
    Run(publicOnly, cipher, liman.LIMPAR_DECRYPT, liman.LIMERR_PRIVKEY_NOT_LOADED);

    Assert.Equal(liman.LIM_OK, liman.lim_set_rsa_dir(env, liman.LIMPAR_PRIVKEY));
    string reverse = Run(env, "top secret", liman.LIMPAR_ENCRYPT);
    Assert.NotEqual(cipher, reverse);
    Assert.Equal("top secret", Run(env, reverse, liman.LIMPAR_DECRYPT));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, liman.lim_set_rsa_dir(env, 3));
    Assert.Equal(liman.LIM_OK, liman.lim_set_rsa_dir(env, liman.LIMPAR_DEFAULT));

    string file = Path.Combine(Util.NewDir(), "secret.txt");
    Assert.Equal(liman.LIM_OK, liman.lim_write_secretmsg(env, "top secret", file));
    Assert.Equal("top secret", Run(env, File.ReadAllText(file), liman.LIMPAR_DECRYPT));
  }

  static byte[] Bmp(int width, int height, int bits = 24) {
    int stride = (3 * width + 3) & ~3;
    var bmp = new byte[54 + stride * height];
    bmp[0] = (byte)'B';
    bmp[1] = (byte)'M';
    BitConverter.GetBytes(bmp.Length).CopyTo(bmp, 2);
    BitConverter.GetBytes(54).CopyTo(bmp, 10);
    BitConverter.GetBytes(40).CopyTo(bmp, 14);
    BitConverter.GetBytes(width).CopyTo(bmp, 18);
    BitConverter.GetBytes(height).CopyTo(bmp, 22);
    bmp[26] = 1;
    bmp[28] = (byte)bits;
    new Random(1).NextBytes(bmp.AsSpan(54));
    return bmp;
  }

  [Fact]
  public void HiddenMessage() {
    string dir = Util.NewDir(), input = Path.Combine(dir, "in.bmp"), output = Path.Combine(dir, "out.bmp");
    string text = Path.Combine(dir, "text.txt");
    File.WriteAllBytes(input, Bmp(15, 10));
    Assert.Equal(liman.LIM_OK, liman.lim_st_encode(input, "meet at noon", output));
    byte[] before = File.ReadAllBytes(input), after = File.ReadAllBytes(output);
    Assert.Equal(before.Length, after.Length);
    Assert.True(before.Zip(after).All(pair => (pair.First ^ pair.Second) <= 1));
    Assert.NotEqual(before, after);
    Assert.Equal("meet at noon", liman.lim_st_decode(output, text, out int err));
    Assert.Equal(liman.LIM_OK, err);
    Assert.Equal("meet at noon", File.ReadAllText(text));
    Assert.Null(liman.lim_st_decode(input, null, out err));
    Assert.Equal(liman.LIMERR_INVALID_INPUT, err);

    File.WriteAllBytes(input, Bmp(4, 4));
    Assert.Equal(liman.LIMERR_FILE_TOO_SMALL, liman.lim_st_encode(input, "meet at noon", output));
    File.WriteAllBytes(input, Bmp(15, 10, 32));
    Assert.Equal(liman.LIMERR_NOT_SUPPORTED, liman.lim_st_encode(input, "meet at noon", output));
    File.WriteAllText(input, "no image");
    Assert.Equal(liman.LIMERR_NOT_SUPPORTED, liman.lim_st_encode(input, "meet at noon", output));
    Assert.Equal(liman.LIMERR_FILE_NOT_FOUND, liman.lim_st_encode(input + ".none", "meet at noon", output));
  }
}
