/*
 * Helpers for the BeltaDex integration. ValidationsCompanie reads the local company's CNPJ and,
 * until Resources.IsValidate is set, checks that the replication web service reports the same
 * CNPJ. PostResponse sends an object as a JSON POST and blocks until two chained asynchronous
 * callbacks have written the body and handled the response. The buffer, error slot and wait handle
 * are static and shared by those callbacks, so postLock lets only one post run at a time.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace FenteDex.SynchService.ViewModel
{
    public static class Resource_BeltaDex
    {
        /// <summary>
        /// Returns the local CNPJ with RemoveIlegalChars applied; a missing company, blank CNPJ or
        /// remote mismatch raises InvalidCastException, which leaves as InvalidOperationException
        /// with the same message, while other exceptions pass through unchanged.
        /// </summary>
        public static string ValidationsCompanie(DBModel model, SettingConfig_SS fileConfig)
        {
            string value = string.Empty;
            try
            {
                if (model.Empresa.FirstOrDefault() == null)
                    throw new InvalidCastException("Sem empresa cadastrada.");

                if (string.IsNullOrEmpty(model.Empresa.FirstOrDefault().CNPJ))
                    throw new InvalidCastException("Empresa com CNPJ em branco ou nulo.");

                value = model.Empresa.FirstOrDefault().CNPJ.RemoveIlegalChars();

                //<!-- Garante leitura -->
                if (!Resources.IsValidate)
                {
                    //obtem a empresa
                    var listEmpresa = RestHelper.GetResponse<IList>(fileConfig.SettingRpWsImport, "Empresa/Get?nameCnn=", "DBModel" + value + "&ext=json");

                    //Cato o primeiro(deve conter apenas 1)
                    string nextEmpresa = string.Empty;
                    // The loop keeps the last item of the list, which is the only one when the
                    // service returns a single company.
                    foreach (var item in listEmpresa)
                    {
                        nextEmpresa = item.ToString();
                    }

                    if (Resources.DeserializerJson_Content<Empresa>(nextEmpresa).CNPJ.RemoveIlegalChars() != value)
                    {
                        throw new InvalidCastException("Empresa direcionada ao web service (BANCO DE REPLICAÇÃO), difere da empresa local (BANCO LOCAL).\n Os CNPJs devem ser iguais.");
                    }

                    // Set only after a match, so the remote call is made once until StopTask
                    // clears the flag.
                    Resources.IsValidate = true;
                }

                return value;

            }
            catch (InvalidCastException ex)
            {
                throw new InvalidOperationException(ex.Message);
            }

        }

        // ManualResetEvent instances signal completion.
        private static ManualResetEvent allDone = new ManualResetEvent(false);

        private static byte[] dataToSend;

        private static readonly object postLock = new object();

        private static Exception postError;

        /// <summary>
        /// Throws FaultException both when building the request fails and when a callback stored a
        /// WebException.
        /// </summary>
        public static void PostResponse(string serveruri, string service, object value)
        {
            Exception error = null;
            Monitor.Enter(postLock);
            try
            {

                //Faz bind com o servidor e inicia o serviço passado por parametro
                string uri = string.Format("{0}{1}", serveruri, service);
                dataToSend = null;
                postError = null;
                allDone.Reset();
                var settings = new JsonSerializerSettings();
                settings.DateFormatHandling = DateFormatHandling.IsoDateFormat;

                // ContentLength below is the UTF-8 byte count, not the character count: the string
                // "ação" serializes to 6 characters but 8 bytes.
                dataToSend = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, settings));

                WebRequest request = WebRequest.Create(string.Format(uri, (service)));

                request.ContentType = "application/json";


                //Obtem o comprimento do dado a ser enviado ( binding => content-length)
                request.ContentLength = dataToSend.LongLength;

                request.Method = "POST";

                request.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), request);

            }
            catch (Exception ex)
            {
                // Signals the event before throwing so the WaitOne in finally does not block
                // forever.
                allDone.Set();
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                // Blocks until a callback signals allDone; the event is reset at the start of each call.
                allDone.WaitOne();
                // Copied while the lock is held because the next caller resets postError as soon
                // as it enters.
                error = postError;
                Monitor.Exit(postLock);
            }
            if (error != null)
                throw new System.ServiceModel.FaultException(error.Message);
        }

        /// <summary>
        /// Second step: writes the prepared bytes, then starts the response request; a WebException
        /// is stored and releases the waiting caller at once.
        /// </summary>
        private static void GetRequestStreamCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;

                // End the operation
                Stream postStream = webRequest.EndGetRequestStream(asynchronousResult);

                postStream.Write(dataToSend, 0, dataToSend.Length);
                postStream.Close();

                webRequest.BeginGetResponse(new AsyncCallback(GetResponseCallback), webRequest);
            }
            catch (WebException ex)
            {
                postError = ex;
                allDone.Set();
            }
        }

        /// <summary>
        /// Last step: ends the request and closes the response without using its body; any
        /// WebException is stored, and the event is then set so PostResponse can return.
        /// </summary>
        private static void GetResponseCallback(IAsyncResult asynchronousResult)
        {
            try
            {

                HttpWebRequest request = (HttpWebRequest)asynchronousResult.AsyncState;

                // End the operation
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                Stream streamResponse = response.GetResponseStream();

                StreamReader streamRead = new StreamReader(streamResponse);

                //// Close the stream object
                streamResponse.Close();
                streamRead.Close();
                //// Release the HttpWebResponse
                response.Close();
            }
            catch (WebException ex)
            {
                postError = ex;
            }


            allDone.Set();

        }
    }
}
