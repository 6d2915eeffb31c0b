/*
 * Stand-in for the native limanLib, which cannot be had. Written from the calls of the .NET
 * binding (src/limanPINVOKE.cs): it exports each CSharp_* entry point that the binding names and
 * does the work with Debian's libcrypto (big numbers, SHA, elliptic curves, base64, random bytes).
 * Build: make (see Makefile), which gives liblimanLib.so.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <limits.h>
#include <pwd.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include <openssl/bn.h>
#include <openssl/ec.h>
#include <openssl/evp.h>
#include <openssl/obj_mac.h>
#include <openssl/rand.h>

/* ---- Constants: each has a CSharp_<name>_get export. ---- */

#define LIM_CONSTANTS(X) \
  X(LIMVER_MAJOR, 1) X(LIMVER_MINOR, 0) X(LIMVER_RELEASE, 0) X(LIMVER_REVISION, 0) \
  X(LIMPAR_NONE, 0) X(LIMPAR_DEFAULT, -1) X(LIMPAR_ENCRYPT, 1) X(LIMPAR_DECRYPT, 2) \
  X(LIMPAR_PUBKEY, 1) X(LIMPAR_PRIVKEY, 2) \
  X(LIMPAR_CPUID, 0x1) X(LIMPAR_DISKID, 0x2) X(LIMPAR_HOSTNAME, 0x4) X(LIMPAR_USERID, 0x8) \
  X(LIMPAR_DMI, 0x10) X(LIMPAR_MACID, 0x20) X(LIMPAR_MACID_2, 0x40) X(LIMPAR_MACID_3, 0x80) \
  X(LIMPAR_MACID_4, 0x100) \
  X(LIMPAR_MAX_PATH, 4096) X(LIMPAR_MAX_CHARS_PER_LINE, 80) X(LIMPAR_MAX_LIC_STRING_LEN, 4096) \
  X(LIMPAR_NUMBER_OF_ERROR_CODES, 50) X(LIMPAR_MAX_LENGTH_ERROR_MESSAGE, 256) \
  X(LIMPAR_NUM_FEATURE_SLOTS, 4) X(LIMPAR_MAX_LEN_PRODUCTID, 32) X(LIMPAR_MAX_LEN_UUID, 36) \
  X(LIMPAR_MAX_LEN_SERIAL, 32) X(LIMPAR_MAX_LEN_HOSTID, 64) X(LIMPAR_MAX_LEN_USERID, 32) \
  X(LIMPAR_MAX_LEN_LICID, 36) X(LIM_OK, 0) \
  X(LIMPAR_PLATFORM, 0) X(LIMPAR_CODE, 1) X(LIMPAR_MAJORVER, 2) X(LIMPAR_MINORVER, 3) \
  X(LIMPAR_SIZE, 4) X(LIMPAR_TYPE, 5) X(LIMPAR_SEATS, 6) X(LIMPAR_EXPIRY, 7) X(LIMPAR_RESERVED, 8) \
  X(LIMPAR_FEATURE0, 9) X(LIMPAR_FEATURE1, 10) X(LIMPAR_FEATURE2, 11) X(LIMPAR_FEATURE3, 12) \
  X(LIMPAR_SERIAL, 13) X(LIMPAR_USERINFO, 14) X(LIMPAR_HOSTID, 15) \
  X(LIMPROD_MAJOR_VER, 99) X(LIMPROD_MINOR_VER, 99) \
  X(LIMPLAT_WIN32X86, 1) X(LIMPLAT_LNX32X86, 2) X(LIMPLAT_OSX32X86, 3) X(LIMPLAT_SOL32X86, 4) \
  X(LIMPLAT_SSPARC32, 5) X(LIMPLAT_WIN64X86, 6) X(LIMPLAT_LNX64X86, 7) X(LIMPLAT_OSX64X86, 8) \
  X(LIMPLAT_SOL64X86, 9) X(LIMPLAT_SSPARC64, 10) X(LIMPLAT_MINGW32, 11) X(LIMPLAT_MINGW64, 12) \
  X(LIMSIZE_DEMO, 1) X(LIMSIZE_STANDARD, 2) X(LIMSIZE_EXTENDED, 3) \
  X(LIMTYPE_EDUCATIONAL, 1) X(LIMTYPE_COMMERCIAL, 2) X(LIMTYPE_DEVELOPMENT, 3) \
  X(LIMOPT_FEATURE_0, 1 << 0) X(LIMOPT_FEATURE_1, 1 << 1) X(LIMOPT_FEATURE_2, 1 << 2) \
  X(LIMOPT_FEATURE_3, 1 << 3) X(LIMOPT_FEATURE_4, 1 << 4) X(LIMOPT_FEATURE_5, 1 << 5) \
  X(LIMOPT_FEATURE_6, 1 << 6) X(LIMOPT_FEATURE_7, 1 << 7)

/* The error codes, 101 on in this order, each with its sentence. */
#define LIM_ERRORS(X) \
  X(LIMERR_MEMORY, "Out of memory.") \
  X(LIMERR_FILE_NOT_FOUND, "The file was not found.") \
  X(LIMERR_INVALID_NULL, "A required argument is null.") \
  X(LIMERR_INVALID_LICENSE, "The license is not valid.") \
  X(LIMERR_ENVAR_NOT_FOUND, "The environment variable was not found.") \
  X(LIMERR_LICENSE_EXPIRED, "The license has expired.") \
  X(LIMERR_LICENSE_NOT_LOADED, "No license has been loaded.") \
  X(LIMERR_INVALID_DOMAIN, "The license size or type does not cover this use.") \
  X(LIMERR_INVALID_PRODUCT_CODE, "The license is for another product.") \
  X(LIMERR_INVALID_USER, "The license is for another user.") \
  X(LIMERR_INVALID_PRODUCT_VERSION, "The license is for another product version.") \
  X(LIMERR_INVALID_PLATFORM, "The license is for another platform.") \
  X(LIMERR_INVALID_ENVAR, "The environment variable is not valid.") \
  X(LIMERR_INVALID_ENV, "The environment is not valid.") \
  X(LIMERR_INVALID_INPUT, "The input is not valid.") \
  X(LIMERR_UNABLE_TO_OPEN_FILE, "The file could not be opened.") \
  X(LIMERR_INVALID_LICENSE_FILE_NAME, "The license file name is not valid.") \
  X(LIMERR_OPERATION_FAILED, "The operation failed.") \
  X(LIMERR_PRIVKEY_FILE_NOT_FOUND, "The private key file was not found.") \
  X(LIMERR_PUBKEY_FILE_NOT_FOUND, "The public key file was not found.") \
  X(LIMERR_NOT_SUPPORTED, "This is not supported.") \
  X(LIMERR_INVALID_KEYLEN, "The key length is not valid.") \
  X(LIMERR_NOT_AVAILABLE, "This is not available on this host.") \
  X(LIMERR_INVALID_KEY, "The key is not valid.") \
  X(LIMERR_SHORT_KEY, "The key is too short for the hash size.") \
  X(LIMERR_BAD_ERRORCODE, "The error code is unknown.") \
  X(LIMERR_INTERNAL, "An internal error occurred.") \
  X(LIMERR_ENV_NOT_READY, "The environment is not ready.") \
  X(LIMERR_ALREADY_LOADED, "It is already loaded.") \
  X(LIMERR_SYSTEM, "A system call failed.") \
  X(LIMERR_CLOCK_SETBACK, "The system clock has been set back.") \
  X(LIMERR_INVALID_HOST, "The license is for another host.") \
  X(LIMERR_KEYS_NOT_LOADED, "No keys are loaded.") \
  X(LIMERR_PRIVKEY_FILE_EXISTS, "The private key file already exists.") \
  X(LIMERR_PUBKEY_FILE_EXISTS, "The public key file already exists.") \
  X(LIMERR_KEYSIZE_MISMATCH_ENV, "The key size differs from the environment's.") \
  X(LIMERR_RANGE_TYPE_CODE, "The license type code is out of range.") \
  X(LIMERR_RANGE_PRODUCT_CODE, "The product code is out of range.") \
  X(LIMERR_RANGE_MAJOR_VERSION, "The major version is out of range.") \
  X(LIMERR_RANGE_MINOR_VERSION, "The minor version is out of range.") \
  X(LIMERR_RANGE_SIZE_CODE, "The license size code is out of range.") \
  X(LIMERR_RANGE_PLATFORM_CODE, "The platform code is out of range.") \
  X(LIMERR_INVALID_HOSTMASK, "The host id mask is not valid.") \
  X(LIMERR_BUFFER_TOO_LONG, "The text is too long for its field.") \
  X(LIMERR_MKDIR_FAILED, "The directory could not be made.") \
  X(LIMERR_PRIVKEY_NOT_LOADED, "No private key is loaded.") \
  X(LIMERR_PUBKEY_NOT_LOADED, "No public key is loaded.") \
  X(LIMERR_FILE_TOO_SMALL, "The file is too small.") \
  X(LIMERR_FILE_IO, "Reading or writing the file failed.") \
  X(LIMERR_INPUT_TOO_BIG, "The input is too big.")

#define LIM_CONST_ENUM(name, value) name = value,
#define LIM_ERR_ENUM(name, text) name,
enum { LIM_CONSTANTS(LIM_CONST_ENUM) LIMERR_FIRST_CARD = 100, LIM_ERRORS(LIM_ERR_ENUM) LIMERR_LAST_CARD };

#define LIM_GETTER(name, value) int CSharp_##name##_get(void) { return name; }
#define LIM_ERR_GETTER(name, text) LIM_GETTER(name, 0)
LIM_CONSTANTS(LIM_GETTER)
LIM_GETTER(LIMERR_FIRST_CARD, 0)
LIM_ERRORS(LIM_ERR_GETTER)
LIM_GETTER(LIMERR_LAST_CARD, 0)

#define LIM_ERR_NAME(name, text) #name,
#define LIM_ERR_TEXT(name, text) text,
static const char *aszErrName[] = { LIM_ERRORS(LIM_ERR_NAME) };
static const char *aszErrText[] = { LIM_ERRORS(LIM_ERR_TEXT) };

#define LIM_RSA_E 65537
#define LIM_MAX_KEYSIZE 4096
#define LIM_DEFAULT_KEYSIZE 1024
#define LIM_DEFAULT_HASHSIZE 256
#define LIM_MAX_SIG_HEX (LIM_MAX_KEYSIZE / 4)
#define LIM_STR(sz) ((sz) ? (sz) : "")

/* ---- Environments and licenses ---- */

typedef struct LIMENV {
  int nKeySize, nHashSize, nRsaDir, nLastErr;
  char szCall[64], szFile[LIMPAR_MAX_PATH + 1];
  BIGNUM *pP, *pQ, *pN, *pD, *pE;
} LIMENV;

/* What a license is for, and what a running product asks for. */
typedef struct LIMPROD {
  char szProduct[LIMPAR_MAX_LEN_PRODUCTID + 1];
  int nPlatform, nMajor, nMinor, nSize, nType;
} LIMPROD;

typedef struct LIMLIC {
  LIMENV *pEnv;
  int bLoaded, bVerified, bRequest;
  LIMPROD prod, req;
  int nUsers, nExpiry, nHostMask;
  char szFeatures[9], szSerial[LIMPAR_MAX_LEN_SERIAL + 1], szUUID[LIMPAR_MAX_LEN_UUID + 1];
  char szHost[LIMPAR_MAX_LEN_HOSTID + 1], szUserId[LIMPAR_MAX_LEN_USERID + 1];
  char szSig[LIM_MAX_SIG_HEX + 1];
} LIMLIC;

/* Records a call's status, with its name less "CSharp_" and its file, as the environment's last
 * error, and returns it. The error readers (lim_errctx and the three text calls) record nothing. */
static int lim_status(LIMENV *pEnv, const char *szFunc, const char *szFile, int nErr) {
  if (pEnv) {
    pEnv->nLastErr = nErr;
    snprintf(pEnv->szCall, sizeof pEnv->szCall, "%s", szFunc + strlen("CSharp_"));
    snprintf(pEnv->szFile, sizeof pEnv->szFile, "%s", LIM_STR(szFile));
  }
  return nErr;
}

#define LIM_RETURN(pEnv, szFile, nErr) return lim_status(pEnv, __func__, szFile, nErr)
#define LIM_LIC_ENV(pLic) ((pLic) ? (pLic)->pEnv : NULL)

static const EVP_MD *lim_md(int nBits) {
  switch (nBits) {
    case 160: return EVP_sha1();
    case 224: return EVP_sha224();
    case 256: return EVP_sha256();
    case 384: return EVP_sha384();
    case 512: return EVP_sha512();
  }
  return NULL;
}

/* Uppercase hex of nBytes into szHex. */
static void lim_hex(const unsigned char *pach, int nBytes, char *szHex) {
  int i;
  for (i = 0; i < nBytes; i++) sprintf(szHex + 2 * i, "%02X", pach[i]);
  szHex[2 * nBytes] = 0;
}

/* The first nChars (0: all) of the uppercase hex SHA-nBits of nBytes. */
static void lim_sha_hex(const void *p, size_t nBytes, int nBits, char *szHex, int nChars) {
  unsigned char achDigest[EVP_MAX_MD_SIZE];
  unsigned int nLen;
  EVP_Digest(p, nBytes, achDigest, &nLen, lim_md(nBits), NULL);
  lim_hex(achDigest, nChars ? nChars / 2 : (int)nLen, szHex);
}

/* Fills pach with nBytes drawn from the tag and seed alone: SHA-256 of both and a counter. */
static void lim_seed_bytes(const char *szTag, int nSeed, unsigned char *pach, int nBytes) {
  unsigned char achBlock[32];
  char szIn[128];
  unsigned int nCounter;
  for (nCounter = 0; nBytes > 0; nCounter++, pach += 32, nBytes -= 32) {
    int nIn = snprintf(szIn, sizeof szIn, "%s:%d:%u", szTag, nSeed, nCounter);
    EVP_Digest(szIn, nIn, achBlock, NULL, EVP_sha256(), NULL);
    memcpy(pach, achBlock, nBytes < 32 ? nBytes : 32);
  }
}

/* A file's bytes, NUL-terminated, or NULL where it cannot be read. */
static char *lim_read_file(const char *szFile, long *pnLen) {
  FILE *pFile = fopen(szFile, "rb");
  char *pach = NULL;
  long nLen;
  if (!pFile) return NULL;
  if (fseek(pFile, 0, SEEK_END) == 0 && (nLen = ftell(pFile)) >= 0 && fseek(pFile, 0, SEEK_SET) == 0
      && (pach = malloc(nLen + 1)) && fread(pach, 1, nLen, pFile) == (size_t)nLen) {
    pach[nLen] = 0;
    if (pnLen) *pnLen = nLen;
  } else {
    free(pach);
    pach = NULL;
  }
  fclose(pFile);
  return pach;
}

/* Writes text to a file, or, with an array name, one C declaration of a char array holding it. */
static int lim_write_text(const char *szFile, const char *szArray, const char *szText) {
  FILE *pFile = fopen(szFile, "w");
  int bOk;
  if (!pFile) return LIMERR_UNABLE_TO_OPEN_FILE;
  if (!szArray) {
    fputs(szText, pFile);
  } else {
    fprintf(pFile, "const char %s[] = \"", szArray);
    for (; *szText; szText++) {
      if (*szText == '\n') fputs("\\n", pFile);
      else fprintf(pFile, *szText == '"' || *szText == '\\' ? "\\%c" : "%c", *szText);
    }
    fputs("\";\n", pFile);
  }
  bOk = !ferror(pFile);
  return fclose(pFile) == 0 && bOk ? LIM_OK : LIMERR_FILE_IO;
}

static int lim_valid_keysize(int nKeySize) {
  return nKeySize >= 512 && nKeySize <= LIM_MAX_KEYSIZE && nKeySize % 256 == 0;
}

LIMENV *CSharp_lim_create_env(int nKeySize, int nHashSize, int *pnErr) {
  LIMENV *pEnv;
  if (nKeySize == LIMPAR_DEFAULT) nKeySize = LIM_DEFAULT_KEYSIZE;
  if (nHashSize == LIMPAR_DEFAULT) nHashSize = LIM_DEFAULT_HASHSIZE;
  *pnErr = !lim_valid_keysize(nKeySize) ? LIMERR_INVALID_KEYLEN : !lim_md(nHashSize) ? LIMERR_INVALID_INPUT
    : nHashSize + 16 > nKeySize ? LIMERR_SHORT_KEY : LIM_OK;
  if (*pnErr != LIM_OK) return NULL;
  if (!(pEnv = calloc(1, sizeof *pEnv)) || !(pEnv->pE = BN_new()) || !BN_set_word(pEnv->pE, LIM_RSA_E)) {
    free(pEnv);
    *pnErr = LIMERR_MEMORY;
    return NULL;
  }
  pEnv->nKeySize = nKeySize;
  pEnv->nHashSize = nHashSize;
  pEnv->nRsaDir = LIMPAR_PUBKEY;
  lim_status(pEnv, __func__, NULL, LIM_OK);
  return pEnv;
}

int CSharp_lim_delete_env(LIMENV *pEnv) {
  if (!pEnv) return LIMERR_INVALID_NULL;
  BN_clear_free(pEnv->pP);
  BN_clear_free(pEnv->pQ);
  BN_clear_free(pEnv->pD);
  BN_free(pEnv->pN);
  BN_free(pEnv->pE);
  free(pEnv);
  return LIM_OK;
}

int CSharp_lim_free_env(LIMENV **ppEnv) {
  int nErr;
  if (!ppEnv) return LIMERR_INVALID_NULL;
  nErr = CSharp_lim_delete_env(*ppEnv);
  *ppEnv = NULL;
  return nErr;
}

/* ---- Version and error texts ---- */

int CSharp_lim_get_verkey(int *pnMajor, int *pnMinor, int *pnRelease, int *pnRevision, char *szBuild) {
  if (!pnMajor || !pnMinor || !pnRelease || !pnRevision || !szBuild) return LIMERR_INVALID_NULL;
  *pnMajor = LIMVER_MAJOR;
  *pnMinor = LIMVER_MINOR;
  *pnRelease = LIMVER_RELEASE;
  *pnRevision = LIMVER_REVISION;
  snprintf(szBuild, 65, "limanLib stand-in, built %s %s", __DATE__, __TIME__);
  return LIM_OK;
}

int CSharp_lim_get_verstr(char *szVer) {
  if (!szVer) return LIMERR_INVALID_NULL;
  sprintf(szVer, "%d.%d.%d.%d", LIMVER_MAJOR, LIMVER_MINOR, LIMVER_RELEASE, LIMVER_REVISION);
  return LIM_OK;
}

static int lim_known_error(int nErr) {
  return nErr == LIM_OK || (nErr > LIMERR_FIRST_CARD && nErr < LIMERR_LAST_CARD);
}

static const char *lim_error_name(int nErr) {
  if (!lim_known_error(nErr)) nErr = LIMERR_BAD_ERRORCODE;
  return nErr == LIM_OK ? "LIM_OK" : aszErrName[nErr - LIMERR_FIRST_CARD - 1];
}

static const char *lim_error_text(int nErr) {
  if (!lim_known_error(nErr)) nErr = LIMERR_BAD_ERRORCODE;
  return nErr == LIM_OK ? "The call succeeded." : aszErrText[nErr - LIMERR_FIRST_CARD - 1];
}

void CSharp_lim_set_lasterr(LIMENV *pEnv, int nErr) {
  lim_status(pEnv, __func__, NULL, nErr);
}

char *CSharp_lim_errctx(LIMENV *pEnv) {
  char *szCtx = NULL;
  int nLen;
  if (!pEnv) return NULL;
  if (*pEnv->szFile) nLen = asprintf(&szCtx, "%s(%s): %s", pEnv->szCall, pEnv->szFile, lim_error_name(pEnv->nLastErr));
  else nLen = asprintf(&szCtx, "%s: %s", pEnv->szCall, lim_error_name(pEnv->nLastErr));
  return nLen < 0 ? NULL : szCtx;
}

char *CSharp_lim_errmacro(LIMENV *pEnv, int nErr) {
  return strdup(lim_error_name(nErr));
}

char *CSharp_lim_errmsg(LIMENV *pEnv, int nErr) {
  return strdup(lim_error_text(nErr));
}

int CSharp_lim_get_errmsg(LIMENV *pEnv, int nErr, char *szBuf) {
  if (!szBuf) return LIMERR_INVALID_NULL;
  snprintf(szBuf, LIMPAR_MAX_LENGTH_ERROR_MESSAGE + 1, "%s", lim_error_text(nErr));
  return lim_known_error(nErr) ? LIM_OK : LIMERR_BAD_ERRORCODE;
}

/* ---- Key pairs ---- */

/* Whether every char of the text is a hex digit. */
static int lim_all_hex(const char *szText) {
  return strspn(szText, "0123456789ABCDEFabcdef") == strlen(szText);
}

/* A number from text that is all hex and not zero, else NULL. */
static BIGNUM *lim_hex2bn(const char *szHex) {
  BIGNUM *pBn = NULL;
  if (!*LIM_STR(szHex) || !lim_all_hex(szHex) || !BN_hex2bn(&pBn, szHex)) return NULL;
  if (BN_is_zero(pBn)) {
    BN_free(pBn);
    return NULL;
  }
  return pBn;
}

/* Uppercase hex of a number, malloc'd. */
static char *lim_bn2hex(const BIGNUM *pBn) {
  char *szOssl = BN_bn2hex(pBn), *szHex = strdup(szOssl);
  OPENSSL_free(szOssl);
  return szHex;
}

/* pBn raised to e (bPublic) or to the private exponent, mod N; a new number. */
static BIGNUM *lim_rsa(LIMENV *pEnv, const BIGNUM *pBn, int bPublic) {
  BN_CTX *pCtx = BN_CTX_new();
  BIGNUM *pOut = BN_new();
  BN_mod_exp(pOut, pBn, bPublic ? pEnv->pE : pEnv->pD, pEnv->pN, pCtx);
  BN_CTX_free(pCtx);
  return pOut;
}

/* A prime of nBits, top two bits set, that e = 65537 suits: the next one up from random bits, or
 * from bits drawn from the tag and seed when a tag is given. */
static BIGNUM *lim_prime(int nBits, const char *szTag, int nSeed) {
  unsigned char ach[LIM_MAX_KEYSIZE / 8];
  BIGNUM *pBn;
  if (szTag) lim_seed_bytes(szTag, nSeed, ach, nBits / 8);
  else RAND_bytes(ach, nBits / 8);
  pBn = BN_bin2bn(ach, nBits / 8, NULL);
  BN_set_bit(pBn, nBits - 1);
  BN_set_bit(pBn, nBits - 2);
  BN_set_bit(pBn, 0);
  while (BN_check_prime(pBn, NULL, NULL) != 1 || BN_mod_word(pBn, LIM_RSA_E) == 1) BN_add_word(pBn, 2);
  return pBn;
}

/* Loads N, which must have the environment's key size; takes the number over. */
static int lim_set_public(LIMENV *pEnv, BIGNUM *pN) {
  if (BN_num_bits(pN) != pEnv->nKeySize) {
    BN_free(pN);
    return LIMERR_KEYSIZE_MISMATCH_ENV;
  }
  BN_free(pEnv->pN);
  pEnv->pN = pN;
  return LIM_OK;
}

/* Loads P and Q, with N = P·Q and the private exponent; takes the numbers over. */
static int lim_set_private(LIMENV *pEnv, BIGNUM *pP, BIGNUM *pQ) {
  BN_CTX *pCtx = BN_CTX_new();
  BIGNUM *pN = BN_new(), *pD = BN_new(), *pPhi = BN_new(), *pP1 = BN_dup(pP), *pQ1 = BN_dup(pQ);
  int nErr;
  BN_sub_word(pP1, 1);
  BN_sub_word(pQ1, 1);
  BN_mul(pN, pP, pQ, pCtx);
  BN_mul(pPhi, pP1, pQ1, pCtx);
  nErr = BN_num_bits(pN) != pEnv->nKeySize ? LIMERR_KEYSIZE_MISMATCH_ENV
    : !BN_mod_inverse(pD, pEnv->pE, pPhi, pCtx) ? LIMERR_INVALID_KEY : LIM_OK;
  if (nErr == LIM_OK) {
    BN_clear_free(pEnv->pP);
    BN_clear_free(pEnv->pQ);
    BN_clear_free(pEnv->pD);
    pEnv->pP = pP;
    pEnv->pQ = pQ;
    pEnv->pD = pD;
    lim_set_public(pEnv, pN);
  } else {
    BN_clear_free(pP);
    BN_clear_free(pQ);
    BN_clear_free(pD);
    BN_free(pN);
  }
  BN_clear_free(pPhi);
  BN_clear_free(pP1);
  BN_clear_free(pQ1);
  BN_CTX_free(pCtx);
  return nErr;
}

/* A new pair of the environment's size, random or drawn from the tag and seed. */
static int lim_make_pair(LIMENV *pEnv, const char *szTag, int nSeed) {
  char szTagQ[LIMPAR_MAX_LEN_PRODUCTID + 8];
  snprintf(szTagQ, sizeof szTagQ, "%s:Q", LIM_STR(szTag));
  return lim_set_private(pEnv, lim_prime(pEnv->nKeySize / 2, szTag, nSeed),
    lim_prime(pEnv->nKeySize / 2, szTag ? szTagQ : NULL, nSeed));
}

int CSharp_lim_new_keypair(LIMENV *pEnv, int nKeySize) {
  if (!pEnv) return LIMERR_INVALID_NULL;
  if (nKeySize != LIMPAR_DEFAULT && nKeySize != pEnv->nKeySize) LIM_RETURN(pEnv, NULL, LIMERR_KEYSIZE_MISMATCH_ENV);
  LIM_RETURN(pEnv, NULL, lim_make_pair(pEnv, NULL, 0));
}

/* Copies a key part, at most key size / 4 chars, into szOut; empty when not loaded. */
static void lim_copy_part(LIMENV *pEnv, const BIGNUM *pBn, char *szOut) {
  char *szHex = pBn ? lim_bn2hex(pBn) : NULL;
  snprintf(szOut, pEnv->nKeySize / 4 + 1, "%s", LIM_STR(szHex));
  free(szHex);
}

int CSharp_lim_get_keypair(LIMENV *pEnv, char *szP, char *szQ, char *szN) {
  if (!pEnv || !szP || !szQ || !szN) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  lim_copy_part(pEnv, pEnv->pP, szP);
  lim_copy_part(pEnv, pEnv->pQ, szQ);
  lim_copy_part(pEnv, pEnv->pN, szN);
  LIM_RETURN(pEnv, NULL, pEnv->pN ? LIM_OK : LIMERR_KEYS_NOT_LOADED);
}

/* Writes the named key files, plain or as C arrays; an existing file is not overwritten. */
static int lim_write_keys(LIMENV *pEnv, const char *szPrivateKeyFile, const char *szPublicKeyFile, int bCarr) {
  int bPrivate = *LIM_STR(szPrivateKeyFile) != 0, bPublic = *LIM_STR(szPublicKeyFile) != 0, nErr = LIM_OK;
  char *szP, *szQ, *szN, szText[2 * LIM_MAX_SIG_HEX + 4];
  if (bPrivate && !pEnv->pP) return LIMERR_PRIVKEY_NOT_LOADED;
  if (bPublic && !pEnv->pN) return LIMERR_PUBKEY_NOT_LOADED;
  if (bPrivate && access(szPrivateKeyFile, F_OK) == 0) return LIMERR_PRIVKEY_FILE_EXISTS;
  if (bPublic && access(szPublicKeyFile, F_OK) == 0) return LIMERR_PUBKEY_FILE_EXISTS;
  if (bPrivate) {
    szP = lim_bn2hex(pEnv->pP);
    szQ = lim_bn2hex(pEnv->pQ);
    snprintf(szText, sizeof szText, "%s\n%s\n", szP, szQ);
    nErr = lim_write_text(szPrivateKeyFile, bCarr ? "lim_private_key" : NULL, szText);
    free(szP);
    free(szQ);
  }
  if (bPublic && nErr == LIM_OK) {
    szN = lim_bn2hex(pEnv->pN);
    snprintf(szText, sizeof szText, "%s\n", szN);
    nErr = lim_write_text(szPublicKeyFile, bCarr ? "lim_public_key" : NULL, szText);
    free(szN);
  }
  return nErr;
}

int CSharp_lim_write_keypair(LIMENV *pEnv, const char *szPrivateKeyFile, const char *szPublicKeyFile) {
  if (!pEnv) return LIMERR_INVALID_NULL;
  LIM_RETURN(pEnv, szPrivateKeyFile, lim_write_keys(pEnv, szPrivateKeyFile, szPublicKeyFile, 0));
}

int CSharp_lim_write_keypair_carr(LIMENV *pEnv, const char *szPrivateKeyFile, const char *szPublicKeyFile) {
  if (!pEnv) return LIMERR_INVALID_NULL;
  LIM_RETURN(pEnv, szPrivateKeyFile, lim_write_keys(pEnv, szPrivateKeyFile, szPublicKeyFile, 1));
}

static int lim_load_public(LIMENV *pEnv, const char *szN) {
  BIGNUM *pN = lim_hex2bn(szN);
  return pN ? lim_set_public(pEnv, pN) : LIMERR_INVALID_KEY;
}

static int lim_load_private(LIMENV *pEnv, const char *szP, const char *szQ) {
  BIGNUM *pP = lim_hex2bn(szP), *pQ = lim_hex2bn(szQ);
  if (pP && pQ) return lim_set_private(pEnv, pP, pQ);
  BN_clear_free(pP);
  BN_clear_free(pQ);
  return LIMERR_INVALID_KEY;
}

int CSharp_lim_load_public_key(LIMENV *pEnv, const char *szPublicKey) {
  if (!pEnv || !szPublicKey) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  LIM_RETURN(pEnv, NULL, lim_load_public(pEnv, szPublicKey));
}

int CSharp_lim_load_private_key(LIMENV *pEnv, const char *szPrivateKeyP, const char *szPrivateKeyQ) {
  if (!pEnv || !szPrivateKeyP || !szPrivateKeyQ) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  LIM_RETURN(pEnv, NULL, lim_load_private(pEnv, szPrivateKeyP, szPrivateKeyQ));
}

int CSharp_lim_read_public_key(LIMENV *pEnv, const char *szPublicKeyFile) {
  char *szText;
  int nErr;
  if (!pEnv || !szPublicKeyFile) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  if (!(szText = lim_read_file(szPublicKeyFile, NULL))) LIM_RETURN(pEnv, szPublicKeyFile, LIMERR_PUBKEY_FILE_NOT_FOUND);
  szText[strcspn(szText, "\r\n")] = 0;
  nErr = lim_load_public(pEnv, szText);
  free(szText);
  LIM_RETURN(pEnv, szPublicKeyFile, nErr);
}

int CSharp_lim_read_private_key(LIMENV *pEnv, const char *szPrivateKeyFile) {
  char *szText, *szQ;
  int nErr;
  if (!pEnv || !szPrivateKeyFile) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  if (!(szText = lim_read_file(szPrivateKeyFile, NULL))) LIM_RETURN(pEnv, szPrivateKeyFile, LIMERR_PRIVKEY_FILE_NOT_FOUND);
  szQ = szText + strcspn(szText, "\r\n");
  if (*szQ) *szQ++ = 0;
  szQ += strspn(szQ, "\r\n");
  szQ[strcspn(szQ, "\r\n")] = 0;
  nErr = lim_load_private(pEnv, szText, szQ);
  free(szText);
  LIM_RETURN(pEnv, szPrivateKeyFile, nErr);
}

int CSharp_lim_parse_keypair(LIMENV *pEnv) {
  BN_CTX *pCtx;
  BIGNUM *pN;
  int nErr = LIM_OK;
  if (!pEnv) return LIMERR_INVALID_NULL;
  if (!pEnv->pN) LIM_RETURN(pEnv, NULL, LIMERR_KEYS_NOT_LOADED);
  if (pEnv->pP) {
    pCtx = BN_CTX_new();
    pN = BN_new();
    BN_mul(pN, pEnv->pP, pEnv->pQ, pCtx);
    if (BN_check_prime(pEnv->pP, pCtx, NULL) != 1 || BN_check_prime(pEnv->pQ, pCtx, NULL) != 1 || BN_cmp(pN, pEnv->pN))
      nErr = LIMERR_INVALID_KEY;
    BN_free(pN);
    BN_CTX_free(pCtx);
  }
  LIM_RETURN(pEnv, NULL, nErr);
}

int CSharp_lim_keys_loaded(LIMENV *pEnv) {
  if (!pEnv) return LIMERR_INVALID_NULL;
  lim_status(pEnv, __func__, NULL, LIM_OK);
  return (pEnv->pN ? LIMPAR_PUBKEY : 0) | (pEnv->pP ? LIMPAR_PRIVKEY : 0);
}

int CSharp_lim_set_rsa_dir(LIMENV *pEnv, int nFlag) {
  if (!pEnv) return LIMERR_INVALID_NULL;
  if (nFlag == LIMPAR_DEFAULT) nFlag = LIMPAR_PUBKEY;
  if (nFlag != LIMPAR_PUBKEY && nFlag != LIMPAR_PRIVKEY) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_INPUT);
  pEnv->nRsaDir = nFlag;
  LIM_RETURN(pEnv, NULL, LIM_OK);
}

/* 1 .. MAX_LEN_PRODUCTID chars of A-Z a-z 0-9 _ -. */
static int lim_valid_product(const char *szProduct) {
  size_t nLen = strlen(szProduct);
  return nLen > 0 && nLen <= LIMPAR_MAX_LEN_PRODUCTID
    && strspn(szProduct, "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_-") == nLen;
}

int CSharp_lim_gen_keypair(int nKeySize, int nSeed, const char *szProductCode) {
  char szPrivateKeyFile[LIMPAR_MAX_LEN_PRODUCTID + 16], szPublicKeyFile[LIMPAR_MAX_LEN_PRODUCTID + 16];
  LIMENV *pEnv;
  int nErr;
  if (!szProductCode) return LIMERR_INVALID_NULL;
  if (nKeySize == LIMPAR_DEFAULT) nKeySize = LIM_DEFAULT_KEYSIZE;
  if (!lim_valid_keysize(nKeySize)) return LIMERR_INVALID_KEYLEN;
  if (!lim_valid_product(szProductCode)) return LIMERR_RANGE_PRODUCT_CODE;
  if (mkdir(szProductCode, 0755) != 0 && errno != EEXIST) return LIMERR_MKDIR_FAILED;
  snprintf(szPrivateKeyFile, sizeof szPrivateKeyFile, "%s/private.key", szProductCode);
  snprintf(szPublicKeyFile, sizeof szPublicKeyFile, "%s/public.key", szProductCode);
  if (!(pEnv = CSharp_lim_create_env(nKeySize, 160, &nErr))) return nErr;
  nErr = lim_make_pair(pEnv, szProductCode, nSeed);
  if (nErr == LIM_OK) nErr = lim_write_keys(pEnv, szPrivateKeyFile, szPublicKeyFile, 0);
  CSharp_lim_delete_env(pEnv);
  return nErr;
}

int CSharp_lim_gen_keypair_ecp(int nKeySize, int nSeed) {
  int nCurve = nKeySize == 256 ? NID_X9_62_prime256v1 : nKeySize == 384 ? NID_secp384r1 : nKeySize == 521 ? NID_secp521r1 : 0;
  unsigned char ach[96], achPoint[160];
  char szTag[16], szPoint[2 * sizeof achPoint + 2], szText[sizeof achPoint + 2], *szK;
  EC_GROUP *pGroup;
  EC_POINT *pPoint;
  BN_CTX *pCtx;
  BIGNUM *pK, *pOrder;
  size_t nPoint;
  int nErr;
  if (!nCurve) return LIMERR_INVALID_KEYLEN;
  if (access("private.ecp", F_OK) == 0) return LIMERR_PRIVKEY_FILE_EXISTS;
  if (access("public.ecp", F_OK) == 0) return LIMERR_PUBKEY_FILE_EXISTS;
  pCtx = BN_CTX_new();
  pGroup = EC_GROUP_new_by_curve_name(nCurve);
  pPoint = EC_POINT_new(pGroup);
  snprintf(szTag, sizeof szTag, "ecp%d", nKeySize);
  lim_seed_bytes(szTag, nSeed, ach, sizeof ach);
  pK = BN_bin2bn(ach, sizeof ach, NULL);
  pOrder = BN_dup(EC_GROUP_get0_order(pGroup));
  BN_sub_word(pOrder, 1);
  BN_nnmod(pK, pK, pOrder, pCtx);
  BN_add_word(pK, 1);
  EC_POINT_mul(pGroup, pPoint, pK, NULL, NULL, pCtx);
  nPoint = EC_POINT_point2oct(pGroup, pPoint, POINT_CONVERSION_UNCOMPRESSED, achPoint, sizeof achPoint, pCtx);
  lim_hex(achPoint, nPoint, szPoint);
  strcat(szPoint, "\n");
  szK = lim_bn2hex(pK);
  snprintf(szText, sizeof szText, "%s\n", szK);
  nErr = lim_write_text("private.ecp", NULL, szText);
  if (nErr == LIM_OK) nErr = lim_write_text("public.ecp", NULL, szPoint);
  free(szK);
  BN_clear_free(pK);
  BN_free(pOrder);
  EC_POINT_free(pPoint);
  EC_GROUP_free(pGroup);
  BN_CTX_free(pCtx);
  return nErr;
}

/* ---- Host identity ---- */

int CSharp_lim_get_cpuid(char *szCpuId) {
  static const char *aszKey[] = { "vendor_id", "cpu family", "model", "model name", "stepping",
    "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };
  char szLine[512], szText[sizeof aszKey / sizeof *aszKey * sizeof szLine] = "";
  int abSeen[sizeof aszKey / sizeof *aszKey] = { 0 };
  size_t i, nKey;
  FILE *pFile;
  if (!szCpuId) return LIMERR_INVALID_NULL;
  if (!(pFile = fopen("/proc/cpuinfo", "r"))) return LIMERR_NOT_AVAILABLE;
  while (fgets(szLine, sizeof szLine, pFile)) {
    char *pColon = strchr(szLine, ':');
    if (!pColon) continue;
    for (nKey = pColon - szLine; nKey > 0 && isspace((unsigned char)szLine[nKey - 1]); nKey--) { }
    for (i = 0; i < sizeof aszKey / sizeof *aszKey; i++) {
      if (!abSeen[i] && strlen(aszKey[i]) == nKey && strncmp(szLine, aszKey[i], nKey) == 0) {
        abSeen[i] = 1;
        strcat(szText, szLine);
      }
    }
  }
  fclose(pFile);
  if (!*szText) return LIMERR_NOT_AVAILABLE;
  lim_sha_hex(szText, strlen(szText), 256, szCpuId, 16);
  return LIM_OK;
}

int CSharp_lim_get_macid(char *szMacId, int nId) {
  int nIndex = nId == LIMPAR_MACID ? 0 : nId == LIMPAR_MACID_2 ? 1 : nId == LIMPAR_MACID_3 ? 2 : nId == LIMPAR_MACID_4 ? 3 : -1;
  int nEntries, i, nFound = 0, nErr = LIMERR_NOT_AVAILABLE;
  struct dirent **ppEntry;
  if (!szMacId) return LIMERR_INVALID_NULL;
  if (nIndex < 0) return LIMERR_INVALID_INPUT;
  nEntries = scandir("/sys/class/net", &ppEntry, NULL, alphasort);
  for (i = 0; i < nEntries; i++) {
    char szPath[512], szAddress[64] = "";
    FILE *pFile;
    snprintf(szPath, sizeof szPath, "/sys/class/net/%s/address", ppEntry[i]->d_name);
    if (ppEntry[i]->d_name[0] != '.' && strcmp(ppEntry[i]->d_name, "lo") && (pFile = fopen(szPath, "r"))) {
      if (!fgets(szAddress, sizeof szAddress, pFile)) *szAddress = 0;
      fclose(pFile);
      szAddress[strcspn(szAddress, "\n")] = 0;
      if (strlen(szAddress) == 17 && strcmp(szAddress, "00:00:00:00:00:00") && nFound++ == nIndex) {
        strcpy(szMacId, szAddress);
        nErr = LIM_OK;
      }
    }
    free(ppEntry[i]);
  }
  if (nEntries >= 0) free(ppEntry);
  return nErr;
}

int CSharp_lim_get_userid(char *szUserId) {
  struct passwd passwd, *pPasswd = NULL;
  char achBuf[4096];
  if (!szUserId) return LIMERR_INVALID_NULL;
  getpwuid_r(geteuid(), &passwd, achBuf, sizeof achBuf, &pPasswd);
  if (!pPasswd || strlen(pPasswd->pw_name) > LIMPAR_MAX_LEN_USERID) return LIMERR_NOT_AVAILABLE;
  strcpy(szUserId, pPasswd->pw_name);
  return LIM_OK;
}

/* 32 hex digits, with or without braces and hyphens, as lowercase 8-4-4-4-12; "" otherwise. */
static void lim_canonical(const char *szText, char *szUUID) {
  char szDigits[33];
  size_t nLen = strlen(szText), nDigits = 0, i;
  int bBraces = nLen >= 2 && szText[0] == '{' && szText[nLen - 1] == '}';
  *szUUID = 0;
  for (i = bBraces; i < nLen - bBraces; i++) {
    if (szText[i] == '-') continue;
    if (!isxdigit((unsigned char)szText[i]) || nDigits == 32) return;
    szDigits[nDigits++] = tolower((unsigned char)szText[i]);
  }
  if (nDigits == 32) sprintf(szUUID, "%.8s-%.4s-%.4s-%.4s-%.12s", szDigits, szDigits + 8, szDigits + 12, szDigits + 16, szDigits + 20);
}

char *CSharp_lim_canonical_uuid(const char *szUUID) {
  char szCanonical[LIMPAR_MAX_LEN_UUID + 1];
  if (!szUUID) return NULL;
  lim_canonical(szUUID, szCanonical);
  return strdup(szCanonical);
}

int CSharp_lim_get_dmiuuid(char *szDMI) {
  static const char *aszFile[] = { "/sys/class/dmi/id/product_uuid", "/etc/machine-id" };
  size_t i;
  if (!szDMI) return LIMERR_INVALID_NULL;
  for (i = 0; i < 2; i++) {
    char *szText = lim_read_file(aszFile[i], NULL);
    if (!szText) continue;
    szText[strcspn(szText, "\r\n")] = 0;
    lim_canonical(szText, szDMI);
    free(szText);
    if (*szDMI) return LIM_OK;
  }
  return LIMERR_NOT_AVAILABLE;
}

int CSharp_lim_get_hostid(char *szHostId, int nHostIdMask) {
  char szText[1024] = "", szId[LIMPAR_MAX_PATH];
  struct stat st;
  int nBit, nErr;
  if (!szHostId) return LIMERR_INVALID_NULL;
  if (nHostIdMask == LIMPAR_DEFAULT) nHostIdMask = LIMPAR_HOSTNAME | LIMPAR_MACID;
  if (nHostIdMask <= 0 || nHostIdMask > 0x1FF) return LIMERR_INVALID_HOSTMASK;
  for (nBit = LIMPAR_CPUID; nBit <= LIMPAR_MACID_4; nBit <<= 1) {
    if (!(nHostIdMask & nBit)) continue;
    switch (nBit) {
      case LIMPAR_CPUID: nErr = CSharp_lim_get_cpuid(szId); break;
      case LIMPAR_DISKID:
        nErr = stat("/", &st) == 0 ? LIM_OK : LIMERR_NOT_AVAILABLE;
        snprintf(szId, sizeof szId, "%lu", (unsigned long)st.st_dev);
        break;
      case LIMPAR_HOSTNAME: nErr = gethostname(szId, sizeof szId) == 0 ? LIM_OK : LIMERR_NOT_AVAILABLE; break;
      case LIMPAR_USERID: nErr = CSharp_lim_get_userid(szId); break;
      case LIMPAR_DMI: nErr = CSharp_lim_get_dmiuuid(szId); break;
      default: nErr = CSharp_lim_get_macid(szId, nBit);
    }
    if (nErr != LIM_OK) return nErr;
    if (*szText) strcat(szText, "\n");
    strncat(szText, szId, sizeof szText - strlen(szText) - 1);
  }
  lim_sha_hex(szText, strlen(szText), 256, szHostId, 16);
  return LIM_OK;
}

/* ---- Random ids, hashes, encodings ---- */

static const char szDigits36[] = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

int CSharp_lim_gen_rkey(LIMENV *pEnv, int nSeed, int nLen, int nBase, char *szRandKey) {
  unsigned char ach[256];
  int i;
  if (!szRandKey) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  if (nLen < 1 || nBase < 2 || nBase > 36) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_INPUT);
  if (nLen > 256) LIM_RETURN(pEnv, NULL, LIMERR_INPUT_TOO_BIG);
  lim_seed_bytes("rkey", nSeed, ach, nLen);
  for (i = 0; i < nLen; i++) szRandKey[i] = szDigits36[ach[i] % nBase];
  szRandKey[nLen] = 0;
  LIM_RETURN(pEnv, NULL, LIM_OK);
}

int CSharp_lim_gen_uuid(LIMENV *pEnv, int nSeed, char *szRandUUID) {
  unsigned char ach[16];
  char szHex[33];
  if (!szRandUUID) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  lim_seed_bytes("uuid", nSeed, ach, sizeof ach);
  ach[6] = (ach[6] & 0x0F) | 0x40;
  ach[8] = (ach[8] & 0x3F) | 0x80;
  lim_hex(ach, sizeof ach, szHex);
  lim_canonical(szHex, szRandUUID);
  LIM_RETURN(pEnv, NULL, LIM_OK);
}

int CSharp_lim_gen_product_id(LIMENV *pEnv, int nSeed, char *szRandProductId) {
  unsigned char ach[20];
  int i;
  if (!szRandProductId) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  lim_seed_bytes("product", nSeed, ach, sizeof ach);
  for (i = 0; i < 20; i++) {
    *szRandProductId++ = szDigits36[ach[i] % 36];
    if (i % 5 == 4) *szRandProductId++ = i < 19 ? '-' : 0;
  }
  LIM_RETURN(pEnv, NULL, LIM_OK);
}

/* The first nChars of the SHA-nBits hex of the first nBytes of text. */
static int lim_hash_text(const char *pachBufferIn, int nBytesIn, char *szHash, int nBits, int nChars) {
  if (!pachBufferIn || !szHash) return LIMERR_INVALID_NULL;
  if (nBits == LIMPAR_DEFAULT) nBits = LIM_DEFAULT_HASHSIZE;
  if (nBytesIn < 0 || (size_t)nBytesIn > strlen(pachBufferIn) || !lim_md(nBits)) return LIMERR_INVALID_INPUT;
  lim_sha_hex(pachBufferIn, nBytesIn, nBits, szHash, nChars);
  return LIM_OK;
}

int CSharp_lim_get_hash16(const char *pachBufferIn, int nBytesIn, char *szBuf) {
  return lim_hash_text(pachBufferIn, nBytesIn, szBuf, 256, 16);
}

int CSharp_lim_get_hash12(const char *pachBufferIn, int nBytesIn, char *szBuf) {
  return lim_hash_text(pachBufferIn, nBytesIn, szBuf, 256, 12);
}

int CSharp_lim_get_hash8(const char *pachBufferIn, int nBytesIn, char *szBuf) {
  return lim_hash_text(pachBufferIn, nBytesIn, szBuf, 256, 8);
}

int CSharp_lim_get_sha(const char *pachBufferIn, int nBytesIn, char *pachHash, int nHashBits) {
  return lim_hash_text(pachBufferIn, nBytesIn, pachHash, nHashBits, 0);
}

int CSharp_lim_hash_file(const char *szKeyFile, char *szHash, int nHashSize) {
  long nLen;
  char *pach;
  int nErr;
  if (!szKeyFile || !szHash) return LIMERR_INVALID_NULL;
  if (!(pach = lim_read_file(szKeyFile, &nLen))) return LIMERR_FILE_NOT_FOUND;
  if (nHashSize == LIMPAR_DEFAULT) nHashSize = LIM_DEFAULT_HASHSIZE;
  nErr = lim_md(nHashSize) ? LIM_OK : LIMERR_INVALID_INPUT;
  if (nErr == LIM_OK) lim_sha_hex(pach, nLen, nHashSize, szHash, 0);
  free(pach);
  return nErr;
}

void CSharp_lim_b64_encode(const char *inbuffer, int inbytes, char *outbuffer, int *outbytes) {
  int nOut;
  if (!inbuffer || !outbuffer || inbytes < 0 || (size_t)inbytes > strlen(inbuffer)) return;
  nOut = EVP_EncodeBlock((unsigned char *)outbuffer, (const unsigned char *)inbuffer, inbytes);
  if (outbytes) *outbytes = nOut;
}

void CSharp_lim_b64_decode(const char *inbuffer, int inbytes, char *outbuffer, int *outbytes) {
  int nOut;
  if (!inbuffer || !outbuffer || inbytes < 0 || (size_t)inbytes > strlen(inbuffer)) return;
  nOut = EVP_DecodeBlock((unsigned char *)outbuffer, (const unsigned char *)inbuffer, inbytes);
  if (nOut < 0) nOut = 0;
  else nOut -= (inbytes > 0 && inbuffer[inbytes - 1] == '=') + (inbytes > 1 && inbuffer[inbytes - 2] == '=');
  outbuffer[nOut] = 0;
  if (outbytes) *outbytes = nOut;
}

char *CSharp_lim_base16(const unsigned char *pachBufferIn, int nBytesIn) {
  char *szHex;
  if (!pachBufferIn || nBytesIn < 0 || !(szHex = malloc(2 * (size_t)nBytesIn + 1))) return NULL;
  lim_hex(pachBufferIn, nBytesIn, szHex);
  return szHex;
}

/* ---- Licenses ---- */

/* Checks and fills what a license is for, in lim_load_lic's order. */
static int lim_set_prod(LIMPROD *pProd, const char *szProduct, int nPlatform, int nMajor, int nMinor, int nSize, int nType) {
  if (!szProduct) return LIMERR_INVALID_NULL;
  if (!lim_valid_product(szProduct)) return LIMERR_RANGE_PRODUCT_CODE;
  if (nPlatform < LIMPLAT_WIN32X86 || nPlatform > LIMPLAT_MINGW64) return LIMERR_RANGE_PLATFORM_CODE;
  if (nMajor < 0 || nMajor > LIMPROD_MAJOR_VER) return LIMERR_RANGE_MAJOR_VERSION;
  if (nMinor < 0 || nMinor > LIMPROD_MINOR_VER) return LIMERR_RANGE_MINOR_VERSION;
  if (nSize < LIMSIZE_DEMO || nSize > LIMSIZE_EXTENDED) return LIMERR_RANGE_SIZE_CODE;
  if (nType < LIMTYPE_EDUCATIONAL || nType > LIMTYPE_DEVELOPMENT) return LIMERR_RANGE_TYPE_CODE;
  strcpy(pProd->szProduct, szProduct);
  pProd->nPlatform = nPlatform;
  pProd->nMajor = nMajor;
  pProd->nMinor = nMinor;
  pProd->nSize = nSize;
  pProd->nType = nType;
  return LIM_OK;
}

/* Days from 1970-01-01 to a yyyymmdd date; LONG_MIN where it is no real date. */
static long lim_days(int nDate) {
  static const int anMonthDays[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
  long nYear = nDate / 10000, nMonth = nDate / 100 % 100, nDay = nDate % 100, nDoy;
  int bLeap = (nYear % 4 == 0 && nYear % 100 != 0) || nYear % 400 == 0;
  if (nYear < 1 || nMonth < 1 || nMonth > 12 || nDay < 1 || nDay > anMonthDays[nMonth - 1] + (nMonth == 2 && bLeap))
    return LONG_MIN;
  nYear -= nMonth <= 2;
  nDoy = (153 * (nMonth > 2 ? nMonth - 3 : nMonth + 9) + 2) / 5 + nDay - 1;
  return nYear * 365 + nYear / 4 - nYear / 100 + nYear / 400 + nDoy - 719468;
}

static long lim_today(void) {
  time_t now = time(NULL);
  struct tm tmNow;
  localtime_r(&now, &tmNow);
  return lim_days((tmNow.tm_year + 1900) * 10000 + (tmNow.tm_mon + 1) * 100 + tmNow.tm_mday);
}

/* An optional text field: at most nMax chars, holding no ';' and no line break. */
static int lim_check_text(const char *szText, size_t nMax) {
  return strlen(szText) > nMax ? LIMERR_BUFFER_TOO_LONG : strpbrk(szText, ";\r\n") ? LIMERR_INVALID_INPUT : LIM_OK;
}

static int lim_load_fields(LIMLIC *pLic, const char *szProductCode, int nPlatformId, int nMajorVersion, int nMinorVersion,
    int nSizeId, int nTypeId, int nUsers, int nExpiration, const char *pcFeatures, const char *szSerial, const char *szUUID,
    const char *szHost, const char *szUserId, int nHostIdMask) {
  LIMPROD prod;
  char szCanonical[LIMPAR_MAX_LEN_UUID + 1];
  int nErr = lim_set_prod(&prod, szProductCode, nPlatformId, nMajorVersion, nMinorVersion, nSizeId, nTypeId);
  if (nErr != LIM_OK) return nErr;
  szSerial = LIM_STR(szSerial);
  szUUID = LIM_STR(szUUID);
  szHost = LIM_STR(szHost);
  szUserId = LIM_STR(szUserId);
  lim_canonical(szUUID, szCanonical);
  if (nUsers < 0 || (nExpiration != 0 && lim_days(nExpiration) == LONG_MIN) || strlen(LIM_STR(pcFeatures)) > 8
      || !lim_all_hex(LIM_STR(pcFeatures))) return LIMERR_INVALID_INPUT;
  if ((nErr = lim_check_text(szSerial, LIMPAR_MAX_LEN_SERIAL)) != LIM_OK) return nErr;
  if (*szUUID && !*szCanonical) return LIMERR_INVALID_INPUT;
  if ((nErr = lim_check_text(szHost, LIMPAR_MAX_LEN_HOSTID)) != LIM_OK) return nErr;
  if ((nErr = lim_check_text(szUserId, LIMPAR_MAX_LEN_USERID)) != LIM_OK) return nErr;
  if (nHostIdMask != LIMPAR_DEFAULT && (nHostIdMask < 0 || nHostIdMask > 0x1FF)) return LIMERR_INVALID_HOSTMASK;
  pLic->prod = prod;
  pLic->nUsers = nUsers;
  pLic->nExpiry = nExpiration;
  strcpy(pLic->szFeatures, LIM_STR(pcFeatures));
  strcpy(pLic->szSerial, szSerial);
  strcpy(pLic->szUUID, szCanonical);
  strcpy(pLic->szHost, szHost);
  strcpy(pLic->szUserId, szUserId);
  pLic->nHostMask = nHostIdMask;
  pLic->bLoaded = 1;
  pLic->bVerified = 0;
  *pLic->szSig = 0;
  return LIM_OK;
}

static int lim_lic_state(LIMLIC *pLic) {
  return !pLic ? LIMERR_INVALID_NULL : !pLic->bLoaded ? LIMERR_LICENSE_NOT_LOADED : LIM_OK;
}

/* The license's state, recorded as the calling export's status. */
#define LIM_LIC_STATUS(pLic) lim_status(LIM_LIC_ENV(pLic), __func__, NULL, lim_lic_state(pLic))

/* The key text before the signature: the fields joined by ';', and a ';'. */
static void lim_lic_text(LIMLIC *pLic, char *szText) {
  snprintf(szText, LIMPAR_MAX_LIC_STRING_LEN + 1, "%s;%d;%d;%d;%d;%d;%d;%d;%s;%s;%s;%s;%s;%d;", pLic->prod.szProduct,
    pLic->prod.nPlatform, pLic->prod.nMajor, pLic->prod.nMinor, pLic->prod.nSize, pLic->prod.nType, pLic->nUsers,
    pLic->nExpiry, pLic->szFeatures, pLic->szSerial, pLic->szUUID, pLic->szHost, pLic->szUserId, pLic->nHostMask);
}

/* The key text's SHA, of the environment's hash size, as a number. */
static BIGNUM *lim_lic_hash(LIMLIC *pLic) {
  unsigned char achDigest[EVP_MAX_MD_SIZE];
  unsigned int nLen;
  char szText[LIMPAR_MAX_LIC_STRING_LEN + 1];
  lim_lic_text(pLic, szText);
  EVP_Digest(szText, strlen(szText), achDigest, &nLen, lim_md(pLic->pEnv->nHashSize), NULL);
  return BN_bin2bn(achDigest, nLen, NULL);
}

static void lim_lic_key(LIMLIC *pLic, char *szKey) {
  lim_lic_text(pLic, szKey);
  strcat(szKey, pLic->szSig);
}

static int lim_verify(LIMLIC *pLic) {
  BIGNUM *pSig, *pHash, *pCheck;
  int nErr = lim_lic_state(pLic);
  if (nErr != LIM_OK) return nErr;
  if (!pLic->pEnv->pN) return LIMERR_PUBKEY_NOT_LOADED;
  if (!(pSig = lim_hex2bn(pLic->szSig))) return LIMERR_INVALID_LICENSE;
  pHash = lim_lic_hash(pLic);
  pCheck = lim_rsa(pLic->pEnv, pSig, 1);
  pLic->bVerified = BN_cmp(pSig, pLic->pEnv->pN) < 0 && BN_cmp(pCheck, pHash) == 0;
  BN_free(pSig);
  BN_free(pHash);
  BN_free(pCheck);
  return pLic->bVerified ? LIM_OK : LIMERR_INVALID_LICENSE;
}

/* A whole decimal int from text. */
static int lim_parse_int(const char *szText, int *pnValue) {
  char *pEnd;
  long nValue = strtol(szText, &pEnd, 10);
  *pnValue = (int)nValue;
  return *szText && !*pEnd && nValue >= INT_MIN && nValue <= INT_MAX;
}

/* Parses key text into a license; the flag is cleared. */
static int lim_parse(const char *szBuffer, LIMLIC *pLic) {
  static const int anNumeric[] = { 1, 2, 3, 4, 5, 6, 7, 13 };
  char *szCopy = strdup(szBuffer), *szRest = szCopy, *aszField[15];
  int anValue[15] = { 0 }, nFields = 0, i, nErr = LIMERR_INVALID_LICENSE;
  if (!szCopy) return LIMERR_MEMORY;
  while (nFields < 15 && szRest) aszField[nFields++] = strsep(&szRest, ";");
  for (i = 0; i < 8 && nFields == 15 && !szRest; i++) {
    if (!lim_parse_int(aszField[anNumeric[i]], &anValue[anNumeric[i]])) break;
  }
  if (i == 8 && strlen(aszField[14]) <= LIM_MAX_SIG_HEX && lim_all_hex(aszField[14])) {
    nErr = lim_load_fields(pLic, aszField[0], anValue[1], anValue[2], anValue[3], anValue[4], anValue[5], anValue[6],
      anValue[7], aszField[8], aszField[9], aszField[10], aszField[11], aszField[12], anValue[13]);
    if (nErr == LIM_OK) strcpy(pLic->szSig, aszField[14]);
  }
  free(szCopy);
  return nErr;
}

LIMLIC *CSharp_lim_create_lic(LIMENV *pEnv, int *pnErr) {
  LIMLIC *pLic = NULL;
  if (!pEnv) *pnErr = LIMERR_INVALID_NULL;
  else *pnErr = lim_status(pEnv, __func__, NULL, (pLic = calloc(1, sizeof *pLic)) ? LIM_OK : LIMERR_MEMORY);
  if (pLic) pLic->pEnv = pEnv;
  return pLic;
}

int CSharp_lim_delete_lic(LIMLIC *pLic) {
  if (!pLic) return LIMERR_INVALID_NULL;
  lim_status(pLic->pEnv, __func__, NULL, LIM_OK);
  free(pLic);
  return LIM_OK;
}

int CSharp_lim_free_lic(LIMLIC **ppLic) {
  int nErr;
  if (!ppLic) return LIMERR_INVALID_NULL;
  nErr = CSharp_lim_delete_lic(*ppLic);
  *ppLic = NULL;
  return nErr;
}

int CSharp_lim_load_lic(LIMLIC *pLic, const char *szProductCode, int mPlatformId, int nMajorVersion, int nMinorVersion,
    int mSizeId, int mTypeId, int nUsers, int nExpiration, const char *pcFeatures, const char *szSerial,
    const char *szUUID, const char *szHost, const char *szUserId, int nHostIdMask) {
  if (!pLic) return LIMERR_INVALID_NULL;
  LIM_RETURN(pLic->pEnv, NULL, lim_load_fields(pLic, szProductCode, mPlatformId, nMajorVersion, nMinorVersion, mSizeId,
    mTypeId, nUsers, nExpiration, pcFeatures, szSerial, szUUID, szHost, szUserId, nHostIdMask));
}

int CSharp_lim_set_licreq(LIMLIC *pLic, int mPlatformId, const char *szProductCode, int nMajorVersion, int nMinorVersion,
    int mSizeId, int mTypeId) {
  int nErr;
  if (!pLic) return LIMERR_INVALID_NULL;
  nErr = lim_set_prod(&pLic->req, szProductCode, mPlatformId, nMajorVersion, nMinorVersion, mSizeId, mTypeId);
  if (nErr == LIM_OK) pLic->bRequest = 1;
  LIM_RETURN(pLic->pEnv, NULL, nErr);
}

int CSharp_lim_sign_lic(LIMLIC *pLic) {
  BIGNUM *pHash, *pSig;
  char *szSig;
  int nErr = lim_lic_state(pLic);
  if (nErr == LIM_OK && !pLic->pEnv->pD) nErr = LIMERR_PRIVKEY_NOT_LOADED;
  if (nErr != LIM_OK) LIM_RETURN(LIM_LIC_ENV(pLic), NULL, nErr);
  pHash = lim_lic_hash(pLic);
  pSig = lim_rsa(pLic->pEnv, pHash, 0);
  szSig = lim_bn2hex(pSig);
  strcpy(pLic->szSig, szSig);
  pLic->bVerified = 0;
  free(szSig);
  BN_free(pSig);
  BN_free(pHash);
  LIM_RETURN(pLic->pEnv, NULL, LIM_OK);
}

int CSharp_lim_veri_lic(LIMLIC *pLic) {
  LIM_RETURN(LIM_LIC_ENV(pLic), NULL, lim_verify(pLic));
}

int CSharp_lim_is_verified(LIMLIC *pLic) {
  lim_status(LIM_LIC_ENV(pLic), __func__, NULL, pLic ? LIM_OK : LIMERR_INVALID_NULL);
  return pLic && pLic->bVerified;
}

int CSharp_lim_assert_valid(LIMLIC *pLic) {
  char szId[LIMPAR_MAX_LEN_HOSTID + 1];
  LIMPROD *pProd, *pReq;
  int nErr = lim_lic_state(pLic);
  if (nErr == LIM_OK && !pLic->bVerified) nErr = lim_verify(pLic);
  if (nErr == LIM_OK && pLic->bRequest) {
    pProd = &pLic->prod;
    pReq = &pLic->req;
    nErr = strcmp(pProd->szProduct, pReq->szProduct) ? LIMERR_INVALID_PRODUCT_CODE
      : pProd->nPlatform != pReq->nPlatform ? LIMERR_INVALID_PLATFORM
      : pProd->nMajor != pReq->nMajor || pProd->nMinor < pReq->nMinor ? LIMERR_INVALID_PRODUCT_VERSION
      : pProd->nSize < pReq->nSize || pProd->nType != pReq->nType ? LIMERR_INVALID_DOMAIN : LIM_OK;
  }
  if (nErr == LIM_OK && pLic->nExpiry && lim_days(pLic->nExpiry) < lim_today()) nErr = LIMERR_LICENSE_EXPIRED;
  if (nErr == LIM_OK && *pLic->szUserId && (CSharp_lim_get_userid(szId) != LIM_OK || strcmp(szId, pLic->szUserId)))
    nErr = LIMERR_INVALID_USER;
  if (nErr == LIM_OK && *pLic->szHost && (CSharp_lim_get_hostid(szId, pLic->nHostMask) != LIM_OK || strcmp(szId, pLic->szHost)))
    nErr = LIMERR_INVALID_HOST;
  LIM_RETURN(LIM_LIC_ENV(pLic), NULL, nErr);
}

int CSharp_lim_days_to_expiry(LIMLIC *pLic) {
  int nErr = LIM_LIC_STATUS(pLic);
  return nErr != LIM_OK ? nErr : pLic->nExpiry ? (int)(lim_days(pLic->nExpiry) - lim_today()) : INT_MAX;
}

/* A field getter: the field, or the code of a NULL or empty license. */
#define LIM_LIC_GETTER(name, field) \
  int CSharp_##name(LIMLIC *pLic) { \
    int nErr = LIM_LIC_STATUS(pLic); \
    return nErr != LIM_OK ? nErr : pLic->field; \
  }
LIM_LIC_GETTER(lim_platform_id, prod.nPlatform)
LIM_LIC_GETTER(lim_major_version, prod.nMajor)
LIM_LIC_GETTER(lim_minor_version, prod.nMinor)
LIM_LIC_GETTER(lim_type_id, prod.nType)
LIM_LIC_GETTER(lim_size_id, prod.nSize)

char *CSharp_lim_product_id(LIMLIC *pLic) {
  return LIM_LIC_STATUS(pLic) != LIM_OK ? NULL : strdup(pLic->prod.szProduct);
}

char *CSharp_lim_lic_id(LIMLIC *pLic) {
  return LIM_LIC_STATUS(pLic) != LIM_OK ? NULL : strdup(pLic->szUUID);
}

int CSharp_lim_has_feature(LIMLIC *pLic, int idSlot, int nMask) {
  char szSlot[3] = "";
  int nErr = lim_lic_state(pLic);
  if (nErr == LIM_OK && (idSlot < 0 || idSlot >= LIMPAR_NUM_FEATURE_SLOTS)) nErr = LIMERR_INVALID_INPUT;
  lim_status(LIM_LIC_ENV(pLic), __func__, NULL, nErr);
  if (nErr != LIM_OK) return nErr;
  if (strlen(pLic->szFeatures) > (size_t)(2 * idSlot)) strncpy(szSlot, pLic->szFeatures + 2 * idSlot, 2);
  return ((int)strtol(szSlot, NULL, 16) & nMask) == nMask;
}

int CSharp_lim_get_licsha(LIMLIC *pLic, char *pachHash) {
  char szText[LIMPAR_MAX_LIC_STRING_LEN + 1];
  int nErr = pachHash ? lim_lic_state(pLic) : LIMERR_INVALID_NULL;
  if (nErr == LIM_OK) {
    lim_lic_text(pLic, szText);
    lim_sha_hex(szText, strlen(szText), pLic->pEnv->nHashSize, pachHash, 0);
  }
  LIM_RETURN(LIM_LIC_ENV(pLic), NULL, nErr);
}

char *CSharp_lim_get_lickey(LIMLIC *pLic) {
  char szKey[LIMPAR_MAX_LIC_STRING_LEN + 1];
  if (LIM_LIC_STATUS(pLic) != LIM_OK) return NULL;
  lim_lic_key(pLic, szKey);
  return strdup(szKey);
}

int CSharp_lim_copy_lic2str(LIMLIC *pLic, char *szKey) {
  int nErr = szKey ? lim_lic_state(pLic) : LIMERR_INVALID_NULL;
  if (nErr == LIM_OK) lim_lic_key(pLic, szKey);
  LIM_RETURN(LIM_LIC_ENV(pLic), NULL, nErr);
}

int CSharp_lim_copy_str2lic(const char *szBuffer, LIMLIC *pLic) {
  if (!szBuffer || !pLic) LIM_RETURN(LIM_LIC_ENV(pLic), NULL, LIMERR_INVALID_NULL);
  LIM_RETURN(pLic->pEnv, NULL, lim_parse(szBuffer, pLic));
}

static int lim_write_key(LIMLIC *pLic, const char *szKeyFile, const char *szArray) {
  char szKey[LIMPAR_MAX_LIC_STRING_LEN + 2];
  int nErr = lim_lic_state(pLic);
  if (nErr != LIM_OK) return nErr;
  if (!*LIM_STR(szKeyFile)) return LIMERR_INVALID_LICENSE_FILE_NAME;
  lim_lic_key(pLic, szKey);
  if (!szArray) strcat(szKey, "\n");
  return lim_write_text(szKeyFile, szArray, szKey);
}

int CSharp_lim_write_lickey(LIMLIC *pLic, const char *szKeyFile) {
  LIM_RETURN(LIM_LIC_ENV(pLic), szKeyFile, lim_write_key(pLic, szKeyFile, NULL));
}

int CSharp_lim_write_lickey_carr(LIMLIC *pLic, const char *szKeyFile) {
  LIM_RETURN(LIM_LIC_ENV(pLic), szKeyFile, lim_write_key(pLic, szKeyFile, "lim_license_key"));
}

int CSharp_lim_fget_lickey(const char *szKeyFile, char *szKey) {
  char *szText;
  size_t nLen;
  if (!szKeyFile || !szKey) return LIMERR_INVALID_NULL;
  if (!(szText = lim_read_file(szKeyFile, NULL))) return LIMERR_FILE_NOT_FOUND;
  nLen = strcspn(szText, "\r\n");
  if (nLen > 0 && nLen <= LIMPAR_MAX_LIC_STRING_LEN) {
    memcpy(szKey, szText, nLen);
    szKey[nLen] = 0;
  }
  free(szText);
  return nLen == 0 ? LIMERR_FILE_TOO_SMALL : nLen > LIMPAR_MAX_LIC_STRING_LEN ? LIMERR_INPUT_TOO_BIG : LIM_OK;
}

/* Creates a license from key text and verifies it; NULL with the code on any failure. */
static LIMLIC *lim_lic_from_key(LIMENV *pEnv, const char *szKey, int *pnErr) {
  LIMLIC *pLic = CSharp_lim_create_lic(pEnv, pnErr);
  if (pLic && (*pnErr = lim_parse(szKey, pLic)) == LIM_OK) *pnErr = lim_verify(pLic);
  if (pLic && *pnErr != LIM_OK) CSharp_lim_free_lic(&pLic);
  return pLic;
}

LIMLIC *CSharp_lim_create_lic_fromkey(LIMENV *pEnv, const char *szKey, int *pnErr) {
  LIMLIC *pLic = NULL;
  *pnErr = LIMERR_INVALID_NULL;
  if (szKey) pLic = lim_lic_from_key(pEnv, szKey, pnErr);
  lim_status(pEnv, __func__, NULL, *pnErr);
  return pLic;
}

LIMLIC *CSharp_lim_create_lic_fromfile(LIMENV *pEnv, const char *szKeyFile, int *pnErr) {
  char szKey[LIMPAR_MAX_LIC_STRING_LEN + 1];
  LIMLIC *pLic = NULL;
  if ((*pnErr = pEnv ? CSharp_lim_fget_lickey(szKeyFile, szKey) : LIMERR_INVALID_NULL) == LIM_OK)
    pLic = lim_lic_from_key(pEnv, szKey, pnErr);
  lim_status(pEnv, __func__, szKeyFile, *pnErr);
  return pLic;
}

int CSharp_lim_print_lic(LIMLIC *pLic, char *szBuf) {
  int nErr = szBuf ? lim_lic_state(pLic) : LIMERR_INVALID_NULL;
  if (nErr == LIM_OK) {
    snprintf(szBuf, LIMPAR_MAX_LIC_STRING_LEN + 1, "Product: %s\nPlatform: %d\nMajor version: %d\nMinor version: %d\n"
      "Size: %d\nType: %d\nUsers: %d\nExpiry: %d\nFeatures: %s\nSerial: %s\nUUID: %s\nHost: %s\nUser: %s\n"
      "Host mask: %d\nVerified: %s\n", pLic->prod.szProduct, pLic->prod.nPlatform, pLic->prod.nMajor, pLic->prod.nMinor,
      pLic->prod.nSize, pLic->prod.nType, pLic->nUsers, pLic->nExpiry, pLic->szFeatures, pLic->szSerial, pLic->szUUID,
      pLic->szHost, pLic->szUserId, pLic->nHostMask, pLic->bVerified ? "yes" : "no");
  }
  LIM_RETURN(LIM_LIC_ENV(pLic), NULL, nErr);
}

/* ---- Encryption and hidden messages ---- */

int CSharp_lim_exd_bstream(LIMENV *pEnv, const char *pachBufferIn, int nBytesIn, char *pachBufferOut, int *pnBytesOut, int nDirection) {
  unsigned char ach[LIM_MAX_KEYSIZE / 8];
  char szChunk[LIM_MAX_SIG_HEX + 1];
  int nKeyBytes, bPublic, nIn, nOut = 0, nLen, nErr = LIM_OK;
  BIGNUM *pIn, *pOut;
  if (!pEnv || !pachBufferIn || !pachBufferOut) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_NULL);
  *pnBytesOut = 0;
  if (nDirection != LIMPAR_ENCRYPT && nDirection != LIMPAR_DECRYPT) LIM_RETURN(pEnv, NULL, LIMERR_INVALID_INPUT);
  bPublic = (nDirection == LIMPAR_ENCRYPT) == (pEnv->nRsaDir == LIMPAR_PUBKEY);
  if (bPublic ? !pEnv->pN : !pEnv->pD) LIM_RETURN(pEnv, NULL, bPublic ? LIMERR_PUBKEY_NOT_LOADED : LIMERR_PRIVKEY_NOT_LOADED);
  nKeyBytes = pEnv->nKeySize / 8;
  if (nBytesIn < 0 || (size_t)nBytesIn > strlen(pachBufferIn) || (nDirection == LIMPAR_DECRYPT && nBytesIn % (2 * nKeyBytes)))
    LIM_RETURN(pEnv, NULL, LIMERR_INVALID_INPUT);
  for (nIn = 0; nIn < nBytesIn && nErr == LIM_OK; ) {
    if (nDirection == LIMPAR_ENCRYPT) {
      nLen = nBytesIn - nIn < nKeyBytes - 2 ? nBytesIn - nIn : nKeyBytes - 2;
      ach[0] = 0x01;
      memcpy(ach + 1, pachBufferIn + nIn, nLen);
      nIn += nLen;
      pIn = BN_bin2bn(ach, nLen + 1, NULL);
      pOut = lim_rsa(pEnv, pIn, bPublic);
      BN_bn2binpad(pOut, ach, nKeyBytes);
      lim_hex(ach, nKeyBytes, pachBufferOut + nOut);
      nOut += 2 * nKeyBytes;
    } else {
      memcpy(szChunk, pachBufferIn + nIn, 2 * nKeyBytes);
      szChunk[2 * nKeyBytes] = 0;
      nIn += 2 * nKeyBytes;
      pIn = lim_hex2bn(szChunk);
      pOut = pIn && BN_cmp(pIn, pEnv->pN) < 0 ? lim_rsa(pEnv, pIn, bPublic) : NULL;
      nLen = pOut ? BN_bn2bin(pOut, ach) : 0;
      if (nLen < 1 || ach[0] != 0x01) nErr = LIMERR_INVALID_INPUT;
      else memcpy(pachBufferOut + nOut, ach + 1, nLen - 1);
      nOut += nLen - 1;
    }
    BN_free(pIn);
    BN_clear_free(pOut);
  }
  if (nErr != LIM_OK) nOut = 0;
  pachBufferOut[nOut] = 0;
  *pnBytesOut = nOut;
  LIM_RETURN(pEnv, NULL, nErr);
}

int CSharp_lim_write_secretmsg(LIMENV *pEnv, const char *szPlainText, const char *szSecretMsgFile) {
  char *szHex;
  int nLen, nErr;
  if (!pEnv || !szPlainText || !szSecretMsgFile) LIM_RETURN(pEnv, szSecretMsgFile, LIMERR_INVALID_NULL);
  nLen = strlen(szPlainText);
  if (!(szHex = malloc((nLen / (pEnv->nKeySize / 8 - 2) + 1) * (pEnv->nKeySize / 4) + 1))) LIM_RETURN(pEnv, szSecretMsgFile, LIMERR_MEMORY);
  nErr = CSharp_lim_exd_bstream(pEnv, szPlainText, nLen, szHex, &nLen, LIMPAR_ENCRYPT);
  if (nErr == LIM_OK) nErr = lim_write_text(szSecretMsgFile, NULL, szHex);
  free(szHex);
  LIM_RETURN(pEnv, szSecretMsgFile, nErr);
}

/* Where the bits go in an uncompressed 24-bit BMP: the pixel bytes, row by row, padding left out. */
typedef struct LIMBMP {
  long nOffset, nRow, nStride, nBits;
} LIMBMP;

static int lim_bmp(const unsigned char *pach, long nLen, LIMBMP *pBmp) {
  long nWidth, nHeight;
  if (nLen < 54 || pach[0] != 'B' || pach[1] != 'M') return LIMERR_NOT_SUPPORTED;
  pBmp->nOffset = pach[10] | pach[11] << 8 | pach[12] << 16 | (long)pach[13] << 24;
  nWidth = (int32_t)(pach[18] | pach[19] << 8 | pach[20] << 16 | (uint32_t)pach[21] << 24);
  nHeight = (int32_t)(pach[22] | pach[23] << 8 | pach[24] << 16 | (uint32_t)pach[25] << 24);
  if (nHeight < 0) nHeight = -nHeight;
  pBmp->nRow = 3 * nWidth;
  pBmp->nStride = (pBmp->nRow + 3) & ~3L;
  pBmp->nBits = pBmp->nRow * nHeight;
  if ((pach[28] | pach[29] << 8) != 24 || (pach[30] | pach[31] | pach[32] | pach[33]) != 0 || nWidth <= 0
      || pBmp->nOffset + pBmp->nStride * nHeight > nLen) return LIMERR_NOT_SUPPORTED;
  return LIM_OK;
}

static unsigned char *lim_bmp_byte(unsigned char *pach, const LIMBMP *pBmp, long nBit) {
  return pach + pBmp->nOffset + nBit / pBmp->nRow * pBmp->nStride + nBit % pBmp->nRow;
}

int CSharp_lim_st_encode(const char *szBMPFile, const char *szSecretText, const char *szBMPFileOut) {
  unsigned char *pach;
  long nLen, nText, nBit;
  LIMBMP bmp;
  int nErr;
  FILE *pFile;
  if (!szBMPFile || !szSecretText || !szBMPFileOut) return LIMERR_INVALID_NULL;
  if (!(pach = (unsigned char *)lim_read_file(szBMPFile, &nLen))) return LIMERR_FILE_NOT_FOUND;
  nText = strlen(szSecretText);
  if ((nErr = lim_bmp(pach, nLen, &bmp)) == LIM_OK && 32 + 8 * nText > bmp.nBits) nErr = LIMERR_FILE_TOO_SMALL;
  for (nBit = 0; nErr == LIM_OK && nBit < 32 + 8 * nText; nBit++) {
    int nValue = nBit < 32 ? nText >> (31 - nBit) : (unsigned char)szSecretText[(nBit - 32) / 8] >> (7 - (nBit - 32) % 8);
    unsigned char *pByte = lim_bmp_byte(pach, &bmp, nBit);
    *pByte = (*pByte & ~1) | (nValue & 1);
  }
  if (nErr == LIM_OK) {
    if (!(pFile = fopen(szBMPFileOut, "wb"))) nErr = LIMERR_UNABLE_TO_OPEN_FILE;
    else if ((fwrite(pach, 1, nLen, pFile) != (size_t)nLen) | (fclose(pFile) != 0)) nErr = LIMERR_FILE_IO;
  }
  free(pach);
  return nErr;
}

char *CSharp_lim_st_decode(const char *szBMPFileOut, const char *szOutputFile, int *pnErr) {
  unsigned char *pach;
  char *szText = NULL;
  long nLen, nText = 0, nBit;
  LIMBMP bmp;
  if (!szBMPFileOut) {
    *pnErr = LIMERR_INVALID_NULL;
    return NULL;
  }
  if (!(pach = (unsigned char *)lim_read_file(szBMPFileOut, &nLen))) {
    *pnErr = LIMERR_FILE_NOT_FOUND;
    return NULL;
  }
  if ((*pnErr = lim_bmp(pach, nLen, &bmp)) == LIM_OK && bmp.nBits < 32) *pnErr = LIMERR_FILE_TOO_SMALL;
  for (nBit = 0; *pnErr == LIM_OK && nBit < 32; nBit++) nText = nText << 1 | (*lim_bmp_byte(pach, &bmp, nBit) & 1);
  if (*pnErr == LIM_OK && 32 + 8 * nText > bmp.nBits) *pnErr = LIMERR_INVALID_INPUT;
  if (*pnErr == LIM_OK && !(szText = calloc(nText + 1, 1))) *pnErr = LIMERR_MEMORY;
  for (nBit = 0; *pnErr == LIM_OK && nBit < 8 * nText; nBit++)
    szText[nBit / 8] = szText[nBit / 8] << 1 | (*lim_bmp_byte(pach, &bmp, 32 + nBit) & 1);
  free(pach);
  if (*pnErr == LIM_OK && *LIM_STR(szOutputFile)) *pnErr = lim_write_text(szOutputFile, NULL, szText);
  if (*pnErr != LIM_OK) {
    free(szText);
    szText = NULL;
  }
  return szText;
}
