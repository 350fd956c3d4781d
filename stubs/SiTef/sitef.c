/* Stands in for the SiTef client library (CliSiTef, loaded by 008's Tef_StdCall as "TEF_DLL.dll")
 * together with the SiTef server and its pinpad: the exports Tef_StdCall binds. The interactive
 * functions run a sale (0, 2, 3, 7 ...: card number and expiry typed by the operator), a
 * cancellation (200-213, 123: date and NSU of the sale, which must exist, be uncancelled and have
 * the amount passed) and the administrative menu (110-114: communication test, reprint of the last
 * receipt), each ending in an approval whose fields (105 date, 156 card brand, 121/122 receipts,
 * 134 NSU, 135 authorization) are handed over with command 0. An approved transaction stays pending
 * until FinalizaFuncaoSiTefInterativo confirms (1) or undoes (0) it; confirmed ones are kept in
 * "sitef-state" beside the library, one line each. There is no card reader or customer keypad:
 * the pinpad reading functions answer -43 (pinpad failure). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct { int nsu, aut, cancela; long long centavos; char cartao[20], validade[5], data[9], hora[7], cupom[32], modalidade[16]; } Transacao;

static char loja[16], terminal[16];
static int funcao, passo, comMenu, configurado, pendente;
static long long valor;
static char cupom[32], modalidade[16];
static Transacao atual, *alvo;

static FILE *estado(const char *modo) {
  Dl_info info;
  char path[4096];
  dladdr((void *)estado, &info);
  snprintf(path, sizeof path, "%s", info.dli_fname);
  char *slash = strrchr(path, '/');
  strcpy(slash ? slash + 1 : path, "sitef-state");
  return fopen(path, modo);
}

/* The confirmed transaction with this NSU (0: the last one), or NULL. */
static Transacao *busca(int nsu, int *total) {
  static Transacao t, achada;
  Transacao *r = NULL;
  FILE *f = estado("r");
  *total = 0;
  while (f && fscanf(f, "%d %d %d %lld %19s %4s %8s %6s %31s %15s", &t.nsu, &t.aut, &t.cancela, &t.centavos, t.cartao, t.validade, t.data, t.hora, t.cupom, t.modalidade) == 10) {
    ++*total;
    if (nsu == 0 || t.nsu == nsu) achada = t, r = &achada;
    if (r && t.cancela == r->nsu) r->cancela = -1; /* already cancelled */
  }
  if (f) fclose(f);
  return r;
}

static void recibo(char *out, size_t n, const Transacao *t, int estabelecimento) {
  char reais[32];
  snprintf(reais, sizeof reais, "%lld,%02lld", t->centavos / 100, t->centavos % 100);
  snprintf(out, n, "SITEF - %s\n%s %s\nCARTAO: %.6s******%s VAL: %.2s/%.2s\nVALOR: R$ %s\nNSU: %06d AUT: %06d\nCUPOM: %s\n%.2s/%.2s/%.4s %.2s:%.2s\n%s",
           estabelecimento ? "VIA ESTABELECIMENTO" : "VIA CLIENTE", t->cancela ? "CANCELAMENTO" : "VENDA", t->modalidade, t->cartao,
           t->cartao + strlen(t->cartao) - 4, t->validade, t->validade + 2, reais, t->nsu, t->aut, t->cupom, t->data, t->data + 2, t->data + 4,
           t->hora, t->hora + 2, estabelecimento ? "" : "TRANSACAO APROVADA");
  if (estabelecimento) snprintf(out + strlen(out), n - strlen(out), "LOJA: %s TERMINAL: %s", loja, terminal);
}

/* One prompt: the command, the field and its sizes, and the text shown. */
static int pede(int *comando, int64_t *tipoCampo, short *min, short *max, char *buffer, int tam, int c, int campo, int mn, int mx, const char *texto) {
  *comando = c, *tipoCampo = campo, *min = (short)mn, *max = (short)mx;
  snprintf(buffer, tam, "%s", texto);
  return 10000;
}

/* After the approval: one result field per call (command 0), then 0. */
static int entrega(int *comando, int64_t *tipoCampo, short *min, short *max, char *buffer, int tam, int i) {
  char texto[1024];
  const Transacao *t = &atual;
  switch (i) {
    case 0: snprintf(texto, sizeof texto, "%.4s%.2s%.2s%s", t->data + 4, t->data + 2, t->data, t->hora); return pede(comando, tipoCampo, min, max, buffer, tam, 0, 105, 0, 0, texto);
    case 1: return pede(comando, tipoCampo, min, max, buffer, tam, 0, 156, 0, 0, t->cartao[0] == '4' ? "VISA" : t->cartao[0] == '5' ? "MASTERCARD" : "CARTAO");
    case 2: recibo(texto, sizeof texto, t, 0); return pede(comando, tipoCampo, min, max, buffer, tam, 0, 121, 0, 0, texto);
    case 3: recibo(texto, sizeof texto, t, 1); return pede(comando, tipoCampo, min, max, buffer, tam, 0, 122, 0, 0, texto);
    case 4: snprintf(texto, sizeof texto, "%06d", t->nsu); return pede(comando, tipoCampo, min, max, buffer, tam, 0, 134, 0, 0, texto);
    case 5: snprintf(texto, sizeof texto, "%06d", t->aut); return pede(comando, tipoCampo, min, max, buffer, tam, 0, 135, 0, 0, texto);
    default: return 0;
  }
}

static int aprova(Transacao base, int cancela) {
  int total;
  time_t now = time(NULL);
  busca(-1, &total);
  atual = base;
  atual.nsu = total + 1;
  atual.aut = (int)((atual.nsu * 7919LL + atual.centavos) % 1000000);
  atual.cancela = cancela;
  strftime(atual.data, sizeof atual.data, "%d%m%Y", localtime(&now));
  strftime(atual.hora, sizeof atual.hora, "%H%M%S", localtime(&now));
  snprintf(atual.cupom, sizeof atual.cupom, "%s", cupom[0] ? cupom : "-");
  pendente = 1;
  return 0;
}

int ConfiguraIntSiTefInterativoEx(const char *ip, const char *idLoja, const char *idTerminal, short reservado, const char *parametros) {
  if (!ip || !*ip) return 1;
  if (!idLoja || !*idLoja) return 2;
  if (!idTerminal || !*idTerminal) return 3;
  snprintf(loja, sizeof loja, "%s", idLoja);
  snprintf(terminal, sizeof terminal, "%s", idTerminal);
  configurado = 1;
  return 0;
}

int ConfiguraIntSiTefInterativo(const char *ip, const char *idLoja, const char *idTerminal, const char *reservado) {
  return ConfiguraIntSiTefInterativoEx(ip, idLoja, idTerminal, 0, "");
}

int FinalizaFuncaoSiTefInterativo(short confirma, const char *cupomFiscal, const char *dataFiscal, const char *horaFiscal, const char *paramAdic) {
  if (pendente && confirma) {
    FILE *f = estado("a");
    if (f) fprintf(f, "%d %d %d %lld %s %s %s %s %s %s\n", atual.nsu, atual.aut, atual.cancela, atual.centavos, atual.cartao, atual.validade, atual.data, atual.hora, atual.cupom, atual.modalidade);
    if (f) fclose(f);
  }
  pendente = 0;
  return 0;
}

int ObtemQuantidadeTransacoesPendentes(const char *dataFiscal, const char *cupomFiscal) {
  return pendente && cupomFiscal && !strcmp(cupomFiscal, atual.cupom);
}

int IniciaFuncaoSiTefInterativo(int f, const char *v, const char *cupomFiscal, const char *dataFiscal, const char *horaFiscal, const char *operador, const char *paramAdic) {
  if (!configurado) return -1;
  int sale = f <= 28 || f == 122, cancel = (f >= 200 && f <= 213) || f == 123, adm = f >= 110 && f <= 114;
  if (!sale && !cancel && !adm) return -3;
  pendente = 0; /* a transaction left unconfirmed is undone */
  funcao = f, passo = 0, valor = 0;
  for (; v && *v; v++)
    if (*v >= '0' && *v <= '9') valor = valor * 10 + (*v - '0');
  if (sale && valor <= 0) return 11;
  snprintf(cupom, sizeof cupom, "%s", cupomFiscal ? cupomFiscal : "");
  snprintf(modalidade, sizeof modalidade, "%s", f == 2 ? "DEBITO" : f == 3 ? "CREDITO" : f == 7 ? "COMBUSTIVEL" : "");
  comMenu = sale && !modalidade[0];
  memset(&atual, 0, sizeof atual);
  return 10000;
}

int CorrespondenteBancarioSiTefInterativo(const char *cupomFiscal, const char *dataFiscal, const char *horario, const char *operador, const char *paramAdic) {
  return -3;
}

int ContinuaFuncaoSiTefInterativo(int *comando, int64_t *tipoCampo, short *min, short *max, char *buffer, int tam, int continua) {
  static char resposta[20000];
  static Transacao dados;
  int total;
  snprintf(resposta, sizeof resposta, "%s", buffer);
  memset(buffer, 0, tam);
  if (continua == -1) return -2;
  int p = passo++;
  *comando = 0;

  if (funcao >= 110 && funcao <= 114) { /* administrative */
    if (funcao == 111) return 0;
    if (funcao == 110 && p == 0) return pede(comando, tipoCampo, min, max, buffer, tam, 21, -1, 1, 1, "1:Teste de comunicacao;2:Reimpressao do ultimo comprovante;");
    if (funcao == 110 && p == 1 && atoi(resposta) != 2) return 0;
    int inicio = funcao == 110;
    if (p == inicio) {
      Transacao *ultima = busca(0, &total);
      if (!ultima) return -40;
      atual = *ultima;
    }
    return entrega(comando, tipoCampo, min, max, buffer, tam, p - inicio);
  }

  if (!((funcao >= 200 && funcao <= 213) || funcao == 123)) { /* sale: the generic payment asks debit or credit first */
    if (comMenu && p == 0) return pede(comando, tipoCampo, min, max, buffer, tam, 21, -1, 1, 1, "1:Debito;2:Credito;");
    if (comMenu && p == 1) snprintf(modalidade, sizeof modalidade, "%s", atoi(resposta) == 1 ? "DEBITO" : "CREDITO");
    int s = p - comMenu;
    if (s == 0) return pede(comando, tipoCampo, min, max, buffer, tam, 30, 512, 13, 19, "Digite o numero do cartao");
    if (s == 1) {
      size_t n = strspn(resposta, "0123456789");
      if (n < 13 || n > 19 || resposta[n]) {
        passo = p;
        return pede(comando, tipoCampo, min, max, buffer, tam, 30, 512, 13, 19, "Cartao invalido. Digite o numero do cartao");
      }
      snprintf(dados.cartao, sizeof dados.cartao, "%s", resposta);
      return pede(comando, tipoCampo, min, max, buffer, tam, 30, 513, 4, 4, "Digite a data de vencimento (MMAA)");
    }
    if (s == 2) {
      if (strlen(resposta) != 4 || strspn(resposta, "0123456789") != 4) return -40;
      snprintf(dados.validade, sizeof dados.validade, "%s", resposta);
      dados.centavos = valor;
      snprintf(dados.modalidade, sizeof dados.modalidade, "%s", modalidade);
      aprova(dados, 0);
    }
    return entrega(comando, tipoCampo, min, max, buffer, tam, s - 2);
  }

  /* cancellation of a confirmed sale */
  if (p == 0) return pede(comando, tipoCampo, min, max, buffer, tam, 30, 515, 8, 8, "Data da transacao a cancelar (DDMMAAAA)");
  if (p == 1) {
    snprintf(dados.data, sizeof dados.data, "%s", resposta);
    return pede(comando, tipoCampo, min, max, buffer, tam, 30, 516, 1, 12, "NSU da transacao a cancelar");
  }
  if (p == 2) {
    alvo = busca(atoi(resposta), &total);
    if (!alvo || alvo->cancela || strcmp(alvo->data, dados.data) || (valor > 0 && valor != alvo->centavos)) return -40;
    snprintf(modalidade, sizeof modalidade, "%s", alvo->modalidade);
    aprova(*alvo, alvo->nsu);
  }
  return entrega(comando, tipoCampo, min, max, buffer, tam, p - 2);
}

/* The pinpad (no reader, no customer keypad). */
int VerificaPresencaPinPad(void) { return 1; }
int EscreveMensagemPermanentePinPad(const char *mensagem) { return 0; }
int DescarregaMensagens(void) { return 0; }
int KeepAlivePinPad(void) { return 0; }
int LeCartaoSeguro(const char *mensagem) { return -43; }
int LeSenhaDireto(const char *chave, const char *senha) { return -43; }
int LeSenhaInterativo(const char *mensagem) { return -43; }
int LeSimNaoPinPad(const char *mensagem) { return -43; }
int LeTrilha3(const char *mensagem) { return -43; }
int ObtemInformacoesPinPad(const char *info) { return -43; }
int ObtemDadoPinPadDiretoEx(const char *chave, const char *id, const char *entrada, char *saida) { return -43; }
int ObtemDadoPinPadDiretoExA(const char *resultado, const char *chave, const char *id, const char *entrada, char *saida) { return -43; }

int ObtemVersao(char **versaoCliSiTef, char **versaoCliSiTefI) {
  /* The caller's marshaller frees the strings it is given. */
  *versaoCliSiTef = strdup("stand-in 1.0"), *versaoCliSiTefI = strdup("stand-in 1.0");
  return 0;
}

/* Bar codes: 44 digits (48 with the check digits); tipo 1 for utilities (starting with 8), else 0. */
int ValidaCampoCodigoEmBarras(const char *dados, short *tipo) {
  size_t n = dados ? strlen(dados) : 0;
  *tipo = (short)(n && dados[0] == '8');
  return (n == 44 || n == 48) && strspn(dados, "0123456789") == n ? 0 : -1;
}
