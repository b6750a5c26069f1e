// Stand-in for ADSI's Pathname COM class and its IAdsPathname interface: it parses WinNT:// and
// LDAP:// paths, with only the members this project calls.
using System;

namespace ActiveDs
{
    public interface IAdsPathname
    {
        void Set(string bstrADsPath, int lnSetType);

        string GetElement(int lnElementIndex);

        int GetNumElements();

        string Retrieve(int lnFormatType);
    }

    public class Pathname : IAdsPathname
    {
        const int ServerFormat = 9;

        string server;
        string[] elements;

        /// <summary>
        /// A WinNT path names its elements from the root down, separated by slashes; an LDAP path
        /// may name a server before its distinguished name, whose elements run from the leaf up.
        /// Element 0 is the leaf either way.
        /// </summary>
        public void Set(string bstrADsPath, int lnSetType)
        {
            int separator = bstrADsPath.IndexOf("://", StringComparison.Ordinal);
            string path = bstrADsPath.Substring(separator + 3);
            if (bstrADsPath.StartsWith("LDAP", StringComparison.OrdinalIgnoreCase))
            {
                int slash = path.IndexOf('/');
                server = slash < 0 ? string.Empty : path.Substring(0, slash);
                elements = path.Substring(slash + 1).Split(',');
            }
            else
            {
                server = string.Empty;
                elements = path.Split('/');
                Array.Reverse(elements);
            }
        }

        public string GetElement(int lnElementIndex)
        {
            return elements[lnElementIndex];
        }

        public int GetNumElements()
        {
            return elements.Length;
        }

        public string Retrieve(int lnFormatType)
        {
            if (lnFormatType != ServerFormat)
            {
                throw new NotSupportedException();
            }
            return server;
        }
    }
}
