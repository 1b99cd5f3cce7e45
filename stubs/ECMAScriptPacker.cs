// Stand-in for Dean.Edwards.ECMAScriptPacker (a C# port of a JavaScript packer) that no registry serves.
// Written for this project from its callers: Pack minifies with NUglify; for Numeric, Mid and Normal it then
// writes each word as its index in base 10, 36 or 62 inside a short eval(...) that gives back the minified code.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NUglify;

namespace Dean.Edwards
{
    public class ECMAScriptPacker
    {
        public enum PackerEncoding { None, Numeric, Mid, Normal }

        private const string Digits = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private readonly PackerEncoding m_Encoding;

        //fastDecode and specialChars are taken as the page hands them; this stand-in has no use for them
        public ECMAScriptPacker(PackerEncoding encoding, bool fastDecode, bool specialChars)
        {
            m_Encoding = encoding;
        }

        public string Pack(string script)
        {
            UglifyResult result = Uglify.Js(script);
            if (result.HasErrors)
            {
                throw new FormatException(result.Errors[0].ToString());
            }
            if (m_Encoding == PackerEncoding.None)
            {
                return result.Code;
            }

            int iBase = m_Encoding == PackerEncoding.Numeric ? 10 : m_Encoding == PackerEncoding.Mid ? 36 : 62;
            List<string> words = new List<string>();
            Dictionary<string, int> index = new Dictionary<string, int>();
            string sBody = Regex.Replace(result.Code, @"\w+", m =>
            {
                int i;
                if (!index.TryGetValue(m.Value, out i))
                {
                    index[m.Value] = i = words.Count;
                    words.Add(m.Value);
                }
                string sCode = "";
                do { sCode = Digits[i % iBase] + sCode; i /= iBase; } while (i > 0);
                return sCode;
            }, RegexOptions.ECMAScript);
            sBody = sBody.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");

            return "eval(function(p,k,b){return p.replace(/\\w+/g,function(w){for(var i=0,n=0;i<w.length;i++)n=n*b+'"
                + Digits + "'.indexOf(w.charAt(i));return k[n]})}('" + sBody + "','" + string.Join("|", words) + "'.split('|')," + iBase + "))";
        }
    }
}
