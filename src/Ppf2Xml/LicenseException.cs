using System;

namespace Ppf2Xml
{
    /// <summary>Eccezione dedicata: il chiamante puo' fermarsi senza confonderla con errori di conversione.</summary>
    public class LicenseException : Exception
    {
        public LicenseException(string m) : base(m) { }
    }
}
