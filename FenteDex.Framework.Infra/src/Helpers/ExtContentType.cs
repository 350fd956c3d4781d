using System.Net;
using System.Text;

namespace FenteDex.Framework.Infra.Helpers
{
    public static class ExtContentType
    {
        /// <summary>
        /// Builds "type; charset=X; action=\"Y\"", leaving out each part whose argument is null;
        /// charset uses Encoding.WebName, e.g. "utf-8".
        /// </summary>
        public static void ComposeContentType ( this HttpWebRequest http, string contentType, System.Text.Encoding encoding, string action )
        {
            //Inicializar o tipo de form-url-ecoded, caso nenhum Charset e nação Action sejam passados
            if (encoding == null && action == null)
            {
                http.ContentType = contentType;
            }

            //Construte the ContentType
            StringBuilder sb = new StringBuilder(contentType);

            //Se o Charset for passado, concatene com o Charset
            if (encoding != null)
            {
                sb.Append("; charset=");

                //Pega o WebName do Encoding atual (UTF8 recebera 'UTF8'
                sb.Append(encoding.WebName);
            }

            if ( action != null )
            {
                sb.Append("; action=\"");

                sb.Append(action);

                sb.Append("\"");

                //  text/xml; charset=utf-8; action=\"{0}\"
            }

            // Always assigned here, so this value replaces anything set earlier in the method.
            http.ContentType = sb.ToString();
        }
    }
}
