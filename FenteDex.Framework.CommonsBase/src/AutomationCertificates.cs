/*
 * Creates the certificate files for a bank account in three numbered steps, each one picking its
 * work by the bank enum value. Step 1 writes a private key or PEM and, for eSicredRedecam, a
 * signing request. Step 2 writes a signing request with a PKCS#8 key, or exports the account
 * certificate as PEM. Step 3 joins a certificate with the private key saved earlier into a
 * password-protected PFX. The steps find each other's files only through GetNameFile and the same
 * sPath, so they must run in order against one folder. Each step returns a log of the paths it
 * wrote, and banks it does not handle give an empty log.
 */
using Chilkat;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using static System.Net.Mime.MediaTypeNames;
using static FenteDex.Framework.InfraStandard.Commons.Extensions.enumerators;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using System.IO;
using StringBuilder = System.Text.StringBuilder;

namespace FenteDex.Framework.CommonsBase
{
    /// <summary>
    /// Static helpers with no shared state; every value passes through the parameters, the files in
    /// sPath, or the carteira object.
    /// </summary>
    public static class AutomationCertificates
    {
        /// <summary>
        /// Returns a log, not a key; sFileName ends as the last file written, or empty when the
        /// load fails or the bank is not handled.
        /// </summary>
        public static string GenerateCertificate_Step_1(enum_DW_Bancos idBanco, Proxy_Empresa emp, ref string sPath, out string sFileName)
        {
            StringBuilder sbRetorno = new StringBuilder();
            sFileName = string.Empty;
            // Chilkat classes need the bundle unlocked before use; the true or false result is
            // written to the console and not checked.
            Console.Write(new Chilkat.Global().UnlockBundle("CHILKAT_UNLOCK_CODE"));
            StringBuilder sb = new StringBuilder();
            // Shared by the eSicredRedecam case, which loads it from disk, and the sicredi case,
            // which loads it from XML.
            PrivateKey privK = new PrivateKey();

            switch (idBanco)
            {
                case enum_DW_Bancos.eLiquidezBP:
                case enum_DW_Bancos.eCecredSC:
                case enum_DW_Bancos.sicoob:
                    Chilkat.Pfx pfx = new Chilkat.Pfx();

                    // On a failed load the message is logged and the switch exits, so no file is
                    // written and sFileName stays empty.
                    if (!pfx.LoadPfxBytes(emp.DigitalCertificate, emp.DigitalCertificateSenha))
                    {
                        sbRetorno.AppendLine($"[{idBanco.GetEnumDescription().ToUpper()}] -> Não foi possivel carregar o certificado digital da EMPRESA!");
                        break;
                    }

                    sFileName = GetNameFile(enum_Certificate.eCertificadoPrivate, idBanco, enum_DW_StepsCertificates.Step0);
                    // Writes the PFX content as PEM, encrypted with aes128 under the same password
                    // that step 3 later passes when it loads the key.
                    sb.Append(pfx.ToPemEx(true, true, false, false, "aes128", "KEY_PASSWORD"));
                    File.WriteAllText(Path.Combine(sPath, sFileName), sb.ToString());
                    sbRetorno.AppendLine($"[{idBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");
                    break;

                case enum_DW_Bancos.eSicredRedecam:
                    Chilkat.SshKey privKeySSK = new Chilkat.SshKey();

                    // 2048-bit RSA key with public exponent 65537.
                    privKeySSK.GenerateRsaKey(2048, 65537);

                    privKeySSK.UncommonOptions = "DES-EDE3-CBC";
                    // Step 3 must load this key with the same password, or the PFX cannot be
                    // built.
                    privKeySSK.Password = "KEY_PASSWORD";

                    sFileName = GetNameFile(enum_Certificate.eCertificadoPrivateKey, idBanco, enum_DW_StepsCertificates.Step0);

                    sb.Append(privKeySSK.ToOpenSshPrivateKey(true));

                    System.IO.File.WriteAllText(Path.Combine(sPath, sFileName), sb.ToString());
                    sbRetorno.AppendLine($"[{idBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");

                    // Reads the key back from the file just written, so the request is signed by
                    // the exact key kept on disk.
                    privK.LoadAnyFormatFile(Path.Combine(sPath, sFileName), "KEY_PASSWORD");

                    Csr csr = new Csr();

                    csr.Country = "BR";
                    csr.State = "Rio Grande do Sul";
                    csr.Locality = "Porto Alegre";
                    csr.Company = "Confederacao Interestadual das Cooperativas Ligadas ao Sicredi";
                    csr.CompanyDivision = "API PIX Sicredi";
                    csr.CommonName = "api-pix-beltadex";
                    csr.EmailAddress = emp.EMail;

                    // Reassigning sFileName means the out value reports the request file, not the
                    // key file.
                    sFileName = GetNameFile(enum_Certificate.eCertificadoRequisicaoAssinaturaCertificado, idBanco, enum_DW_StepsCertificates.Step0);

                    // Without the clear, the request PEM would be written after the key text in
                    // the same file.
                    sb.Clear();

                    sb.Append(csr.GenCsrPem(privK));

                    File.WriteAllText(Path.Combine(sPath, sFileName), sb.ToString());
                    sbRetorno.AppendLine($"[{idBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");
                    break;

                case enum_DW_Bancos.sicredi:
                    Rsa rsa = new Rsa();
                    //  Generate an RSA key.  bitLen = 2048.
                    rsa.GenerateKey(2048);

                    //  Get the private RSA key in XML format
                    privK.LoadXml(rsa.ExportPrivateKey());

                    // The key goes out as XML and back in as PKCS#8 PEM, so rsa and privK hold the
                    // same key.
                    rsa.ImportPrivateKey(privK.GetPkcs8Pem());

                    //  Get the public RSA key
                    Chilkat.PublicKey pubKey = new Chilkat.PublicKey();
                    pubKey.LoadXml(rsa.ExportPublicKey());

                    // Only the public key PEM is written here, under the name built for
                    // eCertificadoPrivate at Step0.
                    sFileName = GetNameFile(enum_Certificate.eCertificadoPrivate, idBanco, enum_DW_StepsCertificates.Step0);

                    sb.Append(pubKey.GetPem(false));

                    File.WriteAllText(Path.Combine(sPath, sFileName), sb.ToString());
                    sbRetorno.AppendLine($"[{idBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");
                    break;
            }
            return sbRetorno.ToString();
        }
        
        /// <summary>
        /// Needs carteira.ContaCorrente; without it the log gets only the missing-account message.
        /// </summary>
        public static string GenerateCertificate_Step_2(Proxy_Carteira carteira, Proxy_Empresa emp, ref string sPath, out string sFileName)
        {
            StringBuilder sbRetorno = new StringBuilder();
            sFileName = string.Empty;
            string sRequestFileName = string.Empty;

            Console.Write(new Chilkat.Global().UnlockBundle("CHILKAT_UNLOCK_CODE"));

            if (carteira.ContaCorrente != null)
            {
                StringBuilder sb = new StringBuilder();

                switch (carteira.eBanco)
                {
                    case enum_DW_Bancos.eLiquidezBP:
                    case enum_DW_Bancos.eCecredSC:
                    case enum_DW_Bancos.itau:
                    case enum_DW_Bancos.sicoob:
                    case enum_DW_Bancos.santander:
                        // These banks need nothing in this step, so the log stays empty.
                        break;

                    case enum_DW_Bancos.sicredi:
                        sFileName = GetNameFile(enum_Certificate.eCertificadoRequisicaoAssinaturaCertificado, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step1);
                        sRequestFileName = sFileName;
                        // A request already on disk is reused unless a renewal is asked for, so
                        // the key and the request stay a matched pair.
                        if (!File.Exists(Path.Combine(sPath, sFileName)) || carteira.IsCertificateRenew)
                        {
                            Rsa rsa = new Rsa();
                            //  Generate an RSA key.  bitLen = 2048.
                            rsa.GenerateKey(2048);

                            // The request and the PKCS#8 file below come from this same key
                            // object.
                            PrivateKey privK = rsa.ExportPrivateKeyObj();

                            Csr csr = new Csr();
                            csr.Country = "BR";
                            csr.State = emp.UF;
                            csr.Locality = emp.Cidade;
                            csr.CompanyDivision = "BELTADEX";
                            // The subject common name comes from the account's PIX client id.
                            csr.CommonName = carteira.ContaCorrente.ClientIdPix;

                            sb.Append(csr.GenCsrPem(privK));
                            File.WriteAllText(Path.Combine(sPath, sFileName), sb.ToString());
                            sbRetorno.AppendLine($"[{carteira.eBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");

                            sFileName = GetNameFile(enum_Certificate.eCertificadoPrivateKey, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step1);
                            sb.Clear();

                            // Unencrypted PKCS#8 PEM, which is why step 3 loads it with an empty
                            // password.
                            sb.Append(privK.GetPkcs8Pem());
                            File.WriteAllText(Path.Combine(sPath, sFileName), sb.ToString());
                            sbRetorno.AppendLine($"[{carteira.eBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");
                        }
                        // Runs even when nothing was generated, so CertificateSignRequest is
                        // filled from the existing request file on every call for this bank;
                        // sRequestFileName keeps the request name because sFileName is reassigned to the
                        // key file inside the block.
                        GetCertificate_Info(sPath, sRequestFileName, carteira);
                        break;

                    case enum_DW_Bancos.eSicredRedecam:
                        // Unlike the sicredi case, this export ignores IsCertificateRenew; an
                        // existing PEM is never overwritten.
                        sFileName = GetNameFile(enum_Certificate.eCertificadoPrivate, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step1);

                        if (!File.Exists(Path.Combine(sPath, sFileName)))
                        {
                            Chilkat.Cert cert = new Chilkat.Cert();
                            // The certificate bytes come from the checking account, not from the
                            // company as in step 1.
                            cert.LoadFromBinary(carteira.ContaCorrente.DigitalCertificate);
                            cert.ExportCertPemFile(Path.Combine(sPath, sFileName));
                            sbRetorno.AppendLine($"[{carteira.eBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {Path.Combine(sPath, sFileName)}");
                        }
                        break;

                }
            }
            else
            {
                sbRetorno.AppendLine("Não foi possivel encontrar BANCO de CONTA CORRENTE configurado!");
            }

            return sbRetorno.ToString();
        }

        /// <summary>
        /// Needs the files from steps 1 and 2 in sPath, and for sicredi the certificate text in
        /// carteira.CertificateCrtReceive.
        /// </summary>
        public static string GenerateCertificate_Step_3(Proxy_Carteira carteira, ref string sPath, out string sFileName, out List<string> sFilesExcludes)
        {
            StringBuilder sbRetorno = new StringBuilder();
            sFileName = string.Empty;
            // Collects each file the step reads or writes so the caller gets the full list back.
            sFilesExcludes = new List<string>();
            Console.Write(new Chilkat.Global().UnlockBundle("CHILKAT_UNLOCK_CODE"));

            if (carteira.ContaCorrente != null)
            {
                Cert cert = new Cert();
                PrivateKey privKey = new PrivateKey();
                Pfx pfx = new Pfx();
                CertChain oCertChain = new CertChain();

                switch (carteira.eBanco)
                {
                    case enum_DW_Bancos.eLiquidezBP:
                    case enum_DW_Bancos.eCecredSC:
                    case enum_DW_Bancos.itau:
                    case enum_DW_Bancos.sicoob:
                    case enum_DW_Bancos.santander:
                        break;

                    case enum_DW_Bancos.sicredi:
                        //carregar o certificado da chave publica
                        sFileName = Path.Combine(sPath, GetNameFile(enum_Certificate.eCertificadoCRT, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step2));
                        // The received certificate text is first saved as a file so Cert can load
                        // it from disk.
                        File.WriteAllText(sFileName, carteira.CertificateCrtReceive);
                        cert.LoadFromFile(sFileName);
                        sFilesExcludes.Add(sFileName);

                        sFileName = Path.Combine(sPath, GetNameFile(enum_Certificate.eCertificadoPrivateKey, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step1));
                        // Key written by step 2 as unencrypted PKCS#8.
                        privKey.LoadAnyFormatFile(sFileName, string.Empty);
                        sFilesExcludes.Add(sFileName);

                        // The chain starts at the loaded certificate and is stored in the PFX with
                        // the key.
                        oCertChain = cert.GetCertChain();

                        pfx.AddPrivateKey(privKey, oCertChain);

                        // The PFX name here has no folder, so the log line and the list entry give
                        // the bare name while the file goes into sPath.
                        sFileName = GetNameFile(enum_Certificate.eCerticadoPFX, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step2);
                        pfx.ToFile("KEY_PASSWORD", Path.Combine(sPath, sFileName));
                        sFilesExcludes.Add(sFileName);
                        sbRetorno.AppendLine($"[{carteira.eBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {sFileName}");
                        break;

                    case enum_DW_Bancos.eSicredRedecam:
                        // The PEM exported by step 2 at Step1 for this bank.
                        sFileName = Path.Combine(sPath, GetNameFile(enum_Certificate.eCertificadoPrivate, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step1));
                        cert.LoadFromFile(sFileName);
                        sFilesExcludes.Add(sFileName);

                        // The key comes from step 1 (Step0), so step 1 must have run for this
                        // bank, with the same password.
                        sFileName = Path.Combine(sPath, GetNameFile(enum_Certificate.eCertificadoPrivateKey, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step0));
                        privKey.LoadAnyFormatFile(sFileName, "KEY_PASSWORD");
                        sFilesExcludes.Add(sFileName);

                        oCertChain = cert.GetCertChain();

                        pfx.AddPrivateKey(privKey, oCertChain);

                        // Here the full path is kept, so the log and the list both show where the
                        // PFX was written.
                        sFileName = Path.Combine(sPath, GetNameFile(enum_Certificate.eCerticadoPFX, (enum_DW_Bancos)carteira.eBanco, enum_DW_StepsCertificates.Step2));
                        pfx.ToFile("KEY_PASSWORD", sFileName);
                        sFilesExcludes.Add(sFileName);

                        sbRetorno.AppendLine($"[{carteira.eBanco.GetEnumDescription().ToUpper()}] -> Arquivo: {sFileName}");
                        break;

                }
            }
            else
            {
                sbRetorno.AppendLine("Não foi possivel encontrar BANCO de CONTA CORRENTE configurado!");
            }

            return sbRetorno.ToString();
        }

        /// <summary>
        /// Fills CertificateSignRequest with the request file's UTF-8 text; if the file is missing,
        /// the property keeps its old value.
        /// </summary>
        private static void GetCertificate_Info(string sPath, string sFile, Proxy_Carteira carteira)
        {
            if (File.Exists(Path.Combine(sPath, sFile)))
            {
                Chilkat.FileAccess fa = new Chilkat.FileAccess();
                carteira.CertificateSignRequest = fa.ReadEntireTextFile(Path.Combine(sPath, sFile), "utf-8");
            }
        }

        /// <summary>
        /// Worked example: if the step description is "S1", the bank is "bk" and the certificate
        /// kind is "pem", the result is "S1_BK_PEM.pem"; the kind gives both the upper-case name
        /// part and the lower-case extension.
        /// </summary>
        private static string GetNameFile(enum_Certificate eCertificado, enum_DW_Bancos eBanco, enum_DW_StepsCertificates eStep)
        {
            return $"{eStep.GetEnumDescription()}_{eBanco.GetEnumDescription().ToUpper()}_{eCertificado.GetEnumDescription().ToUpper()}.{eCertificado.GetEnumDescription().ToLower()}";
        }
    }
}
