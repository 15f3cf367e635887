// Stand-in for the maker's template web service (TemplateService.asmx, SOAP 1.1) on 127.0.0.1: answers GetVersion,
// GetTempletDir, GetTempletbyDir and GetFileList from a local folder (subfolders = template folders, *.ctm/*.ctl = templates,
// version.txt = the service's version). Run: mono TemplateService.exe <folder> [port, default 8765]; it serves until killed.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace TemplateServiceStub
{
    internal static class Program
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tns = "http://tempuri.org/";

        private static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: mono TemplateService.exe <template folder> [port]");
                return 2;
            }
            string root = Path.GetFullPath(args[0]);
            string prefix = "http://127.0.0.1:" + (args.Length > 1 ? int.Parse(args[1]) : 8765) + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("TemplateService at " + prefix + "TemplateService.asmx serving " + root);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    XElement body;
                    try
                    {
                        body = Answer(root, ctx.Request);
                    }
                    catch (Exception ex)
                    {
                        ctx.Response.StatusCode = 500;
                        body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", ex.Message));
                    }
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + body.Name.LocalName + " " + ctx.Response.StatusCode);
                    XElement env = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
                    byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + env.ToString(SaveOptions.DisableFormatting));
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.ContentLength64 = data.Length;
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>Parses the request's operation element and builds its XResponse element.</summary>
        private static XElement Answer(string root, HttpListenerRequest req)
        {
            XElement op;
            using (StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                op = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
            }
            string name = op.Name.LocalName;
            string action = (req.Headers["SOAPAction"] ?? "").Trim('"');
            if (op.Name.Namespace != Tns || (action.Length > 0 && action != Tns.NamespaceName + name))
            {
                throw new ArgumentException("operation " + op.Name + " does not match SOAPAction " + action);
            }
            string Arg(string n) => (string)op.Element(Tns + n) ?? throw new ArgumentException("missing " + n);
            object result;
            switch (name)
            {
                case "GetVersion":
                    result = File.ReadAllText(Path.Combine(root, "version.txt")).Trim();
                    break;
                case "GetTempletDir":
                    result = Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).Select(s => new XElement(Tns + "string", s));
                    break;
                case "GetTempletbyDir":
                    result = Templets(root, Arg("dir")).Select(s => new XElement(Tns + "string", s));
                    break;
                case "GetFileList":
                    string file = Arg("name");
                    if (!Templets(root, Arg("dir")).Contains(file))
                    {
                        throw new FileNotFoundException("no template " + file + " in " + Arg("dir"));
                    }
                    result = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(root, Arg("dir"), file)));
                    break;
                default:
                    throw new ArgumentException("unknown operation " + name);
            }
            return new XElement(Tns + (name + "Response"), new XElement(Tns + (name + "Result"), result));
        }

        /// <summary>Template file names (*.ctm, *.ctl) of one template folder; only the root's own subfolders are served.</summary>
        private static string[] Templets(string root, string dir)
        {
            if (!Directory.GetDirectories(root).Select(Path.GetFileName).Contains(dir))
            {
                throw new DirectoryNotFoundException("no template folder " + dir);
            }
            return Directory.GetFiles(Path.Combine(root, dir)).Select(Path.GetFileName)
                .Where(f => f.EndsWith(".ctm", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".ctl", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }
    }
}
