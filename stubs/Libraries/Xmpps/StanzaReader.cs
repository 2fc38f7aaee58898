// Part of the Xmpps replacement, also compiled into the Seltatec server stand-in: splits an XMPP
// stream into its top-level elements, kept as the text received, and parses one of them.
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace nsoftware.IPWorksSSL
{
    internal class StanzaReader
    {
        private TextReader reader;

        public StanzaReader(Stream stream)
        {
            reader = new StreamReader(stream, new UTF8Encoding(false));
        }

        // The next element as text; a stream header as its open tag; null at the stream's end.
        public string Next()
        {
            StringBuilder sb = new StringBuilder();
            int depth = 0;
            int c;
            while ((c = reader.Read()) != -1)
            {
                if (c != '<')
                {
                    if (depth > 0)
                    {
                        sb.Append((char)c);
                    }
                    continue;
                }
                StringBuilder tag = new StringBuilder("<");
                char quote = '\0';
                while (c != '>' || quote != '\0')
                {
                    if ((c = reader.Read()) == -1)
                    {
                        return null;
                    }
                    tag.Append((char)c);
                    if (quote == '\0' && (c == '\'' || c == '"'))
                    {
                        quote = (char)c;
                    }
                    else if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                string text = tag.ToString();
                if (text.StartsWith("<?"))
                {
                    continue;
                }
                if (text.StartsWith("<stream:stream"))
                {
                    return text;
                }
                if (text.StartsWith("</stream:stream"))
                {
                    return null;
                }
                sb.Append(text);
                depth += text.StartsWith("</") ? -1 : text.EndsWith("/>") ? 0 : 1;
                if (depth == 0)
                {
                    return sb.ToString();
                }
            }
            return null;
        }

        public static XElement Parse(string text)
        {
            return XElement.Parse("<r xmlns:stream='http://etherx.jabber.org/streams'>" + text + "</r>").Elements().First();
        }

        public static XElement Child(XElement element, string name)
        {
            return element.Elements().FirstOrDefault(x => x.Name.LocalName == name);
        }

        public static string Attr(XElement element, string name)
        {
            return (string)element.Attribute(name) ?? "";
        }

        // node, domain, resource
        public static string[] SplitJid(string jid)
        {
            int slash = jid.IndexOf('/');
            string bare = slash < 0 ? jid : jid.Remove(slash);
            int at = bare.IndexOf('@');
            return new string[] { at < 0 ? "" : bare.Remove(at), bare.Substring(at + 1), slash < 0 ? "" : jid.Substring(slash + 1) };
        }

        public static string Escape(string text)
        {
            return SecurityElement.Escape(text ?? "");
        }
    }
}
