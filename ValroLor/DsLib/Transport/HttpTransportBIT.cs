using System;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using DsLib.PrivateKeys;

namespace DsLib.Transport
{
    /// <summary>
    /// Реализация HTTP транспорта для подключения к протоколам JSON?RPC и DSTU?RPC для БИТ
    /// время ожидания запроса устанавливается 120 секунд.
    /// </summary>
    public class HttpTransportBIT : HttpTransport
    {
        private IWebProxy proxy2 = null;
        private int _nTimeout = 120000;

        #region Constructor HttpTransportBIT

        /// <summary>
        /// The base gets no proxy settings; this transport only uses its own proxy2, taken from the
        /// system default proxy or left null.
        /// </summary>
        public HttpTransportBIT(bool bUseDefaultProxy, int nTimeout)
            : base(null, 0, null, null)
        {
            _nTimeout = nTimeout;
            if (bUseDefaultProxy)
            {
                proxy2 = System.Net.WebRequest.DefaultWebProxy;
            }
            else
            {
                proxy2 = null;
            }
        }

        /// <summary>
        /// создает новый клиентский транспорт, использующий указанные параметры proxy.
        /// </summary>
        /// <param name="proxyAddress"></param>
        /// <param name="proxyPort"></param>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="strAuthType"></param>
        /// <param name="strDomainName"></param>
        /// <param name="nTimeout">время ожидания ответа от сервера (мс), 120000 - установлено по умолчанию</param> 
        public HttpTransportBIT(string proxyAddress, int proxyPort, string userName, string userPassword, string strAuthType, string strDomainName, int nTimeout)
            : this(proxyAddress, proxyPort, userName, userPassword, strAuthType, strDomainName)
        {
            // The chained constructor leaves the 120000 ms field default, and it is replaced here
            // with the caller's value.
            _nTimeout = nTimeout;
        }

        /// <summary>
        /// создает новый клиентский транспорт, использующий указанные параметры proxy.
        /// </summary>
        /// <param name="proxyAddress"></param>
        /// <param name="proxyPort"></param>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="strAuthType"></param>
        /// <param name="strDomainName"></param>
        public HttpTransportBIT(string proxyAddress, int proxyPort, string userName, string userPassword, string strAuthType, string strDomainName)
            : base(proxyAddress, proxyPort, userName, userPassword)
        {
            // With no proxy address proxy2 keeps its initial null, so requests get null as their
            // Proxy.
            if (proxyAddress != null && proxyAddress != String.Empty)
            {
                /*
                 * Bug workaround for HttpWebRequest originated from WCF client code.
                 * 
                 * HttpWebRequestExpect100Continue = true;  
                 * 
                 * http://social.msdn.microsoft.com/forums/en-US/wcf/thread/0AD5E055-C0D3-402B-90F1-AC08372C8F92/
                 */
                System.Net.ServicePointManager.Expect100Continue = false;

                proxy2 = new WebProxy(proxyAddress, proxyPort);

                // Without a user name the proxy gets no credentials at all.
                if (userName != null && userName != String.Empty)
                {
                    if (String.IsNullOrEmpty(strAuthType))
                    {

                        // An empty domain is passed as null so the credential carries no domain
                        // part.
                        proxy2.Credentials = new NetworkCredential(userName, userPassword,
                            String.IsNullOrEmpty(strDomainName) ? null : strDomainName);
                    }
                    else
                    {
                        // With an explicit auth scheme the credential is bound to this proxy host,
                        // port and scheme through a CredentialCache instead of being offered for
                        // any scheme.
                        System.Reflection.Assembly asm = typeof(CredentialCache).Assembly;
                        CredentialCache cache = new CredentialCache();
                        cache.Add(proxyAddress, proxyPort, strAuthType,
                           new NetworkCredential(userName, userPassword,
                           String.IsNullOrEmpty(strDomainName) ? null : strDomainName));
                        proxy2.Credentials = cache;
                    }
                }
            }
        }

        #endregion

        #region Реализация функции public override byte[] post(string uri, byte[] data, string contentType, string expectedContent)

        /// <summary>
        /// отправить данные на указанный URI с POST-запросом.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="data"></param>
        /// <param name="contentType"></param>
        /// <param name="expectedContent"></param>
        /// <returns></returns>
        public override byte[] post(string uri, byte[] data, string contentType, string expectedContent)
        {
            byte[] requestData = data;

            /*
             * URL не обязательно соответствует действительному семантическому URL-адресу.
             * Например, семантический URL-адрес "urn:dstu-4145-2002:jsonrpc" может отображаться как
             * фактический URL-адрес "http:// <адрес сервера>: <порт>"
             */

            Uri location = new Uri(uri);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);

            if (contentType != null)
            {
                request.ContentType = contentType;
            }

            request.Method = "POST";		// HTTP request method

            // ContentLength is set before the request stream is opened; the whole of data is
            // written, so a null data fails here before any connection.
            request.ContentLength = requestData.Length;   // Length of content

            // Specify URI to proxy server and assign default
            // credentials used to log onto proxy server
            // default; assign identity to proxy credentials

            try
            {
                request.Proxy = this.proxy2;
                // The same value serves as the timeout for getting the request stream and for
                // getting the response.
                request.Timeout = this._nTimeout;

                /*
                 * HttpWebRequestExpect100Continue = true;  
                 * 
                 * http://social.msdn.microsoft.com/forums/en-US/wcf/thread/0AD5E055-C0D3-402B-90F1-AC08372C8F92/
                 */
                request.Expect = expectedContent;

                Stream outputStream = request.GetRequestStream();

                outputStream.Write(requestData, 0, requestData.Length);
                outputStream.Close();

                WebResponse response = request.GetResponse();

                /*
                * При работе с прокси-серверами необходимо проверять совпадение фактического и ожидаемого URL-адресов.
                */
                if (!location.Equals(response.ResponseUri))
                {
                    throw new WebException("Удаленный сервер возвратил ошибку: (404) Не найден.", WebExceptionStatus.CacheEntryNotFound);
                }

                Stream inputStream = response.GetResponseStream();
                int pos = 0;
                byte[] responseData = new byte[0];
                while (true)
                {
                    // The buffer grows by 1024 bytes before each read and each read fills only the
                    // free tail, so a 2500-byte body takes three reads of data and one read that
                    // returns 0, ending with a 4096-byte buffer.
                    Array.Resize(ref responseData, responseData.Length + 1024);
                    int rd = inputStream.Read(responseData, pos,
                    responseData.Length - pos);
                    if (rd == 0)
                    {
                        break;
                    }
                    pos += rd;
                }
                inputStream.Close();
                response.Close();

                // Trims the buffer to the bytes actually read; an empty body gives a zero-length
                // array, never null.
                Array.Resize(ref responseData, pos);
                return responseData;
            }
            catch (Exception ex)
            {
                // A SocketException wrapped by the web stack is rethrown unwrapped so callers can
                // catch socket failures directly; every other exception is rethrown as it is.
                if (ex.InnerException != null && ex.InnerException is SocketException)
                {
                    throw ex.InnerException;
                }
                throw ex;
            }

        }

        #endregion

        #region Реализация функции public override byte[] get(string uri, string acceptedContent, string expectedContent)

        /// <summary>
        /// отправить данные на указанный URI с GET-запросом.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="acceptedContent"></param>
        /// <param name="expectedContent"></param>
        /// <returns></returns>
        public override byte[] get(string uri, string acceptedContent, string expectedContent)
        {
            Uri location = new Uri(uri);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);

            if (acceptedContent != null)
            {
                request.Accept = acceptedContent;
            }

            try
            {
                request.Proxy = this.proxy2;
                // The timeout applies to GetResponse; the body loop below is bound by the stream's
                // own read timeout.
                request.Timeout = this._nTimeout;

                /*
                 * HttpWebRequestExpect100Continue = true;  
                 * 
                 * http://social.msdn.microsoft.com/forums/en-US/wcf/thread/0AD5E055-C0D3-402B-90F1-AC08372C8F92/
                 */
                request.Expect = expectedContent;

                WebResponse response = request.GetResponse();

                /*
                 * При работе с прокси-серверами необходимо проверять совпадение фактического и ожидаемого URL-адресов.
                 */
                if (!location.Equals(response.ResponseUri))
                {
                    throw new WebException("Удаленный сервер возвратил ошибку: (404) Не найден.", WebExceptionStatus.CacheEntryNotFound);
                }

                Stream inputStream = response.GetResponseStream();
                int pos = 0;
                byte[] responseData = new byte[0];
                while (true)
                {
                    // Same growing read as in post: 1024 bytes added before each read until Read
                    // returns 0.
                    Array.Resize(ref responseData, responseData.Length + 1024);
                    int rd = inputStream.Read(responseData, pos,
                    responseData.Length - pos);
                    if (rd == 0)
                    {
                        break;
                    }
                    pos += rd;
                }
                inputStream.Close();
                response.Close();

                Array.Resize(ref responseData, pos);
                return responseData;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is SocketException)
                {
                    throw ex.InnerException;
                }
                throw ex;
            }


        }
        #endregion
    }



}
