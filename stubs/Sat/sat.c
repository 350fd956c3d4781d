/* Stands in for the SAT CF-e device maker's library (the one Svc_Sat loads from
 * Config_Dfe_Sat_DllFile): AtivarSAT, EnviarDadosVenda, CancelarUltimaVenda, ConsultarSAT and
 * ConsultarStatusOperacional, with their pipe-separated replies. The device state (activation
 * code, UF, last CF-e number and the last sale) is kept in "sat-state" beside the library, because
 * the caller loads and frees the library on every command. The device cannot sign: the CF-e carries
 * no XML signature and assinaturaQRCODE is the base64 of the QR fields. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define SERIE "900004019"

typedef struct { int uf, ncfe; char codigo[64], chave[48], emit[16], dest[16], vcfe[24], demi[9], hemi[7]; } Estado;

static char reply[1 << 18], xml[1 << 17];

static void state_path(char *path) {
  Dl_info info;
  dladdr((void *)state_path, &info);
  snprintf(path, 4096, "%s", info.dli_fname);
  char *slash = strrchr(path, '/');
  strcpy(slash ? slash + 1 : path, "sat-state");
}

static int load(Estado *e) {
  char path[4096];
  memset(e, 0, sizeof *e);
  state_path(path);
  FILE *f = fopen(path, "r");
  if (!f) return 0;
  int n = fscanf(f, "%d %63s %d %47s %15s %15s %23s %8s %6s", &e->uf, e->codigo, &e->ncfe, e->chave, e->emit, e->dest, e->vcfe, e->demi, e->hemi);
  fclose(f);
  if (e->dest[0] == '-') e->dest[0] = 0;
  return n >= 3;
}

static void save(const Estado *e) {
  char path[4096];
  state_path(path);
  FILE *f = fopen(path, "w");
  fprintf(f, "%d %s %d %s %s %s %s %s %s\n", e->uf, e->codigo, e->ncfe, e->chave[0] ? e->chave : "-", e->emit[0] ? e->emit : "-",
          e->dest[0] ? e->dest : "-", e->vcfe[0] ? e->vcfe : "-", e->demi[0] ? e->demi : "-", e->hemi[0] ? e->hemi : "-");
  fclose(f);
}

/* Text of the first <name>...</name> at or after from (empty when absent). */
static const char *tag(const char *from, const char *name, char *out, size_t n) {
  char open[64], close[64];
  snprintf(open, sizeof open, "<%s>", name);
  snprintf(close, sizeof close, "</%s>", name);
  const char *a = from ? strstr(from, open) : NULL, *b = a ? strstr(a, close) : NULL;
  out[0] = 0;
  if (!b) return NULL;
  a += strlen(open);
  snprintf(out, n, "%.*s", (int)(b - a), a);
  return b + strlen(close);
}

/* Decimal text with a point, read and written without the C locale (the host may set a comma). */
static double dec(const char *s) {
  double v = 0, scale = 0;
  for (; *s && (*s == '.' || (*s >= '0' && *s <= '9')); s++)
    if (*s == '.') scale = 1;
    else v = v * 10 + (*s - '0'), scale *= 10;
  return scale ? v / scale : v;
}

static const char *money(char *out, double v) {
  long long c = (long long)(v * 100 + (v < 0 ? -0.5 : 0.5));
  sprintf(out, "%s%lld.%02lld", c < 0 ? "-" : "", (c < 0 ? -c : c) / 100, (c < 0 ? -c : c) % 100);
  return out;
}

static double num(const char *from, const char *end, const char *name) {
  char v[64];
  const char *after = tag(from, name, v, sizeof v);
  return after && (!end || after <= end) ? dec(v) : 0;
}

static void base64(const char *in, size_t len, char *out) {
  static const char t[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
  size_t i, o = 0;
  for (i = 0; i < len; i += 3) {
    unsigned v = (unsigned char)in[i] << 16 | (i + 1 < len ? (unsigned char)in[i + 1] << 8 : 0) | (i + 2 < len ? (unsigned char)in[i + 2] : 0);
    out[o++] = t[v >> 18 & 63];
    out[o++] = t[v >> 12 & 63];
    out[o++] = i + 1 < len ? t[v >> 6 & 63] : '=';
    out[o++] = i + 2 < len ? t[v & 63] : '=';
  }
  out[o] = 0;
}

/* The 44-digit access key: cUF, AAMM, CNPJ, 59, serial, nCFe, cNF and the mod-11 digit. */
static int chave(char *key, int uf, const char *demi, const char *cnpj, int ncfe, int cnf) {
  int sum = 0, weight = 2;
  sprintf(key, "%02d%.4s%014lld59%s%06d%06d", uf, demi + 2, atoll(cnpj), SERIE, ncfe, cnf);
  for (int i = 42; i >= 0; i--, weight = weight == 9 ? 2 : weight + 1) sum += (key[i] - '0') * weight;
  int dv = 11 - sum % 11;
  dv = dv >= 10 ? 0 : dv;
  sprintf(key + 43, "%d", dv);
  return dv;
}

/* Issues the next CF-e number: fills the ide group and the key, and returns the new Id. */
static void emite(Estado *e, char *ide, size_t n, const char *cnpj, const char *emit, const char *signac, const char *caixa, char *key, char *stamp) {
  time_t now = time(NULL);
  strftime(stamp, 15, "%Y%m%d%H%M%S", localtime(&now));
  srand((unsigned)now ^ (unsigned)e->ncfe);
  int cnf = rand() % 900000 + 100000;
  e->ncfe++;
  char demi[9];
  snprintf(demi, sizeof demi, "%.8s", stamp);
  int dv = chave(key, e->uf, demi, emit, e->ncfe, cnf);
  snprintf(ide, n, "<ide><cUF>%02d</cUF><cNF>%06d</cNF><mod>59</mod><nserieSAT>%s</nserieSAT><nCFe>%06d</nCFe><dEmi>%.8s</dEmi><hEmi>%s</hEmi>"
           "<cDV>%d</cDV><tpAmb>2</tpAmb><CNPJ>%s</CNPJ><signAC>%s</signAC><assinaturaQRCODE>%%s</assinaturaQRCODE><numeroCaixa>%s</numeroCaixa></ide>",
           e->uf, cnf, SERIE, e->ncfe, stamp, stamp + 8, dv, cnpj, signac, caixa);
}

static const char *responde(int sessao, const char *codigo, const char *mensagem) {
  snprintf(reply, sizeof reply, "%d|%s|0000|%s||", sessao, codigo, mensagem);
  return reply;
}

const char *AtivarSAT(int sessao, int subComando, const char *codigoDeAtivacao, const char *cnpj, int cUF) {
  Estado e;
  if (load(&e)) return responde(sessao, "04003", "SAT já ativado");
  e.uf = cUF;
  snprintf(e.codigo, sizeof e.codigo, "%s", codigoDeAtivacao);
  save(&e);
  return responde(sessao, "04000", "Ativado corretamente");
}

const char *ConsultarSAT(int sessao) { return responde(sessao, "08000", "SAT em operação"); }

const char *ConsultarStatusOperacional(int sessao, const char *codigoDeAtivacao) {
  Estado e;
  if (!load(&e) || strcmp(e.codigo, codigoDeAtivacao)) return responde(sessao, "10001", "Código de ativação inválido");
  time_t now = time(NULL);
  char agora[15];
  strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&now));
  snprintf(reply, sizeof reply, "%d|10000|0000|Resposta com Sucesso.||%s|IPFIX|127.0.0.1|00:00:00:00:00:00|255.255.255.0|127.0.0.1|127.0.0.1|127.0.0.1|CONECTADO|ALTO|1 GB|1 MB|%s|01.00.00|0.08|%s|000001|%06d|%s|%s|%s|%s|0",
           sessao, SERIE, agora, e.chave, e.ncfe, agora, agora, agora, agora);
  return reply;
}

const char *EnviarDadosVenda(int sessao, const char *codigoDeAtivacao, const char *dadosVenda) {
  Estado e;
  if (!load(&e) || strcmp(e.codigo, codigoDeAtivacao)) return responde(sessao, "06001", "Código de ativação inválido");

  char cnpj[32], signac[512], caixa[8], emit[32], dest[32], versao[16] = "0.08", value[64];
  const char *body = strstr(dadosVenda, "<emit>"), *end = strstr(dadosVenda, "</infCFe>"), *v = strstr(dadosVenda, "versaoDadosEnt=\"");
  if (!body || !end) return responde(sessao, "06010", "Erro de validação do conteúdo: infCFe sem emit");
  if (v) snprintf(versao, sizeof versao, "%.4s", v + 16);
  tag(dadosVenda, "CNPJ", cnpj, sizeof cnpj);
  tag(dadosVenda, "signAC", signac, sizeof signac);
  tag(dadosVenda, "numeroCaixa", caixa, sizeof caixa);
  tag(body, "CNPJ", emit, sizeof emit);
  const char *d = strstr(body, "<dest>");
  if (!tag(d, "CPF", dest, sizeof dest)) tag(d, "CNPJ", dest, sizeof dest);
  if (d && strstr(d, "</dest>") < strstr(d, dest)) dest[0] = 0;

  /* The items: vProd = qCom x vUnCom, vItem = vProd - vDesc + vOutro; then the totals. */
  char body2[1 << 16];
  size_t o = 0;
  double vProd = 0, vDesc = 0, vOutro = 0, vCFe = 0, vICMS = 0, vMP = 0;
  const char *p = body;
  for (const char *det; (det = strstr(p, "<det ")) && det < end;) {
    const char *endDet = strstr(det, "</det>"), *unit = strstr(det, "</vUnCom>"), *endProd = strstr(det, "</prod>");
    const char *obs = strstr(det, "<obsFiscoDet");
    if (!obs || obs > endProd) obs = endProd;
    double prod = (double)(long long)(num(det, endDet, "qCom") * num(det, endDet, "vUnCom") * 100 + 0.5) / 100;
    double desc = num(det, endProd, "vDesc"), outro = num(det, endProd, "vOutro"), item = prod - desc + outro;
    char a[32], b[32];
    o += sprintf(body2 + o, "%.*s<vProd>%s</vProd>", (int)(unit + 9 - p), p, money(a, prod));
    o += sprintf(body2 + o, "%.*s<vItem>%s</vItem>", (int)(obs - unit - 9), unit + 9, money(b, item));
    p = obs;
    vProd += prod, vDesc += desc, vOutro += outro, vCFe += item;
    vICMS += item * num(endProd, endDet, "pICMS") / 100;
  }
  const char *total = strstr(p, "<total");
  const char *gt = strchr(total, '>'), *afterTotal = gt[-1] == '/' ? gt + 1 : strstr(total, "</total>") + 8;
  for (const char *mp = strstr(afterTotal, "<vMP>"); mp && mp < end; mp = strstr(mp + 1, "<vMP>")) vMP += dec(mp + 5);
  if (vMP + 0.005 < vCFe) return responde(sessao, "06010", "Erro de validação do conteúdo: pagamento menor que o total do CF-e");
  const char *endPgto = strstr(afterTotal, "</pgto>");
  char m[6][32];
  o += sprintf(body2 + o, "%.*s<total><ICMSTot><vICMS>%s</vICMS><vProd>%s</vProd><vDesc>%s</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS>"
               "<vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>%s</vOutro></ICMSTot><vCFe>%s</vCFe></total>%.*s<vTroco>%s</vTroco>%.*s",
               (int)(total - p), p, money(m[0], vICMS), money(m[1], vProd), money(m[2], vDesc), money(m[3], vOutro), money(m[4], vCFe),
               (int)(endPgto - afterTotal), afterTotal, money(m[5], vMP - vCFe), (int)(end - endPgto), endPgto);

  char ide[2048], ideQr[4096], key[48], stamp[15], qr[256], qrB64[512];
  emite(&e, ide, sizeof ide, cnpj, emit, signac, caixa, key, stamp);
  money(value, vCFe);
  snprintf(qr, sizeof qr, "%s|%s|%s|%s", key, stamp, value, dest);
  base64(qr, strlen(qr), qrB64);
  snprintf(ideQr, sizeof ideQr, ide, qrB64);
  int len = snprintf(xml, sizeof xml, "<CFe><infCFe Id=\"CFe%s\" versao=\"0.08\" versaoDadosEnt=\"%s\" versaoSB=\"010000\">%s%.*s</infCFe></CFe>", key, versao, ideQr, (int)o, body2);

  snprintf(e.chave, sizeof e.chave, "CFe%s", key);
  snprintf(e.emit, sizeof e.emit, "%s", emit);
  snprintf(e.dest, sizeof e.dest, "%s", dest);
  snprintf(e.vcfe, sizeof e.vcfe, "%s", value);
  snprintf(e.demi, sizeof e.demi, "%.8s", stamp);
  snprintf(e.hemi, sizeof e.hemi, "%s", stamp + 8);
  save(&e);

  o = sprintf(reply, "%d|06000|0000|Emitido com sucesso + conteudo notas.|||", sessao);
  base64(xml, len, reply + o);
  o += strlen(reply + o);
  sprintf(reply + o, "|%s|CFe%s|%s|%s|%s", stamp, key, value, dest, qrB64);
  return reply;
}

const char *CancelarUltimaVenda(int sessao, const char *codigoDeAtivacao, const char *chave, const char *dadosCancelamento) {
  Estado e;
  if (!load(&e) || strcmp(e.codigo, codigoDeAtivacao)) return responde(sessao, "07001", "Código de ativação inválido");
  if (!chave || strcmp(chave, e.chave)) return responde(sessao, "07007", "Chave de acesso não é a do último CF-e emitido");

  char cnpj[32], signac[512], caixa[8], ide[2048], ideQr[4096], key[48], stamp[15], qr[256], qrB64[512];
  tag(dadosCancelamento, "CNPJ", cnpj, sizeof cnpj);
  tag(dadosCancelamento, "signAC", signac, sizeof signac);
  tag(dadosCancelamento, "numeroCaixa", caixa, sizeof caixa);
  emite(&e, ide, sizeof ide, cnpj, e.emit, signac, caixa, key, stamp);
  snprintf(qr, sizeof qr, "%s|%s|%s|%s", key, stamp, e.vcfe, e.dest);
  base64(qr, strlen(qr), qrB64);
  snprintf(ideQr, sizeof ideQr, ide, qrB64);
  char dest[64] = "";
  if (e.dest[0]) snprintf(dest, sizeof dest, strlen(e.dest) == 11 ? "<CPF>%s</CPF>" : "<CNPJ>%s</CNPJ>", e.dest);
  int len = snprintf(xml, sizeof xml, "<CFeCanc><infCFe versao=\"0.08\" Id=\"CFe%s\" chCanc=\"%s\"><dEmi>%s</dEmi><hEmi>%s</hEmi>%s<emit><CNPJ>%s</CNPJ></emit>"
                     "<dest>%s</dest><total><vCFe>%s</vCFe></total></infCFe></CFeCanc>", key, e.chave, e.demi, e.hemi, ideQr, e.emit, dest, e.vcfe);
  e.chave[0] = 0;
  save(&e);

  size_t o = sprintf(reply, "%d|07000|0000|Cancelamento realizado com sucesso.|||", sessao);
  base64(xml, len, reply + o);
  o += strlen(reply + o);
  sprintf(reply + o, "|%s|CFe%s|%s|%s|%s", stamp, key, e.vcfe, e.dest, qrB64);
  return reply;
}
